using System.Xml.Serialization;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// Contains all the configuration required for the logging block to 
	/// write data to its configured logs.
	/// </summary>
	[XmlRoot("loggingConfiguration")]
	public class LoggingSetting
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LoggingSetting"/> class.
		/// </summary>
		public LoggingSetting() : base()
		{
		}
		
		#endregion

		/// <summary>
		/// Gets the collection of filters configured in the logging section.
		/// </summary>
		/// <value>
		/// A <see cref="FilterDataCollection"/> containing all filters for the logging section.
		/// </value>
		[XmlArray("filters"), 
		 XmlArrayItem("filter", typeof(FilterData))]
		public FilterDataCollection Filters
		{
			// Each collection is created on first read because XmlSerializer fills these get-only
			// properties through their getters. A section missing from the XML leaves an empty
			// collection.
			get
			{
				if ( m_Filters == null )
				{
					// Create a new list of filters.
					m_Filters = new FilterDataCollection();
				}

				return m_Filters;
			}
		}

		/// <summary>
		/// Gets the collection of log sinks configured in the logging section.
		/// </summary>
		/// <value>
		/// A <see cref="SinkDataCollection"/> containing all log sinks for the logging section.
		/// </value>
		[XmlArray("sinks"), 
		 XmlArrayItem("sink", typeof(SinkData))]
		public SinkDataCollection Sinks
		{
			// The item type is the abstract SinkData, so each sink element needs an xsi:type
			// naming a class listed by XmlInclude, such as FileSinkData.
			get
			{
				if ( m_Sinks == null )
				{
					// Create a new list of Sinks.
					m_Sinks = new SinkDataCollection();
				}

				return m_Sinks;
			}
		}

		/// <summary>
		/// Gets the collection of formatters configured in the logging section.
		/// </summary>
		/// <value>
		/// A <see cref="FormatterDataCollection"/> containing all formatters for the logging section.
		/// </value>
		[XmlArray("formatters"), 
		 XmlArrayItem("formatter", typeof(FormatterData))]
		public FormatterDataCollection Formatters
		{
			// The item type is the abstract FormatterData, so each formatter element needs an
			// xsi:type such as TextFormatterData.
			get
			{
				if ( m_Formatters == null )
				{
					// Create a new list of Formatters.
					m_Formatters = new FormatterDataCollection();
				}

				return m_Formatters;
			}
		}

		/// <summary>
		/// Gets the collection of categories configured in the logging section.
		/// </summary>
		/// <value>
		/// A <see cref="CategoryDataCollection"/> containing all categories for the logging section.
		/// </value>
		[XmlArray("categories"), 
		 XmlArrayItem("category", typeof(CategoryData))]
		public CategoryDataCollection Categories
		{
			// Names must be unique within each collection, or deserialization fails with
			// InvalidOperationException from BaseAdd.
			get
			{
				if ( m_Categories == null )
				{
					// Create a new list of categories.
					m_Categories = new CategoryDataCollection();
				}

				return m_Categories;
			}
		}

		/// <summary> 
		/// Private fields
		/// </summary>
		private FilterDataCollection m_Filters;
		private SinkDataCollection m_Sinks;
		private FormatterDataCollection m_Formatters;
		private CategoryDataCollection m_Categories;
	}
}

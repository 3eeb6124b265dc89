using System.Xml.Serialization;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// The configuration data for filters.
	/// </summary>
	[XmlInclude(typeof(LevelFilterData))]
	public abstract class FilterData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FilterData"/> class.
		/// </summary>
		public FilterData() : base() { }

		#region Properties

		/// <summary>
		/// Gets or sets the name of the filter.
		/// </summary>
		/// <value>
		/// A <see langword="string"/> that contains the name of the filter.
		/// </value>
		[XmlAttribute("name")]
		public string Name 
		{
			// Name is the key in FilterDataCollection and is what CategoryData.Filter refers to.
			// It must be unique and non-empty.
			get 
			{
				return m_Name;
			}

			set 
			{
				m_Name = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the type used to create the filter.
		/// </summary>
		/// <value>
		/// A <see langword="string"/> that contains the name of the type used to create the filter.
		/// </value>
		[XmlAttribute("typeName")]
		public string TypeName 
		{
			// FilterFactory passes TypeName to Type.GetType. The named type needs a public
			// constructor that accepts this data object.
			get 
			{
				return m_TypeName;
			}
			set 
			{
				m_TypeName = value;
			}
		}

		#endregion

		#region Private Fields

		private string m_Name = string.Empty;
		private string m_TypeName = string.Empty;
		#endregion
	}
}

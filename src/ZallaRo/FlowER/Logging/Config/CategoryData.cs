using System;
using System.Collections;
using System.Xml.Serialization;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// CategoryData represents a category instance of logging.
	/// </summary>
	public class CategoryData
	{
		/// <summary>
		/// The constructor of CategoryData class.
		/// </summary>
		public CategoryData() : base() {}

		/// <summary>
		/// Gets or sets the name of the category.
		/// </summary>
		/// <value>
		/// A String containing the name of the category.
		/// </value>
		[XmlAttribute("name")]
		public string Name
		{
			// Name is the key under which CategoryDataCollection stores this category; it must be
			// non-empty and unique there, and LogEntry.Category must match it exactly.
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
		/// Return the filter name.
		/// </summary>
		/// <value>
		/// A String containing the filter name.
		/// </value>
		[XmlAttribute("filter")]
		public string Filter
		{
			// Filter holds the name of a filter in LoggingSetting.Filters;
			// LogConfigManager.GetFilterData looks it up.
			get
			{
				return m_Filter;
			}
			set
			{
				m_Filter = value;
			}
		}

		/// <summary>
		/// Gets the ArrayList object containing destinations.
		/// </summary>
		/// <value>
		/// An ArrayList containing destinations.
		/// The ArrayList can contain one or more
		/// objects depending on how many child
		/// destination elements are specified in
		/// the configuration file for the logging
		/// application block.
		/// </value>
		[XmlArray("destinations"), 
		 XmlArrayItem("destination", typeof(DestinationData))]
		public ArrayList Destinations
		{
			get
			{
				// The list is created on first read because XmlSerializer fills this get-only
				// property through the getter. A category with no destination elements yields an
				// empty list, so Logger writes it nowhere.
				if ( m_Destinations == null )
				{
					// Create destinations collection.
					m_Destinations = new ArrayList();
				}

				return m_Destinations;
			}
		}

		// Private fields
		private string m_Name;
		private string m_Filter;
		private ArrayList m_Destinations;
	}
}

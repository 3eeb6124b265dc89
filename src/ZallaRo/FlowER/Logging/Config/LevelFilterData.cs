using System.Xml.Serialization;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// The configuration data for a LevelFilter.
	/// </summary>
	public class LevelFilterData : FilterData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LevelFilterData"/> class.
		/// </summary>
		public LevelFilterData() : base() { }

		#region Properties

		/// <summary>
		/// Gets or sets the level enabled for this filter.
		/// </summary>
		/// <value>
		/// A <see langword="string"/> that contains the level enabled for this filter.
		/// </value>
		[XmlAttribute("enable")]
		public string Enable 
		{
			// Enable is a semicolon-separated list of levels, such as "Error;Info". LevelFilter
			// splits it without trimming and matches each part against LogEntry.Level ignoring
			// case.
			get 
			{
				return m_Enable;
			}
			set 
			{
				m_Enable = value;
			}
		}

		#endregion

		#region Private fields

		private string m_Enable = string.Empty;

		#endregion
	}
}

using System.Xml.Serialization;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// The configuration data for sinks.
	/// </summary>
	[XmlInclude(typeof(FileSinkData))]
	public abstract class SinkData
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SinkData"/> class.
		/// </summary>
		public SinkData() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the name of this log sink.
		/// </summary>
		/// <value>
		/// A <see langword="string"/> that contains the name of this log sink.
		/// </value>
		[XmlAttribute("name")]
		public string Name 
		{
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
		/// Gets or sets the name of the type used for creating this log sink.
		/// </summary>
		///<value>
		/// A <see langword="string"/> that contains the type name of this log sink.
		/// </value>
		[XmlAttribute("typeName")]
		public string TypeName 
		{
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

using System.Xml.Serialization;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// The configuration data for formatters.
	/// </summary>
	[XmlInclude(typeof(TextFormatterData))]
	public abstract class FormatterData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FormatterData"/> class.
		/// </summary>
		public FormatterData() : base() { }

		#region Properties

		/// <summary>
		/// Gets or sets the name of this formatter.
		/// </summary>
		/// <value>
		/// A <see langword="string"/> that contains the name of this formatter.
		/// </value>
		[XmlAttribute("name")]
		public string Name 
		{
			// Name is the key in FormatterDataCollection and is what DestinationData.Formatter
			// refers to. It must be unique and non-empty.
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
		/// Gets or sets the name of the type used to create this formatter.
		/// </summary>
		/// <value>
		/// A <see langword="string"/> that stores the name of type used to create this formatter.
		/// </value>
		[XmlAttribute("typeName")]
		public string TypeName 
		{
			// FormatterFactory passes TypeName to Type.GetType. The type needs a public
			// constructor that accepts this data object; TextFormatter takes TextFormatterData.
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

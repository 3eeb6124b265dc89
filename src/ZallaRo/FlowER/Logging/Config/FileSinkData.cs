using System.Xml.Serialization;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// The configuration data for a FileSink.
	/// </summary>
	public class FileSinkData: SinkData
	{
		/// <summary>
		/// Initiazes a new instance of the <see cref="FileSinkData"/> class.
		/// </summary>
		public FileSinkData() : base() { }

		#region Properties

		///  <summary>
		/// Gets or sets the name of the file that this file sink writes to.
		///  </summary>
		///  <value>
		///  A <see langword="string"/> containing the name of the file.
		///  </value>
		[XmlAttribute("fileName")]
		public string FileName
		{
			// FileSink replaces the tokens {module}, {level} and {date} in this name for each
			// entry. A relative name is resolved against the application base directory.
			get
			{
				return m_FileName;
			}
			set
			{
				m_FileName = value;
			}
		}

		#endregion

		#region Private fields

		private string m_FileName = string.Empty;

		#endregion
	}
}

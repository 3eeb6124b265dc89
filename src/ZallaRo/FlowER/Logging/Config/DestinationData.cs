using System;
using System.Xml.Serialization;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// DestinationData represents a destination instance of logging.
	/// </summary>
	public class DestinationData
	{
		/// <summary>
		/// The constructor of DestinationData class.
		/// </summary>
		public DestinationData() : base () {}

		/// <summary>
		/// Gets or sets the name of the sink.
		/// </summary>
		/// <value>
		/// A String containing the name of the sink.
		/// </value>
		[XmlAttribute("sink")]
		public string Sink
		{
			// Sink must name an entry in LoggingSetting.Sinks. An unknown name gives null, and
			// SinkFactory.GetSink then throws ArgumentNullException.
			get
			{
				return m_Sink;
			}
			set
			{
				m_Sink = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the formatter.
		/// </summary>
		/// <value>
		/// A String containing the name of the formatter.
		/// </value>
		[XmlAttribute("formatter")]
		public string Formatter
		{
			// Formatter must name an entry in LoggingSetting.Formatters. An unknown name gives
			// null, and FormatterFactory.GetFormatter then throws ArgumentNullException.
			get 
			{
				return m_Formatter;
			}
			set 
			{
				m_Formatter = value;
			}
		}

		// Private fields
		private string m_Sink;
		private string m_Formatter;
	}
}

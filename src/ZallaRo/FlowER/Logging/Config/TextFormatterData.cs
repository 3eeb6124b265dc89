using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// The configuration data for an instance of the TextFormatter class.
	/// </summary>
	public class TextFormatterData: FormatterData
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TextFormatterData"/> class.
		/// </summary>
		public TextFormatterData() : base () { }
		
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the text template.
		/// </summary>
		///<value>
		///An <see cref="XmlCDataSection"/> containing the text template.
		///</value>
		[XmlElement("template")]
		public XmlCDataSection Template 
		{
			get 
			{
				// A missing template element becomes an empty CDATA section, so TextFormatter
				// always reads an empty string instead of null.
				if (m_TemplateData == null)
				{
					XmlDocument xmlDoc= new XmlDocument();
					m_TemplateData= xmlDoc.CreateCDataSection(string.Empty);
				}

				return m_TemplateData;
			}
			set 
			{
				m_TemplateData = value;
			}
		}

		/// <summary>
		/// Gets the list of tokens.
		/// </summary>
		///<value>
		///String containing the tokens for the text template.
		///</value>
		[XmlArray("tokens"),
		 XmlArrayItem("token", typeof(string))]
		public ArrayList Tokens
		{
			// Each token names a public property of the LogEntry being formatted, such as
			// "Message". The name is case-sensitive and is written in the template as {Message}.
			get
			{
				if (m_Tokens == null)
				{
					// Create a string collection of tokens.
					m_Tokens = new ArrayList();
				}

				return m_Tokens;
			}
		}

		#endregion

		#region Private Fields

		private ArrayList m_Tokens;
		private XmlCDataSection m_TemplateData;
		#endregion
	}
}

using System;
using System.Collections;

using ZallaRo.FlowER.Logging.Config;
using ZallaRo.FlowER.Logging.LogEntries;

namespace ZallaRo.FlowER.Logging.Formatters
{
	/// <summary>
	/// Formats the log as a text string.
	/// </summary>
	public class TextFormatter: ILogFormatter
	{
		#region Constructors
		/// <summary>
		/// The constructor of this class.
		/// </summary>
		/// <param name="formatterData">
		/// An object of the TextFormatterData indicates its configure.
		/// </param>
		public TextFormatter(TextFormatterData formatterData)
		{
			// Vlidate the parameters.
			if ( formatterData == null )
			{
				throw new ArgumentNullException("formatterData");
			}

			// The formatter keeps the configuration's own token list rather than a copy.
			m_Tokens = formatterData.Tokens;
			m_Template = formatterData.Template.Value;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Format the log by the template contained in configuration.
		/// </summary>
		/// <param name="log">
		/// A LogEntry object indicates the log to write.
		/// </param>
		/// <returns>
		/// A formatted string.
		/// </returns>
		public object Format(LogEntry log)
		{
			// Get the string of template.
			string strResult = m_Template;

			// Replace all tokens.
			for(int i= 0; i < m_Tokens.Count; i++)
			{
				string strToken = (string)m_Tokens[i];

				// Replace the token.
				strResult = strResult.Replace("{" + strToken + "}", GetPropertyValue(strToken, log).ToString());
			}

			// Order matters. CDATA markers already in the text are first turned into CLIENT
			// placeholders, and only then are the template's placeholders turned into real
			// markers. For example, "{CDATA_BEGIN_TAG}{Message}{CDATA_END_TAG}" with the message
			// "a]]>b" gives "<![CDATA[a{CLIENT_CDATA_END_TAG}b]]>".
			strResult = strResult.Replace("<![CDATA[","{CLIENT_CDATA_BEGIN_TAG}");
			strResult = strResult.Replace("]]>","{CLIENT_CDATA_END_TAG}");
			strResult = strResult.Replace("{CDATA_BEGIN_TAG}","<![CDATA[");
			strResult = strResult.Replace("{CDATA_END_TAG}","]]>");

			// Return formatted string.
			return strResult;
		}

		/// <summary>
		/// Get property value of an object instance.
		/// </summary>
		/// <param name="propertyName">
		/// Property name.
		/// </param>
		/// <param name="obj">
		/// An object instance.
		/// </param>
		/// <returns>
		/// Value of the property.
		/// </returns>
		private static object GetPropertyValue(string propertyName, object obj)
		{
			// Get the type of object.
			Type type = obj.GetType();

			try
			{
				// Find the property and invoke it.
				return type.InvokeMember(propertyName, System.Reflection.BindingFlags.GetProperty, null, obj, null);
			}
			catch(System.MissingMemberException ex)
			{
				// If not found.
				string strMessage = "Invalid token {0} in TextFormatter.";
				strMessage = string.Format(strMessage, propertyName);

				throw new LoggingException(strMessage, ex);
			}
		}

		#endregion

		#region Private fields

		string m_Template;
		System.Collections.ArrayList m_Tokens;

		#endregion
	}
}

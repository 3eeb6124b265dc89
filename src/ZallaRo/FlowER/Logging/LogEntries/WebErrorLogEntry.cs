using System;
using System.Web;

namespace ZallaRo.FlowER.Logging.LogEntries
{
	/// <summary>
	/// Structure of the log data for the ASP layer.
	/// </summary>
	public class WebErrorLogEntry:LogEntry
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of <see cref="WebErrorLogEntry"/> class.
		/// </summary>
		public WebErrorLogEntry() : base() 
		{ 
			// This fills the request details from the current HTTP request. Outside a request
			// HttpContext.Current is null, the exception is swallowed, and the fields stay empty.
			InitializeDefaultClientInfo();
		}

		/// <summary>
		/// Creates a new instance of <see cref="WebErrorLogEntry"/> class.
		/// </summary>
		public WebErrorLogEntry(
			string category, 
			string module, 
			string level, 
			string message,
			string group,
			string error,
			string context,
			string url,
			string cookies,
			string clientIP,
			string clientOS,
			string clientIE
			) : base(
			category, 
			module, 
			level, 
			message)
		{
			// The request details are captured first and then overwritten by the arguments. A null
			// url, cookies or client argument therefore becomes "" and replaces the captured
			// value.
			InitializeDefaultClientInfo();
			m_Group = group == null ? "" : group;
			m_Error = error == null ? "" : error;
			m_Context = context == null ? "" : context;
			m_Url = url == null ? "" : url;
			m_Cookies = cookies == null ? "" : cookies;
			m_ClientIP = clientIP == null ? "" : clientIP;
			m_ClientOS = clientOS == null ? "" : clientOS;
			m_ClientIE = clientIE == null ? "" : clientIE;
		}

		/// <summary>
		/// The initizal method of some properties from Context class which 
		/// in HttpContext.
		/// </summary>
		private void InitializeDefaultClientInfo()
		{
			// Any failure part way through keeps whatever was already filled in. For example, a
			// request without session state still has the URL and cookies, but no session items.
			try
			{
				HttpRequest request = HttpContext.Current.Request;
				m_Url = request.Url.AbsoluteUri;
				m_ClientIP = request.UserHostName;
				m_ClientOS = request.Browser.Platform;
				m_ClientIE = request.Browser.Type;
                
				foreach(string strKey in request.Cookies.Keys)
				{
					// Cookies build up as "a=1;b=2;", followed by "\r\nsessions:" and then each
					// session item as "key=value;".
					m_Cookies += strKey + "=" + request.Cookies[strKey].Value + ";";
				}

				m_Cookies += "\r\nsessions:";
				
				foreach(string strKey in HttpContext.Current.Session.Keys)
					m_Cookies += String.Format("{0}={1};", strKey, HttpContext.Current.Session[strKey]);
			}
			catch 
			{ 
				//Do Nothing
			}		
		}

		#endregion

		#region Properties

		/// <summary>
		/// Group of ticket issue.
		/// </summary>
		/// <remarks>
		/// In WSS1.0, group means user.
		/// </remarks>
		public string Group
		{
			get
			{
				return m_Group;
			}
			set
			{
				m_Group = value == null ? "" : value;
			}
		}

		/// <summary>
		/// Exception type.
		/// The type of caught exception.
		/// </summary>
		public string Error
		{
			get
			{
				return m_Error;
			}
			set
			{
				m_Error = value == null ? "" : value;
			}
		}

		/// <summary>
		/// Description indicates the exception source.
		/// </summary>
		public string Context
		{
			get
			{
				return m_Context;
			}
			set
			{
				m_Context = value == null ? "" : value;
			}
		}

		/// <summary>
		/// URL of the request.
		/// </summary>
		public string Url
		{
			get
			{
				return m_Url;
			}
			set
			{
				m_Url = value == null ? "" : value;
			}
		}

		/// <summary>
		/// Cookies of the request.
		/// </summary>
		public string Cookies
		{
			get
			{
				return m_Cookies;
			}
			set
			{
				m_Cookies = value == null ? "" : value;
			}
		}

		/// <summary>
		/// Client IP of the user.
		/// </summary>
		public string ClientIP
		{
			get
			{
				return m_ClientIP;
			}
			set
			{
				m_ClientIP = value == null ? "" : value;
			}
		}

		/// <summary>
		/// Client OS of the user.
		/// </summary>
		public string ClientOS
		{
			get
			{
				return m_ClientOS;
			}
			set
			{
				m_ClientOS = value == null ? "" : value;
			}
		}

		/// <summary>
		/// Client browser of the user.
		/// </summary>
		public string ClientIE
		{
			get
			{
				return m_ClientIE;
			}
			set
			{
				m_ClientIE = value == null ? "" : value;
			}
		}

		#endregion

		#region Private fileds

		/// <summary>
		/// All fields which are defined as token.
		/// </summary>
		string m_Group = string.Empty;
		string m_Error = string.Empty;
		string m_Context = string.Empty;
		string m_Url = string.Empty;
		string m_Cookies = string.Empty;
		string m_ClientIP = string.Empty;
		string m_ClientOS = string.Empty;
		string m_ClientIE = string.Empty;

		#endregion
	}
}

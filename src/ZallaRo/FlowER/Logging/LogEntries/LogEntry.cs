using System;

namespace ZallaRo.FlowER.Logging.LogEntries
{
	/// <summary>
	/// The base log data type.
	/// </summary>
	/// <remarks>
	/// All token parameters are defined here.
	/// </remarks>
	public class LogEntry
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of <see cref="LogEntry"/> class.
		/// </summary>
		public LogEntry()
		{
			// The ID and the time are fixed when the entry is created, not when it is written.
			m_ID = Guid.NewGuid().ToString();
			m_Time = DateTime.Now;
		}

		/// <summary>
		/// Creates a new instance of <see cref="LogEntry"/> class
		/// with category, module, level and message.
		/// </summary>
		public LogEntry(
			string category, 
			string module, 
			string level, 
			string message)
		{
			m_ID = Guid.NewGuid().ToString();
			m_Time = DateTime.Now;
			// Null arguments become empty strings, so formatters and file-name replacement never
			// receive null.
			m_Category = category == null ? "" : category; 
			m_Module = module == null ? "" : module;
			m_Level = level == null ? "" : level;
			m_Message = message == null ? "" : message; 
		}

		#endregion

		#region Properties

		/// <summary>
		/// ID of the log.
		/// </summary>
		public string ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>
		/// Timestamp of the log.
		/// It contains date and local time.
		/// </summary>
		public string TimeStamp
		{
			get
			{
				// The '/' in this format is the culture's date separator, and HH is a 24-hour
				// clock. For example: yyyy/MM/dd HH:mm:ss in local time.
				return m_Time.ToString("yyyy/MM/dd HH:mm:ss");
			}
		}


		/// <summary>
		/// Category of the log.
		/// </summary>
		public string Category
		{
			get
			{
				return m_Category;
			}
			set
			{
				// Category must match a configured category name exactly, or Logger reports a
				// failure for this entry.
				m_Category = value == null ? "" : value; 
			}
		}

		/// <summary>
		/// Module of the log.
		/// </summary>
		public string Module
		{
			get
			{
				return m_Module;
			}
			set
			{
				m_Module = value == null ? "" : value; 
			}
		}

		/// <summary>
		/// Level of the log.
		/// </summary>
		public string Level
		{
			get
			{
				return m_Level;
			}
			set
			{
				// LevelFilter matches this value against its enabled list, and FileSink
				// substitutes it for {level} in file names.
				m_Level = value == null ? "" : value; 
			}
		}

		/// <summary>
		/// Message of the log.
		/// </summary>
		public string Message
		{
			get
			{
				return m_Message;
			}
			set
			{
				m_Message = value == null ? "" : value; 
			}
		}

		#endregion

		#region Private fileds

		/// <summary>
		/// All fields which are defined as token.
		/// </summary>
		string m_ID;
		DateTime m_Time;
		string m_Category = string.Empty;
		string m_Module = string.Empty;
		string m_Level = string.Empty;
		string m_Message = string.Empty;

		#endregion
	}
}

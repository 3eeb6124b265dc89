using System;

namespace ZallaRo.FlowER.Logging.LogEntries
{
	/// <summary>
	/// Structure of the log data for the business layer.
	/// </summary>
	public class ServiceErrorLogEntry:LogEntry
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of <see cref="ServiceErrorLogEntry"/> class.
		/// </summary>
		public ServiceErrorLogEntry() : base() {}

		/// <summary>
		/// Creates a new instance of <see cref="ServiceErrorLogEntry"/> class.
		/// </summary>
		public ServiceErrorLogEntry(
			string category, 
			string module, 
			string level, 
			string message,
			string group,
			string error,
			string context
			) : base(category, module, level, message)
		{
			// group, error and context are available as the template tokens Group, Error and
			// Context. Null becomes an empty string.
			m_Group = group == null ? "" : group;
			m_Error = error == null ? "" : error;
			m_Context = context == null ? "" : context;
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
				// Error is a free-form string. Nothing here takes it from an exception object.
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

		#endregion

		#region Private fileds

		/// <summary>
		/// All fields which are defined as token.
		/// </summary>
		string m_Group = string.Empty;
		string m_Error = string.Empty;
		string m_Context = string.Empty;

		#endregion
	}
}

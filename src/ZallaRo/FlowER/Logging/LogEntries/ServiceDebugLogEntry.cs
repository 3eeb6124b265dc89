namespace ZallaRo.FlowER.Logging.LogEntries
{
	/// <summary>
	/// Structure of the log data for the business layer.
	/// </summary>
	public class ServiceDebugLogEntry:LogEntry
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of <see cref="ServiceDebugLogEntry"/> class.
		/// </summary>
		public ServiceDebugLogEntry() : base() {}

		/// <summary>
		/// Creates a new instance of <see cref="ServiceDebugLogEntry"/> class.
		/// </summary>
		public ServiceDebugLogEntry(
			string category, 
			string module, 
			string level, 
			string message,
			string group,
			string content
			) : base(
			category, 
			module, 
			level, 
			message )
		{
			// group and content are available as the template tokens Group and Content. Null
			// becomes an empty string.
			m_Group = group == null ? "" : group;
			m_Content = content == null ? "" : content;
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
				// A null value is stored as an empty string, like every other property here.
				m_Group = value == null ? "" : value;
			}
		}

		/// <summary>
		/// Description indicates the exception source.
		/// </summary>
		public string Content
		{
			get
			{
				return m_Content;
			}
			set
			{
				m_Content = value == null ? "" : value;
			}
		}

		#endregion

		#region Private fileds

		/// <summary>
		/// All fields which are defined as token.
		/// </summary>
		string m_Group = string.Empty;
		string m_Content = string.Empty;

		#endregion
	}
}

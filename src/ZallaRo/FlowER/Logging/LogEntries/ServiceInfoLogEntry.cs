namespace ZallaRo.FlowER.Logging.LogEntries
{
	/// <summary>
	/// Structure of the log data for the business layer.
	/// </summary>
	public class ServiceInfoLogEntry:LogEntry
	{
		/// <summary>
		/// Creates a new instance of <see cref="ServiceInfoLogEntry"/> class.
		/// </summary>
		public ServiceInfoLogEntry() : base() {}

		/// <summary>
		/// Creates a new instance of <see cref="ServiceInfoLogEntry"/> class.
		/// </summary>
		public ServiceInfoLogEntry(
			string category, 
			string module, 
			string level, 
			string message,
			string group
			) : base(category, module, level, message)
		{
			// group is available as the template token Group. Null becomes an empty string.
			m_Group = group == null ? "" : group;
		}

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

		#endregion

		#region Private fileds

		/// <summary>
		/// All fields which are defined as token.
		/// </summary>
		string m_Group = string.Empty;

		#endregion
	}
}

using System;

namespace ZallaRo.FlowER.Logging
{
	/// <summary>
	/// Logging specific exception.
	/// </summary>
	public class LoggingException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LoggingException"/> class.
		/// </summary>
		public LoggingException() : base() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="LoggingException"/> class.
		/// </summary>
		/// <param name="message">Exception message.</param>
		public LoggingException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="LoggingException"/> class.
		/// </summary>
		/// <param name="message">Exception message.</param>
		/// <param name="exception">The inner exception.</param>
		public LoggingException(string message, Exception exception) : base(message, exception) {}
	}
}

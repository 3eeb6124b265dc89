using System;

namespace Torritix.ClientSystemUpdate.Logging
{
    /// <summary>
    /// Denotes a method of writing log messages to a file. This is the interface that classes will implement to provide different formats for log files.
    /// </summary>
    public interface ILogMethod
    {
        /// <summary>
        /// Write the specified LogEntry to the log file
        /// </summary>
        /// <param name="logEntry">The LogEntry to be written to the log file</param>
        void Write(LogEntry logEntry);

        /// <summary>
        /// Write the specified message with the specified log level to the log file
        /// </summary>
        /// <param name="msg">The message to be written to the file</param>
        /// <param name="logLevel">The LogLevel of the message</param>
        void Write(String msg, LogLevel logLevel);
    }

    /// <summary>
    /// Selects the log file format; only the members are declared here, so which ILogMethod
    /// implementation each one maps to is decided by the code that reads this value.
    /// </summary>
    public enum LogMethod
    {
        /// <summary>
        /// Default is the first member, value zero.
        /// </summary>
        Default,
        Xml
    }
}

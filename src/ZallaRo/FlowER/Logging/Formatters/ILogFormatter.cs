using ZallaRo.FlowER.Logging.LogEntries;

namespace ZallaRo.FlowER.Logging.Formatters
{
    /// <summary>
    /// Contracts for a Log Formatter.
    /// </summary>
    public interface ILogFormatter
    {
        /// <summary>
        /// Format the log.
        /// </summary>
        /// <param name="log">
        /// A LogEntry object indicates the log to write.
        /// </param>
        /// <returns>
        /// A object of formatted log.
        /// </returns>
        object Format(LogEntry log);
    }
}

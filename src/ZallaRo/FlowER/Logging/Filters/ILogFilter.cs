using ZallaRo.FlowER.Logging.LogEntries;

namespace ZallaRo.FlowER.Logging.Filters
{
    /// <summary>
    /// Contracts for a filter.
    /// </summary>
    public interface ILogFilter
    {
        /// <summary>
        /// Check whether the log should be delivered.
        /// </summary>
        /// <param name="log">
        /// A LogEntry object indicates the log to write.
        /// </param>
        /// <returns>
        /// Return true if the log should be processed.
        /// </returns>
        bool Filter(LogEntry log);
    }
}

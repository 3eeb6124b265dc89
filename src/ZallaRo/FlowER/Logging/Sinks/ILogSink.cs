using ZallaRo.FlowER.Logging.LogEntries;

namespace ZallaRo.FlowER.Logging.Sinks
{
    /// <summary>
    /// Contracts for a Log Sink.
    /// </summary>
    public interface ILogSink
    {
        /// <summary>
        /// Send message to log sink.
        /// </summary>
        /// <param name="log">
        /// A LogEntry instance.
        /// </param>
        /// <param name="formattedLog">
        /// A formatted log.
        /// </param>
        void SendMessage(LogEntry log, object formattedLog);
	}
}

/*
 * Element and attribute names used in the log file; LogManager.UpdateLog searches lines for
 * LogEntries, appname and appversion to find the root element, and logversion holds the attribute
 * name "version".
 */
namespace Torritix.ClientSystemUpdate.Logging {
    public static class LogEntryXmlFields
    {
        public const string LogEntries = "LogEntries";
        public const string logversion = "version";
        public const string appname = "appname";
        public const string appversion = "appversion";
        public const string LogEntry = "LogEntry";
        public const string level = "level";
        public const string timestamp = "timestamp";
        public const string source = "source";
        public const string message = "message";
        public const string trace = "trace";
        public const string data = "data";
    }
}

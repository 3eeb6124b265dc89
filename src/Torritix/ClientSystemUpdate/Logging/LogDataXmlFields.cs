/*
 * Field-name constants for log data, each value spelled exactly like its constant's name. Error
 * and Type match the literal keys Logger.WriteToLog(Exception) puts into LogEntry.Data, and
 * LogEntry.ToXml turns each such key into an element name, so these values must stay valid XML
 * names.
 */
namespace Torritix.ClientSystemUpdate.Logging
{
    public static class LogDataXmlFields
    {
        public const string Type = "Type";
        public const string Reboot = "Reboot";
        public const string ReleaseID = "ReleaseID";
        public const string Description = "Description";
        public const string Version = "Version";
        public const string Criticality = "Criticality";
        public const string Date = "Date";
        public const string UpdateType = "UpdateType";
        public const string Category = "Category";
        public const string Status = "Status";
        public const string Data = "Data";
        public const string ExitCode = "ExitCode";
        public const string Name = "Name";
        public const string Error = "Error";
        public const string Framework = "Framework";
        public const string Size = "Size";
        public const string ErrorCode = "ErrorCode";
    }
}

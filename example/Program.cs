/*
 * Shows both logging libraries side by side. It points the client log at the folder given on the
 * command line, writes a plain message and an entry with data, and prints the newest entries. It
 * then writes one FlowER entry and checks that its dated file exists. Exit code 2 means wrong
 * usage, 1 means no FlowER file appeared, and 0 means both logs were written.
 */
using System;
using System.IO;
using Torritix.ClientSystemUpdate.Logging;
using Torritix.ClientSystemUpdate.Preferences;

namespace Example {
    /// <summary>Writes a few entries with both logging libraries and shows where they went.</summary>
    class Program {
        static int Main(string[] args) {
            if (args.Length != 1) {
                Console.Error.WriteLine("usage: mono Example.exe <log folder>");
                return 2;
            }

            // The client log goes to LoggingPath/clientSystemLog.xml.
            UserSettings.Default.LoggingPath = Path.GetFullPath(args[0]);
            // LoggingPath is set before the Logger is created and used, so the writes below land
            // in the chosen folder.
            var logger = new Logger();
            logger.WriteToLog("Checking for updates", LogLevel.Normal);
            var entry = new LogEntry { Message = "Update installed", Level = LogLevel.Normal };
            entry.Data.Add(LogDataXmlFields.Name, "ExamplePackage");
            entry.Data.Add(LogDataXmlFields.Status, LogDataStatus.Success);
            logger.WriteToLog(entry);

            Console.WriteLine("Client log: " + Path.Combine(UserSettings.Default.LoggingPath, InternalSettings.Default.LogFileName));
            Console.WriteLine("Newest entries:");
            // Index 0 and count 2 give the two newest entries, newest first: the data entry, then
            // the plain message.
            foreach (string recent in LogManager.GetRecentLogEntries(0, 2)) {
                Console.WriteLine(recent);
            }

            // FlowER reads Log.config beside this program; its file sink writes logs/{module}_{level}_{date}.log there.
            ZallaRo.FlowER.Logging.Logger.Write(new ZallaRo.FlowER.Logging.LogEntries.ServiceInfoLogEntry("ServiceInfo", "Example", "Info", "Example ran", "demo"));
            // Rebuilds the file sink's name for module Example and level Info, with today's date
            // as yyyyMMdd.
            string flowFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "Example_Info_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            // A missing file is the only failure signal here, because FlowER reports its errors to
            // the event log instead of throwing to the caller.
            if (!File.Exists(flowFile)) {
                Console.Error.WriteLine("FlowER wrote nothing; see the event log");
                return 1;
            }
            Console.WriteLine("FlowER log: " + flowFile);
            return 0;
        }
    }
}

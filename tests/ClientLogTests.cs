/*
 * Tests the client XML logger and LogManager, giving each test its own temporary folder. The
 * constructor resets the static settings and points LoggingPath and TempDataDirectory there, and
 * Dispose deletes the folder. Most checks reload clientSystemLog.xml with XDocument, so they see
 * the file as it was written to disk. The tests cover appending, entry data, exception data, size
 * trimming, recent entries and lines, recovery, restamping the header, export and clear, and the
 * text form of an entry.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torritix.ClientSystemUpdate.Preferences;
using Xunit;

namespace Torritix.ClientSystemUpdate.Logging.Tests {
    public class ClientLogTests : IDisposable {
        readonly string _folder = Path.Combine(Path.GetTempPath(), "clientlog-" + Guid.NewGuid().ToString("N"));
        readonly Logger _logger;

        /// <summary>
        /// The settings are static singletons shared by every test, so each constructor restores
        /// any values an earlier test changed, such as LogMaxSize 1 or the Renamed app name.
        /// </summary>
        public ClientLogTests() {
            UserSettings.Default.LoggingPath = _folder;
            InternalSettings.Default.LogMaxSize = 5;
            InternalSettings.Default.LogPreserveEntries = 100;
            InternalSettings.Default.LogAppName = "ClientSystemUpdate";
            InternalSettings.Default.AppDisplayProductVersion = "1.0";
            InternalSettings.Default.DebugMode = DebugModes.Default;
            InternalSettings.Default.TempDataDirectory = _folder;
            _logger = new Logger();
        }

        public void Dispose() {
            if (Directory.Exists(_folder)) {
                Directory.Delete(_folder, true);
            }
        }

        string LogPath {
            // Uses the default LogFileName, which the constructor does not reset.
            get { return Path.Combine(_folder, "clientSystemLog.xml"); }
        }

        XDocument Log() {
            return XDocument.Load(LogPath);
        }

        string[] Messages() {
            // Entries come back in file order, oldest first, because writes append.
            return Log().Root.Elements("LogEntry").Select(e => (string)e.Element("message")).ToArray();
        }

        void Write(params string[] messages) {
            foreach (var message in messages) {
                _logger.WriteToLog(message, LogLevel.Normal);
            }
        }

        [Fact]
        public void WriteMessageCreatesTheLogAndAppendsInPlace() {
            _logger.WriteToLog("first", LogLevel.Normal);
            // The file must already end with the closing root tag after the first write, so a
            // later write has to go before that tag and not after it.
            Assert.EndsWith("</LogEntries>", File.ReadAllText(LogPath));
            _logger.WriteToLog("second \"quoted\"", LogLevel.Diagnostic);

            XElement root = Log().Root;
            Assert.Equal("ClientSystemUpdate", (string)root.Attribute("appname"));
            Assert.Equal("1.0", (string)root.Attribute("appversion"));
            // Double quotes in a message are expected to come back as single quotes.
            Assert.Equal(new[] { "first", "second 'quoted'" }, Messages());
            XElement second = root.Elements("LogEntry").Last();
            Assert.Equal("Diagnostic", (string)second.Element("level"));
            // The source element is expected to hold the test class's full name plus the method
            // that called WriteToLog.
            Assert.Equal(GetType().FullName + ".WriteMessageCreatesTheLogAndAppendsInPlace", (string)second.Element("source"));
        }

        [Fact]
        public void WriteEntryStoresItsDataAsChildren() {
            var entry = new LogEntry { Message = "installed", Level = LogLevel.Normal };
            entry.Data.Add(LogDataXmlFields.Type, LogDataType.Install);
            entry.Data.Add(LogDataXmlFields.Status, LogDataStatus.Success);
            _logger.WriteToLog(entry);

            XElement data = Log().Root.Element("LogEntry").Element("data");
            // Data keys become child elements named after the key, in insertion order.
            Assert.Equal(new[] { "Type", "Status" }, data.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("Success", (string)data.Element("Status"));
            Assert.Equal(GetType().FullName + ".WriteEntryStoresItsDataAsChildren", (string)Log().Root.Element("LogEntry").Element("source"));
        }

        [Fact]
        public void ExceptionIsWrittenWithNumberedDuplicateKeys() {
            Exception error;
            try {
                throw new InvalidOperationException("broken");
            } catch (Exception e) {
                error = e;
            }
            error.Data["Error2"] = "plain";
            error.Data["Error"] = "from data";
            error.Data["Skipped"] = null;

            _logger.WriteToLog(error);

            XElement entry = Log().Root.Element("LogEntry");
            // An exception is logged at Diagnostic level with the fixed message Runtime Exception.
            Assert.Equal("Diagnostic", (string)entry.Element("level"));
            Assert.Equal("Runtime Exception", (string)entry.Element("message"));
            Assert.Equal(GetType().FullName + ".ExceptionIsWrittenWithNumberedDuplicateKeys", (string)entry.Element("source"));
            XElement data = entry.Element("data");
            // The exception's Message and type are written first as Error and Type, then its Data.
            // Error2 keeps its name. The clashing Error key becomes Error3 because Error and
            // Error2 are taken. The null Skipped value produces no element. Stack comes last.
            Assert.Equal(new[] { "Error", "Type", "Error2", "Error3", "Stack" }, data.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("broken", (string)data.Element("Error"));
            Assert.Equal("System.InvalidOperationException", (string)data.Element("Type"));
            Assert.Equal("from data", (string)data.Element("Error3"));
            Assert.Contains("ExceptionIsWrittenWithNumberedDuplicateKeys", (string)data.Element("Stack"));
        }

        [Fact]
        public void LogOverMaxSizeRestartsWithTheNewestEntries() {
            // Two messages of 300,001 characters push the file past 1,048,576 bytes. The next
            // write finds the log over the limit, keeps only the newest entry (the one starting
            // with b) and adds small, leaving two entries.
            InternalSettings.Default.LogMaxSize = 1;
            InternalSettings.Default.LogPreserveEntries = 1;
            string big = new string('x', 300000);
            Write("a" + big, "b" + big);
            Assert.True(new FileInfo(LogPath).Length > 1024 * 1024);

            Write("small");

            string[] messages = Messages();
            Assert.Equal(2, messages.Length);
            Assert.StartsWith("b", messages[0]);
            Assert.Equal("small", messages[1]);
        }

        [Fact]
        public void RecentEntriesComeNewestFirst() {
            Write("e1", "e2", "e3");

            // The first argument skips that many of the newest entries and the second caps the
            // count: (0,2) gives e3 and e2, and (1,5) skips e3 and returns the two that remain.
            var recent = LogManager.GetRecentLogEntries(0, 2).Select(e => (string)XElement.Parse(e).Element("message"));
            Assert.Equal(new[] { "e3", "e2" }, recent);
            var older = LogManager.GetRecentLogEntries(1, 5).Select(e => (string)XElement.Parse(e).Element("message"));
            Assert.Equal(new[] { "e2", "e1" }, older);
        }

        [Fact]
        public void RecentLinesAreTheFileLinesNewestFirst() {
            Write("line one \u010A\u0A0A");

            // Lines come back last first, so for a one-entry log they are the two closing tags and
            // the empty data element.
            var lines = LogManager.GetRecentLogLines(LogPath, 3).Select(l => l.Trim());
            Assert.Equal(new[] { "</LogEntries>", "</LogEntry>", "<data></data>" }, lines);

            var all = LogManager.GetRecentLogLines(LogPath, 100);
            string[] fileLines = File.ReadAllText(LogPath).Split('\n');
            // Asking for more lines than exist returns every line. A leading byte-order mark is
            // ignored on both sides so only the line text is compared.
            Assert.Equal(fileLines.Reverse().Select(l => l.TrimStart('\uFEFF')), all.Select(l => l.TrimStart('\uFEFF')));
        }

        [Fact]
        public void RecoverKeepsEveryWellFormedEntry() {
            var manager = new LogManager();
            Write("g1", "g2", "g3");
            // Recovering an intact log must leave all three entries.
            manager.RecoverLog();
            Assert.Equal(new[] { "g1", "g2", "g3" }, Messages());

            string text = File.ReadAllText(LogPath);
            int second = text.IndexOf("<LogEntry>", text.IndexOf("<LogEntry>") + 1);
            int third = text.IndexOf("<LogEntry>", second + 1);
            // Cuts the second entry just after its opening tag, inserts stray text before the
            // third, and rewrites the file as UTF-16. Recovery must drop only the broken entry and
            // leave the log writable.
            File.WriteAllText(LogPath, text.Substring(0, text.IndexOf("<timestamp>", second)) + "@@stray" + text.Substring(third), System.Text.Encoding.Unicode);
            manager.RecoverLog();
            Write("g4");

            Assert.Equal(new[] { "g1", "g3", "g4" }, Messages());
        }

        [Fact]
        public void RestampKeepsTheLogWritable() {
            Write("u1");
            // Restamping with unchanged settings must still let later writes append.
            LogManager.UpdateIfExistsCurrentLogWithAppVersion();
            Write("u2");
            Assert.Equal(new[] { "u1", "u2" }, Messages());

            InternalSettings.Default.LogAppName = "Renamed";
            InternalSettings.Default.AppDisplayProductVersion = "2.5";
            LogManager.UpdateIfExistsCurrentLogWithAppVersion();
            // A new Logger must also append to the restamped file, and the earlier entries must
            // survive the header change.
            new Logger().WriteToLog("u3", LogLevel.Normal);

            XElement root = Log().Root;
            Assert.Equal("Renamed", (string)root.Attribute("appname"));
            Assert.Equal("2.5", (string)root.Attribute("appversion"));
            Assert.Equal(new[] { "u1", "u2", "u3" }, Messages());
        }

        [Fact]
        public void ReadClearAndExport() {
            var manager = new LogManager();
            // Reading before any write throws instead of returning empty text.
            Assert.Throws<FileNotFoundException>(() => manager.ReadLog());

            Write("kept");
            string copy = Path.Combine(_folder, "copy.xml");
            manager.ExportLog(copy);
            Assert.Equal(manager.ReadLog(), File.ReadAllText(copy));
            Assert.Contains("<message>kept</message>", manager.ReadLog());

            // Clearing deletes only the log file, not other files in the folder such as the
            // export.
            manager.ClearLog();
            Assert.False(File.Exists(LogPath));
            Assert.True(File.Exists(copy));
        }

        [Fact]
        public void EntryTextIsTabSeparated() {
            var entry = new LogEntry { Message = "done", Level = LogLevel.Normal, Timestamp = new DateTime(2020, 1, 2, 3, 4, 5) };
            entry.Data.Add("Name", "pkg");

            // The fields are level, timestamp in the current culture's default format, source,
            // message, a blank field, the data as a space-prefixed key=value, and a final blank
            // field, all separated by tabs.
            string expected = "Normal\t" + entry.Timestamp + "\t" + GetType().FullName + ".EntryTextIsTabSeparated\tdone\t \t Name=pkg\t ";
            Assert.Equal(expected, entry.ToString());
        }
    }
}

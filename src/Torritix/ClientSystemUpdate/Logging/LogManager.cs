using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Torritix.ClientSystemUpdate.Preferences;

namespace Torritix.ClientSystemUpdate.Logging {
    /// <summary>Allows maintenance of the log</summary>
    public class LogManager {

        internal static System.Text.Encoding Encoding {
            get { return _encoding; }
        }

        /// <summary>
        /// Returns true if the clientSystemLog.xml file exists and the current log size is less than max size
        /// or the log size specified is zero (unlimited).
        /// </summary>
        internal static bool ShouldAppendEntry(string logPath, out bool shouldTruncateLog) {
            bool result = true;
            shouldTruncateLog = false;

            if (File.Exists(logPath)){
                try {
                    // Does the current size of the log file fall under our max size?
                    FileInfo logFile = new FileInfo(logPath);
                    long logSize = logFile.Length;
                    bool atLeastOneBatch = logSize >= 68; //"<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + "<LogEntries>" + "<LogEntry>" + "</LogEntry>" + "</LogEntries>"
                    bool sizeUnlimited = InternalSettings.Default.LogMaxSize == 0;
                    // LogMaxSize is in megabytes: 5 gives 5 * 1024 * 1024 = 5,242,880 bytes.
                    long logMaxSizeInBytes = InternalSettings.Default.LogMaxSize * 1024 * 1024;
                    bool tooLarge = logMaxSizeInBytes < logSize;

                    if(!sizeUnlimited && tooLarge){
                        result = false;
                        shouldTruncateLog = true;
                    }

                    if(!atLeastOneBatch)
                        result = false;
                } catch(FileNotFoundException) {
                    result = false;
                }
            }else{
                result = false;
            }

            return result;
        }

        static System.Text.Encoding _encoding = System.Text.Encoding.Unicode;
        internal static readonly object FileLock = new object();

        /// <summary>
        /// Walks the file backwards from the end, yielding one
        /// "&lt;LogEntry&gt;...&lt;/LogEntry&gt;" element per iteration, newest first. The tags are
        /// reversed because bytes are compared while moving towards the start of the file.
        /// </summary>
        internal static IEnumerable<string> GetElementsReversed(string filePath) {
            string xmlEntryStartTag = "<LogEntry>";
            char[] start = xmlEntryStartTag.Reverse().ToArray();
            byte[] startBytes = _encoding.GetBytes(start);
            string xmlEntryEndTag = "</LogEntry>";
            char[] end = xmlEntryEndTag.Reverse().ToArray();
            byte[] endBytes = _encoding.GetBytes(end);

            //Wait for the file lock if someone is already using it to write in to the file.
            lock(FileLock){
                // FileShare.None plus FileLock keeps writers out while the lazy enumeration is
                // running; the lock is held until the enumerator is disposed.
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) {
                    long offset = 0;
                    long pos = 0;
                    while (pos + fs.Length >= 0) {
                        bool foundStart = false;
                        bool foundEnd = false;
                        bool full = false;

                        int count = 0;
                        while (!full) {
                            byte[] target = startBytes;
                            if (!foundEnd) {
                                target = endBytes;
                            }

                            // Decrement position
                            --pos;

                            // This way we can get away with only one loop to look for both elements
                            if ((pos + fs.Length) >= 0) {
                                fs.Seek(pos, SeekOrigin.End);

                                // A mismatch resets count to 0 without rechecking the current byte
                                // as the first byte of the tag.
                                if (fs.ReadByte() == target.ElementAt(count)) {
                                    ++count;
                                } else {
                                    count = 0;
                                }

                                if (count == target.Length) {
                                    if (!foundEnd) {
                                        foundEnd = true;
                                        count = 0;

                                        // Marks the byte just past the closing tag so the read
                                        // below covers the whole element.
                                        offset = pos + target.Length;
                                    } else {
                                        full = true;
                                    }
                                }
                            } else {
                                fs.Seek(0, SeekOrigin.Begin);
                                foundStart = true;
                                break;
                            }
                        }

                        // Find the exact length we need
                        int len = (int)(offset - pos);
                        // When no bytes remain between the last yielded element and the current
                        // position, enumeration stops.
                        if (len <= 0) {
                            break;
                        }

                        // Make sure we're not returning a partial when both elements haven't been found
                        if ((!full || !foundEnd) && foundStart) {
                            break;
                        }

                        byte[] data = new byte[len];
                        fs.Read(data, 0, len);
                        offset = pos;

                        yield return _encoding.GetString(data);
                    }
                }
            }
        }

        /// <summary>
        /// Yields lines newest first, without their '\n', by scanning backwards one UTF-16
        /// character (two bytes) at a time for '\n'.
        /// </summary>
        internal static IEnumerable<string> GetLinesReversed(string filePath) {
            //Every log entry ends in '\n' (written by LogToXml.cs), so lines are split at '\n' only
            int end = '\n';

            //Wait for the file lock if someone is already using it to write in to the file.
            lock (FileLock) {
                using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) {
                    long lastPos = 0;
                    long pos = 0;
                    while (pos + fs.Length >= 0) {
                        bool full = false;
                        while (!full) {
                            pos -= 2;
                            // This way we can get away with only one loop to look for both elements
                            if ((pos + fs.Length) >= 0) {
                                fs.Seek(pos, SeekOrigin.End);

                                // '\n' in UTF-16LE is the low byte 10 followed by the high byte 0.
                                if (fs.ReadByte() == end && fs.ReadByte() == 0) {
                                    full = true;
                                }
                            } else {
                                fs.Seek(0, SeekOrigin.Begin);
                                break;
                            }
                        }

                        // Find the exact length we need: from just past this '\n' (or the
                        // start of the file) to the '\n' that ends the line
                        int len = (int)(lastPos - pos - 2);

                        byte[] data = new byte[len];
                        fs.Read(data, 0, len);
                        lastPos = pos;
                        yield return _encoding.GetString(data);
                    }
                }
            }
        }
      
        public static List<string> GetRecentLogEntries(int skip, int take){
            string logPath = System.IO.Path.Combine(UserSettings.Default.LoggingPath, InternalSettings.Default.LogFileName);
            // Skip and Take run lazily, so only as much of the file as needed is scanned.
            var retVal = GetElementsReversed(logPath).Skip(skip).Take(take).ToList();
            return retVal;
        }

        /// <summary>
        /// The enumerator is disposed when this method returns, which closes the file and releases
        /// FileLock even if fewer than take lines exist.
        /// </summary>
        public static List<string> GetRecentLogLines(string filePath, int take) {
            List<string> retVal = new List<string>();

            IEnumerable<string> elements = GetLinesReversed(filePath);
            using (IEnumerator<string> enumerator = elements.GetEnumerator()) {
                for (int i = 0; i < take; ++i) {
                    if (!enumerator.MoveNext()) {
                        break;
                    }

                    retVal.Add(enumerator.Current);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns "module | file | line" for the first stack frame outside the Logger assembly, or
        /// " | Not_Available | 0" when no symbol file information is available.
        /// </summary>
        internal static string GetConsumerInfo() {
            System.Text.StringBuilder info = new System.Text.StringBuilder(string.Empty);
            //Get the latest stack frame that isn't the logger
            bool needFileInfo = true;
            var stackTrace = new System.Diagnostics.StackTrace(needFileInfo);
            foreach (var stackFrame in stackTrace.GetFrames()) {
                bool doneLooking = false;

                if (stackFrame.GetMethod().Module.ToString() != typeof(Logger).Module.ToString()) {
                    info.Append(stackFrame.GetMethod().Module);
                    var file = stackFrame.GetFileName();
                    if (!string.IsNullOrEmpty(file)) {
                        info.Append(" | ");
                        info.Append(Path.GetFileName(stackFrame.GetFileName()));
                        info.Append(" | ");
                        info.Append(stackFrame.GetFileLineNumber());
                    } else {
                        info.Append(" | Not_Available | 0");
                    }
                    doneLooking = true;
                }

                if (doneLooking) {
                    break;
                }
            }

            return info.ToString();
        }

        /// <summary>Returns a string containing the entire log</summary>
        public string ReadLog() {
            string entireLog = string.Empty;
            string logPath = this.LogPath;
            // Throws FileNotFoundException when there is no log file, so RecoverLog also throws in
            // that case.
            lock (LogManager.FileLock) { //Wait for the file lock if someone is already using it to write in to the file.
                if (System.IO.File.Exists(logPath)) {
                    entireLog = System.IO.File.ReadAllText(logPath);
                } else {
                    throw new System.IO.FileNotFoundException("Cannot load log file", logPath);
                }
            }
            return entireLog;
        }

        /// <summary>Deletes current working copy of log. A new log will be made the next time 
        /// an event is logged.</summary>
        public void ClearLog() {
            var path = this.LogPath;
            lock (LogManager.FileLock) { //Wait for the file lock if someone is already using it to write in to the file.
                if (System.IO.File.Exists(path)) {
                    // Clears read-only and other attributes first, because File.Delete fails on a
                    // read-only file.
                    System.IO.File.SetAttributes(path, System.IO.FileAttributes.Normal);
                    System.IO.File.Delete(path);
                }
            }
        }

        /// <summary>Copies the current working copy of log to destination folder.</summary>
        public void ExportLog(string destination){
            string path = this.LogPath;
            lock (LogManager.FileLock) { //Wait for the file lock if someone is already using it to write in to the file.
                if (System.IO.File.Exists(path)) {
                    // Overwrites any existing file at the destination.
                    System.IO.File.Copy(path, destination, overwrite: true);
                }
            }
        }

        /// <summary>This attempts to recover entries/data that may be corrupt in the log; the recovered log is
        /// written to the default clientSystemLog.xml path</summary>
        public void RecoverLog() {
            // The lock is held from the read to the rewrite, so no entry written in between is lost.
            lock (LogManager.FileLock) { //Wait for the file lock if someone is already using it to write in to the file.
                string entireLog = this.ReadLog();
                if (string.IsNullOrEmpty(entireLog)) {
                    return;
                }
                // Newlines are removed so the regex, whose '.' does not match '\n', can see each entry
                // as one run of text; where that joins all entries into one line, the lazy match still
                // ends each match at the nearest end tag.
                entireLog = entireLog.Replace(Environment.NewLine, string.Empty);

                // Attempt to find all the log entries (using regex)
                System.Text.StringBuilder recoveredLog = new System.Text.StringBuilder();
                var entries = this.FindLogEntries(entireLog);
                foreach (System.Text.RegularExpressions.Match entry in entries) {
                    try {
                        // Try to make sure the entry is in proper XML format (not at all likely)
                        XDocument.Parse(entry.Value);
                        recoveredLog.AppendLine(entry.Value);

                    } catch {
                        // Try to recover the log entry, if it's missing the XML head element
                        try {
                            // Could have extraneous stuff, keep only the inner XML
                            int tagIndex = entry.Value.LastIndexOf("<LogEntry>");
                            // LastIndexOf keeps only the last start tag in a match, dropping an
                            // entry cut short by stray text before it.
                            string xmlPart = entry.Value.Substring(tagIndex);

                            XDocument.Parse(xmlPart);
                            recoveredLog.AppendLine(xmlPart);
                        } catch {
                        }
                    }
                }

                // Add XML header/footer, etc...
                LogToXML logToXML = new LogToXML();
                recoveredLog.Insert(0, logToXML._xmlHeader);
                recoveredLog.Append(logToXML._xmlFooter);

                // Write out the cleaned log
                System.IO.File.WriteAllText(this.LogPath, recoveredLog.ToString(), logToXML._encoding);
            }
        }

        //Looks for entire XML log entries in the input, including surrounding whitespace - note the reg comes directly
        //from whatever XML the field log entry uses - we probably should not monkey with the log format in the future
        //due to this dependency
        System.Text.RegularExpressions.MatchCollection FindLogEntries(string data) {
            // The lazy ".*?" ends each match at the first end tag after its start tag, so each
            // match holds one entry, or a damaged entry and the entry after it.
            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(data, "<LogEntry>.*?</LogEntry>");
            return mc;
        }

        private string LogPath {
            get {
                return System.IO.Path.Combine(UserSettings.Default.LoggingPath, InternalSettings.Default.LogFileName);
            }
        }

        /// <summary>
        /// Updates and overwites current log in place with logEntries that have appName/appVersion as localized, 
        /// and entries that are outdated are discarded.  It does not affect the logEntries that have the correct appname/appversion.
        /// </summary>
        public static void UpdateIfExistsCurrentLogWithAppVersion() {
            LogManager logManager = new LogManager();

            string tempLogPath = GenerateRandomFileNameForTempLog(InternalSettings.Default.TempDataDirectory);
            UpdateLog(logManager.LogPath, InternalSettings.Default.LogAppName, InternalSettings.Default.AppDisplayProductVersion, tempLogPath);
        }

        /// <summary>
        /// Updates and overwites current log in place with logEntries that have appName/appVersion as localized, 
        /// and entries that are outdated are discarded.  It does not affect the logEntries that have the correct appname/appversion.
        /// </summary>
        internal static void UpdateLog(string path, string appName, string appVersion, string appTempLogPath) {
            if(File.Exists(path)) {
                // The log is moved aside first so a new file can be written at the original
                // path; if that copy fails, the catch below restores the moved file.
                File.Move(path, appTempLogPath);
                try {
                    // Open the current log for checking the log entries whether outdated or not.
                    using (StreamReader logFileReader = new StreamReader(appTempLogPath, _encoding)) {
                        // Create empty log.
                        using (StreamWriter logFileWriter = new StreamWriter(File.Create(path), _encoding)) {
                            string data;
                            // Read each line in the current log
                            while ((data = logFileReader.ReadLine()) != null) {
                                // Check current line is logEntries and also correct appName/appVersion
                                if (!string.IsNullOrEmpty(data) &&
                                    data.Contains(LogEntryXmlFields.LogEntries) &&
                                    data.Contains(LogEntryXmlFields.appname) &&
                                    data.Contains(LogEntryXmlFields.appversion)) {
                                    // check current appname/appversion is not matching with applicationsuite.
                                    if(!data.Contains(System.Text.RegularExpressions.Regex.Replace(LogEntryXmlFields.appname + "=\"" + appName + "\"", @"\s", "")) ||
                                    !data.Contains(System.Text.RegularExpressions.Regex.Replace(LogEntryXmlFields.appversion + "=\"" + appVersion + "\"", @"\s", ""))){
                                        data = ReplaceXmlAttributeValue(data, LogEntryXmlFields.appname, appName);
                                        data = ReplaceXmlAttributeValue(data, LogEntryXmlFields.appversion, appVersion);
                                    }

                                    // Write the current logEntry line.
                                    logFileWriter.WriteLine(data);

                                    // The rest is copied as it is, so the file still ends in the
                                    // footer that appends overwrite.
                                    logFileWriter.Write(logFileReader.ReadToEnd());
                                    break;
                                }
                                // Write the current logEntry line.
                                logFileWriter.WriteLine(data);
                            }
                        };
                    };
                    // The new log is complete, so the moved-aside original is no longer needed.
                    File.Delete(appTempLogPath);
                } catch (Exception) {                   
                    // Moves the partly written file to a random name so the original can be moved
                    // back, then deletes it.
                    string restoredFilePath = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".xml");
                    File.Move(path, restoredFilePath);
                    File.Move(appTempLogPath, path);
                    File.Delete(restoredFilePath);
                };
            }
        }

        /// <summary>
        /// Generates a random filename for the temporary log file in \temp directory path.
        /// </summary>
        internal static string GenerateRandomFileNameForTempLog(string tempFolderPath) {
            // For example, this would generate something like: \temp\vhjwq105.xml
            var newTempFilePath = Path.Combine(tempFolderPath, Path.ChangeExtension(Path.GetRandomFileName(), ".xml"));
            // Retries until the random name does not already exist in the folder.
            while(File.Exists(newTempFilePath)){
                newTempFilePath = Path.Combine(tempFolderPath, Path.ChangeExtension(Path.GetRandomFileName(), ".xml"));
            }
            return newTempFilePath;
        }

        /// <summary>
        /// This method is used to replace the attribute value with the given expected attribute value in xml string.
        /// </summary>
        internal static string ReplaceXmlAttributeValue(string data, string attributeName, string attributeValue) {
            // Matches the first occurrence of the name, ignoring case, and replaces the text
            // between the next pair of double quotes. "appname" also occurs inside "appversion",
            // so the first match is the one that comes earlier in the line.
            int attNameIndex = data.IndexOf(attributeName, StringComparison.CurrentCultureIgnoreCase);
            
            if(attNameIndex == -1) {
                throw new ArgumentOutOfRangeException("attributeName", "Attribute " + attributeName + " not found in log xml");
            }
            
            int attributeFirstIndex = data.IndexOf('"', attNameIndex);
            int attributeSecondIndex = data.IndexOf('"', attributeFirstIndex + 1);
            return data.Substring(0, attributeFirstIndex + 1) + attributeValue + data.Substring(attributeSecondIndex);
        }
    }
}

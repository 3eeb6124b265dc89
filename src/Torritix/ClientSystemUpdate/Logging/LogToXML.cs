/*
 * Writes LogEntry records into one UTF-16 XML log file while holding LogManager.FileLock, so
 * writers in this process don't interleave. Write(LogEntry) either overwrites the footer in place
 * with the new entry plus a fresh footer, or rewrites the whole file when it is missing, too short
 * or over its size limit, keeping the newest preserved entries. LogManager.RecoverLog reuses this
 * class's header, footer and encoding.
 */
namespace Torritix.ClientSystemUpdate.Logging {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using Torritix.ClientSystemUpdate.Preferences;

    internal class LogToXML : ILogMethod {
        internal string _xmlHeader;
        internal string _xmlFooter;
        /// <summary>
        /// Same encoding as LogManager._encoding; LogManager scans the file's bytes in it, so the
        /// two must match.
        /// </summary>
        internal System.Text.Encoding _encoding = System.Text.Encoding.Unicode;

        public LogToXML() {
            _xmlHeader =
                    "<?xml version=\"1.0\" encoding=\"" + _encoding.WebName + "\" ?>\n" +
                    "<LogEntries version=\"" + InternalSettings.Default.LogVersion + "\" " +
                    "appname=\"" + InternalSettings.Default.LogAppName + "\" " +
                    "appversion=\"" + InternalSettings.Default.AppDisplayProductVersion + "\">\n";
            _xmlFooter = @"</LogEntries>";
        }

        /// <summary>Writes the given log entry to the log</summary>
        public void Write(LogEntry logEntry){
            string logPath = System.IO.Path.Combine(UserSettings.Default.LoggingPath, InternalSettings.Default.LogFileName);

            // Debug entries are dropped unless DebugMode is Clone.
            if(logEntry.Level == LogLevel.Debug && InternalSettings.Default.DebugMode != DebugModes.Clone)
                return;

            lock(LogManager.FileLock) {
                // False when the file is missing, under 68 bytes, or over LogMaxSize megabytes;
                // only the last case also sets shouldTruncate.
                bool isAppend = LogManager.ShouldAppendEntry(logPath, out bool shouldTruncate);

                if(!isAppend){
                    List<String> logEntries = new List<String>();
                    if(shouldTruncate){
                        logEntries = LogManager.GetRecentLogEntries(0, InternalSettings.Default.LogPreserveEntries);
                        // Entries come back newest first, so reversing restores file order, e.g.
                        // keeping 3 of A..E yields E,D,C, written as C,D,E.
                        logEntries.Reverse();
                    }

                    // Up to three attempts, each retry after a random 33–332 ms pause; after the
                    // third failure the entry is not written and no exception escapes.
                    int numLoops = 3;
                    while (numLoops > 0) {
                        try{
                            String directoryName = Path.GetDirectoryName(logPath);
                            if (!Directory.Exists(directoryName)) {
                                Directory.CreateDirectory(directoryName);
                            }

                            // isAppend is false here, so the file is recreated and each attempt
                            // starts again from the header.
                            using(StreamWriter writer = new StreamWriter(logPath, isAppend, _encoding)){
                                writer.Write(_xmlHeader);

								if(logEntries.Count > 0) {
									foreach(String entry in logEntries) 
									{
										if(entry != _xmlFooter) 
										{
											writer.WriteLine(entry);
										}
									}
								}

                                writer.Write(logEntry.ToXml());
                                writer.Write(_xmlFooter);
                                writer.Flush();
                                numLoops = 0;
                            }
                        } catch (Exception) {
                            --numLoops;
                            Random random = new Random();
                            Thread.Sleep(random.Next(33, 333));
                            continue;
                        }
                    }
                }else{
                    int numLoops2 = 3;
                    while (numLoops2 > 0) {
                        try{
                            // Open file
                            using(FileStream fs = new FileStream(logPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None)){
                                // Overwrite footer with log entry
                                Int64 offset = _encoding.GetByteCount(_xmlFooter);
                                // Negative byte count of the footer, which has no trailing
                                // newline: 13 characters give -26, so the seek lands where the
                                // footer starts, provided the file ends with it.
                                offset *= -1;

                                // Entry and new footer go in one write, so the file again ends
                                // with the footer.
                                Byte[] data = _encoding.GetBytes(logEntry.ToXml() + _xmlFooter);
                                fs.Seek(offset, SeekOrigin.End);
                                fs.Write(data, 0, data.Length);
                                fs.Flush();

                                numLoops2 = 0;
                            }
                        } catch (Exception) {
                            --numLoops2;
                            var rand = new Random();
                            Thread.Sleep(rand.Next(33, 333));
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>Writes the given string directly to the log</summary>
        public void Write(String msg, LogLevel logLevel) {
            LogEntry log = new LogEntry();
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
            // Frame 0 is this method and frame 1 Logger.WriteToLog(string, LogLevel), so frame 2
            // is that method's caller; it replaces the source the LogEntry constructor took.
            System.Diagnostics.StackFrame sf = stackTrace.GetFrame(2);
            String source = sf.GetMethod().ReflectedType.FullName + "." + sf.GetMethod().Name;

            log.Source = source;
            log.Message = msg;
            log.Level = logLevel;

            this.Write(log);
        }

    }
}

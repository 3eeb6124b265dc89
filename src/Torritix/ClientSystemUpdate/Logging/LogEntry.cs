/*
 * Holds one log record and renders it either as a LogEntry XML element, the form LogToXML writes
 * into the log file, or as a tab-separated line. The constructor fills Source from its caller's
 * stack frame, which callers may overwrite, and the timestamp is the local time at construction.
 * For Debug entries both renderings also carry the caller's module, file and line from
 * LogManager.GetConsumerInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Diagnostics;

namespace Torritix.ClientSystemUpdate.Logging {
    public class LogEntry {
        string _message;
        string _source;
        LogLevel _level;
        DateTime _timeStamp = DateTime.Now;
        Dictionary<string, string> _data = new Dictionary<string, string>();

        /// <summary>Creates new LogEntry</summary>
        public LogEntry() {
            // Automatically acquire the source info of the log-entry creator
            StackTrace stackTrace = new StackTrace();
            // Frame 0 is this constructor, so frame 1 is whoever called new LogEntry();
            // LogToXML.Write(string, LogLevel) and Logger.WriteToLog(Exception) replace this with
            // their own choice of frame.
            StackFrame sf = stackTrace.GetFrame(1);
            String sourceInfo = sf.GetMethod().ReflectedType.FullName+"."+sf.GetMethod().Name;

            Source = sourceInfo;
        }

        /// <summary>Gets/Sets the log-message</summary>
        public string Message {
            get { return _message; }
            // Double quotes become single quotes, e.g. file "a.txt" becomes file 'a.txt'; setting
            // null throws a NullReferenceException.
            set { _message = value.Replace("\"","'"); }
        }

        /// <summary>Gets/Sets the log-source (Class.method)</summary>
        public string Source {
            get { return _source; }
            set { _source = value; }
        }

        /// <summary>Gets/Sets the log-level</summary>
        public LogLevel Level {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>Gets/Sets the time-stamp</summary>
        public DateTime Timestamp {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        /// <summary>Log-data entries</summary>
        public Dictionary<string, string> Data {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>Serializes the data into an XML document</summary>
        public string ToXml() {
            string retVal = string.Empty;
            string info = string.Empty;

            // Build the XML for the DATA element
            XElement dataElement = new XElement("data", string.Empty);
            // Only Debug entries fill the trace element; all other levels write it empty.
            if (this.Level == LogLevel.Debug) {
                info = LogManager.GetConsumerInfo();
            }
            if(this.Data.Keys.Count() > 0) {
                // Each key becomes an element name and its value the text, e.g. {Error: "x"} gives
                // <data><Error>x</Error></data>; a key that is not a valid XML name throws.
                dataElement = new XElement("data", Data.Keys.Select(
                        key => new XElement(key, this.Data[key])
                    ));
            }

            // Build the XML for the LogEntry element
            XElement xmlLogEntry = new XElement("LogEntry",
                    new XElement("level", this.Level.ToString("G")),
                    new XElement("timestamp", this.Timestamp),
                    new XElement("source", this.Source),
                    new XElement("message", this.Message),
                    new XElement("trace", info),
                    dataElement
                );
            retVal = xmlLogEntry.ToString();
            // The trailing '\n' ends the entry's line, so the footer LogToXML writes next starts
            // on its own line.
            return retVal + '\n';
        }

        /// <summary>Serializes the data into a string</summary>
        public override string ToString() {
            // Fields are joined by tabs; after the message each separator is a tab plus a space,
            // so a message hi with one pair k=v ends in "hi\t \t k=v\t ".
            var buffer = new StringBuilder();
            buffer.Append(this.Level);
            buffer.Append("\t");
            buffer.Append(this.Timestamp);
            buffer.Append("\t");
            buffer.Append(this.Source);
            buffer.Append("\t");
            buffer.Append(this.Message);
            buffer.Append("\t ");

            if (this.Level == LogLevel.Debug) {
                buffer.Append(LogManager.GetConsumerInfo());
            }

            if(this.Data.Keys.Count() > 0) {
                buffer.Append("\t ");
                // Add the contextdata
                foreach(var key in this.Data.Keys) {
                    buffer.Append(String.Format("{0}={1}", key, this.Data[key]));
                    buffer.Append("\t ");
                }
            }

            return buffer.ToString();
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace Torritix.ClientSystemUpdate.Logging {
    /// <summary>A class for writing to the client system client logs</summary>
    public class Logger {
        /// <summary>
        /// Logger is a thin front end; all file handling happens in LogToXML under
        /// LogManager.FileLock.
        /// </summary>
        LogToXML _logMethod = new LogToXML();

        /// <summary>Writes an arbitrary log entry to the log</summary>
        public void WriteToLog(LogEntry logEntry){
            _logMethod.Write(logEntry);
        }
        
        /// <summary>Lets the caller directly write a message to the log</summary>
        public void WriteToLog(String msg, LogLevel logLevel){
            _logMethod.Write( msg, logLevel );
        }

        /// <summary>Automatically writes exception data to log</summary>
        public void WriteToLog(Exception error){
            // Get calling method information
            StackTrace stackTrace = new StackTrace();
            // Frame 1 is the method that called WriteToLog.
            StackFrame sf = stackTrace.GetFrame(1);
            String sourceInfo = sf.GetMethod().ReflectedType.FullName+"."+sf.GetMethod().Name;

            LogEntry logEntry = new LogEntry{
                Level = LogLevel.Diagnostic,
                Message = "Runtime Exception",
                Source = sourceInfo
            };

            // Write exception specific data...
            logEntry.Data.Add("Error", error.Message);
            // Error and Type are added first, so an exception Data key with either name is stored
            // with a numeric suffix.
            logEntry.Data.Add("Type", error.GetType().ToString());

            foreach(var datumKey in error.Data.Keys){
                // Skip empty values
                if(error.Data[datumKey] == null)
                    continue;

                // Duplicate keys get a suffix starting at 2, for example "Error2", then "Error3"
                // if that is taken too.
                if(logEntry.Data.ContainsKey(datumKey.ToString())){
                    // Handle duplicates of exception data already in logEntry by appending a number to key
                    int i = 2;
                    bool keyFound = false;
                    while(!keyFound){
                        String key = String.Format("{0}{1}", datumKey, i++);
                        if(!logEntry.Data.ContainsKey(key)){
                            logEntry.Data.Add(key, error.Data[datumKey].ToString());
                            keyFound = true;
                        }
                    }
                }else{
                    logEntry.Data.Add(datumKey.ToString(), error.Data[datumKey].ToString());
                }
            }

            // Add the stack-trace only if it wasn't supplied in the exception object
            if(!String.IsNullOrEmpty(error.StackTrace) && !logEntry.Data.ContainsKey("Stack"))
                logEntry.Data.Add("Stack", error.StackTrace);

            // Write completed entry to the log
            _logMethod.Write(logEntry);
        }
    }
}

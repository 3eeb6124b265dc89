using System;
using System.IO;

using ZallaRo.FlowER.Logging.Config;
using ZallaRo.FlowER.Logging.LogEntries;

namespace ZallaRo.FlowER.Logging.Sinks
{
	/// <summary>
	/// Log Sink that writes its log to a disk File.
	/// </summary>
	public class FileSink: ILogSink
	{
		#region Constants
		private const string MODULE_TOKEN   = "{module}";
		private const string LEVEL_TOKEN    = "{level}";
		private const string DATE_TOKEN     = "{date}";
		#endregion
		#region Constructors

		/// <summary>
		/// Constructor the FileSink instance.
		/// </summary>
		/// <param name="sinkData">
		/// FileSinkData instance.
		/// </param>
		public FileSink(FileSinkData sinkData)
		{
			// Validate the parameters.
			if (sinkData == null)
			{
				// The file name is checked once here, so every later write has a non-empty
				// template to work from.
				throw new ArgumentNullException("sinkData");
			}

			if (sinkData.FileName == null)
			{
				throw new ArgumentNullException("sinkData.FileName");
			}

			if (sinkData.FileName.Length == 0)
			{
				throw new ArgumentException("Argument can not be empty string.", 
					"sinkData.FileName");
			}
			
			m_FileName = sinkData.FileName;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Send message to log sink.
		/// </summary>
		/// <param name="log">
		/// A LogEntry instance.
		/// </param>
		/// <param name="formattedLog">
		/// A formatted log.
		/// </param>
		public void SendMessage(LogEntry log, object formattedLog)
		{
			// Validate the parameters.
			if(log == null) 
			{
				throw new ArgumentNullException("log");
			}

			if (formattedLog == null)
			{
				throw new ArgumentNullException("formattedLog");
			}

			string strLog;

			try 
			{
				// Any non-string formatter output is rejected as an ArgumentException.
				strLog = (string)formattedLog;
			}
			catch (InvalidCastException ex)
			{
				// The format of formattedLog must be string.
				throw new ArgumentException(
					"This formattedLog must be string type.", "formattedLog", ex);
			}

			string strFileName = m_FileName;
			// For example, "logs/{module}_{level}_{date}.log" with module "Order" and level
			// "Error" becomes "logs/Order_Error_" plus an eight-digit yyyyMMdd date and ".log".
			// The date comes from the time of writing, not from the entry's time.
			strFileName = strFileName.Replace(MODULE_TOKEN, log.Module);
			strFileName = strFileName.Replace(LEVEL_TOKEN, log.Level);
			strFileName = strFileName.Replace(DATE_TOKEN, DateTime.Now.ToString("yyyyMMdd"));

			WriteLog(strFileName, strLog);

		}

		/// <summary>
		/// Write log into file.
		/// </summary>
		/// <param name="fileName">
		/// A string indicates the file name.
		/// </param>
		/// <param name="logString">
		/// String of log.
		/// </param>
		private static void WriteLog(string fileName, string logString)
		{
			// Filename handling
			// Name can be rooted or it's a relative path.
			if (!Path.IsPathRooted(fileName))
			{
				// A relative name is resolved against the application base directory, not the
				// current directory.
				fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
			}

			// Normalize the path.
			fileName = Path.GetFullPath(fileName);

			// Create the directory if it doesn't exist.
			string strDirectoryName = Path.GetDirectoryName(fileName);
			if (!Directory.Exists(strDirectoryName))
			{
				// Missing folders, including nested ones, are created before the file is opened.
				Directory.CreateDirectory(strDirectoryName);
			}

			// One static lock serializes writes from every FileSink in the process.
			// FileShare.ReadWrite lets other readers and writers open the file while it is being
			// appended to.
			lock(ms_SyncObject)
			{
				// Relative complex operation code.
				using (FileStream outStream = new FileStream(
						   fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
				{
					using (StreamWriter outFile = new StreamWriter(outStream))
					{
						// Simple...
						outFile.WriteLine(logString);
						// The file is opened and closed on every write, so each line is on disk
						// when the method returns.
						outFile.Flush();
					}
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Name of the log file.
		/// </summary>
		private string m_FileName;

		/// <summary>
		/// Object used to synchronize writes to log files.
		/// </summary>
		private static object ms_SyncObject = new object();
		#endregion
	}
}

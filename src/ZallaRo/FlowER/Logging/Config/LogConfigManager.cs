using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

using ZallaRo.FlowER.Logging.LogEntries;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// Reads the setting of logging.
	/// </summary>
	public class LogConfigManager
	{
		#region Constants

		/// <summary>
		/// Name of the log configuration file.
		/// </summary>
		const string LOG_CONFIG_NAME = "Log.config";

		#endregion

		#region Constructors

		/// <summary>
		/// Hide the default public constructor.
		/// </summary>
		private LogConfigManager() { }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the LoggingSetting instance for this log manager.
		/// </summary>
		/// <value>
		/// A <see cref="LoggingSetting"/> instance.
		/// </value>
		private static LoggingSetting LogConfig
		{
			get
			{
				// The configuration is read once, on first use, and cached for the life of the
				// process, so changes to Log.config take effect only after a restart.
				if ( ms_LoggingSetting == null )
				{
					ms_LoggingSetting = LoadConfig();
				}

				return ms_LoggingSetting;
			}
		}

		#endregion

		#region Operations

		/// <summary>
		/// Load log xml configuration file.
		/// </summary>
		/// <returns>
		/// Return the configuration instance.
		/// </returns>
		private static LoggingSetting LoadConfig()
		{
			// BaseDirectory may or may not end with a directory separator.
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LOG_CONFIG_NAME);

			// A missing file throws LoggingException. Logger catches it, so the entry is lost and
			// the failure is reported to the event log.
			if (!File.Exists(path))
			{
				string strMessage = "Can not find log config file: " + path;

				throw new LoggingException(strMessage);
			}

			// Open the config file for read.
			using (StreamReader reader = new StreamReader(path))
			{
				// Create the deserializer.
				XmlSerializer serializer = new XmlSerializer(typeof(LoggingSetting));

				// Convert into loggingSetting type.
				return (LoggingSetting)serializer.Deserialize(reader);
			}
		}

		/// <summary>
		/// Get filter data.
		/// </summary>
		/// <param name="log">
		/// A <see cref="LogEntry"/> object indicates the log to write.
		/// </param>
		/// <returns>
		/// A <see cref="FilterData"/> object.
		/// </returns>
		public static FilterData GetFilterData(LogEntry log)
		{
			if (log == null)
			{
				throw new ArgumentNullException("log");
			}

			// An unknown category makes the lookup return null, and reading .Filter then throws
			// NullReferenceException.
			string filterName = LogConfig.Categories[log.Category].Filter;
			return LogConfig.Filters[filterName];
		}

		/// <summary>
		/// Get Destination data
		/// </summary>
		/// <param name="log">
		/// A <see cref="LogEntry"/> object indicates the log to write.
		/// </param>
		/// <returns>
		/// An ArrayList of the destinations of the log's category.
		/// </returns>
		public static ArrayList GetDestinations(LogEntry log)
		{
			if (log == null)
			{
				throw new ArgumentNullException("log");
			}

			// This returns the cached list itself, not a copy, so callers must not modify it.
			return LogConfig.Categories[log.Category].Destinations;
		}

		/// <summary>
		/// Get the sink data from a destination.
		/// </summary>
		/// <param name="destination">
		/// A DestinationData instance.
		/// </param>
		/// <returns>
		/// A SinkData instance.
		/// </returns>
		public static SinkData GetSinkData(DestinationData destination)
		{
			if (destination == null)
			{
				throw new ArgumentNullException("destination");
			}

			// An unknown sink name returns null here.
			return LogConfig.Sinks[destination.Sink];
		}

		/// <summary>
		/// Get the formatter data from a destination.
		/// </summary>
		/// <param name="destination">
		/// A DestinationData instance.
		/// </param>
		/// <returns>
		/// A FormatterData instance.
		/// </returns>
		public static FormatterData GetFormatterData(DestinationData destination)
		{
			if (destination == null)
			{
				throw new ArgumentNullException("destination");
			}

			// An unknown formatter name returns null here.
			return LogConfig.Formatters[destination.Formatter];
		}
		#endregion

		#region Private fiedls

		static LoggingSetting ms_LoggingSetting;

		#endregion
	}
}

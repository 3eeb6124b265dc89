using System;
using System.Collections;
using System.Diagnostics;

using ZallaRo.FlowER.Logging.Config;
using ZallaRo.FlowER.Logging.Filters;
using ZallaRo.FlowER.Logging.Formatters;
using ZallaRo.FlowER.Logging.LogEntries;
using ZallaRo.FlowER.Logging.Sinks;

namespace ZallaRo.FlowER.Logging
{
	/// <summary>
	/// The main enterprise for all logging functionalities.
	/// </summary>
	public sealed class Logger
	{
		#region Constructors

		/// <summary>
		/// Hide the default constructor.
		/// </summary>
		private Logger(){}

		#endregion

		#region Operations

		/// <summary>
		/// Write message into config file indicated log.
		/// </summary>
		/// <param name="log">
		/// A LogEntry object indicates the log to write.
		/// </param>
		public static void Write(LogEntry log)
		{
			if (log == null)
			{
				// A null entry is ignored and nothing is reported.
				return;
			}

			// Every failure below is caught, so Write never throws to its caller.
			try
			{
				// Get filter data.
				FilterData filterData = LogConfigManager.GetFilterData(log);

				// Create filter instance.
				ILogFilter logFilter = FilterFactory.GetFilter(filterData);

				// Filtering happens before any destination is resolved, so a rejected entry never
				// creates formatters or sinks.
				if (!logFilter.Filter(log))
				{
					return;
				}

				// Loop destinations.
				ArrayList destinations = LogConfigManager.GetDestinations(log);
				// Destinations are written in configuration order. An exception at one destination
				// skips all the ones after it.
				for(int i = 0; i < destinations.Count; i++)
				{
					DestinationData destinationData = (DestinationData)destinations[i];

					// Create the formatter.
					FormatterData formatterData = LogConfigManager.GetFormatterData(destinationData);
					
					// Get the formatter instance.
					ILogFormatter logFormatter = FormatterFactory.GetFormatter(formatterData);

					// Create the sink data.
					SinkData sinkData = LogConfigManager.GetSinkData(destinationData);
					
					// Get the sink instance.
					ILogSink logSink = SinkFactory.GetSink(sinkData);

					// Send data to outside.
					logSink.SendMessage(log, logFormatter.Format(log));
				}
			}
			catch (Exception ex)
			{
				// Write to eventlog if error occured in logger.
				try
				{
					string strSource = "FlowER Logging";
					string strMessage = ex.ToString();
						
					// Checking for or creating an event source can need administrative rights. Any
					// failure here is swallowed and the error is lost.
					if ( !EventLog.SourceExists(strSource) )
					{
						EventLog.CreateEventSource(strSource, "FlowER");
					}

					EventLog.WriteEntry(strSource, strMessage, EventLogEntryType.Error);
				}
				catch
				{
					// Do nothing because this is the final exception handling.
				}
			}
		}

		#endregion
	}
}

using System;
using System.Collections;

using ZallaRo.FlowER.Logging.Config;

namespace ZallaRo.FlowER.Logging.Sinks
{
	/// <summary>
	/// Create a ILogSink instance.
	/// </summary>
	public class SinkFactory
	{
		/// <summary>
		/// Private constructor to hide the public construcotr.
		/// </summary>
		private SinkFactory() { }

		/// <summary>
		/// Create a ILogSink instance, or reture one reference 
		/// to an existed one.
		/// </summary>
		/// <param name="sinkData">
		/// A SinkData instance.
		/// </param>
		/// <returns>
		/// A ILogSink instance.
		/// </returns>
		public static ILogSink GetSink(SinkData sinkData)
		{
			// Validate the parameter.
			if ( sinkData == null )
			{
				throw new ArgumentNullException("sinkData");
			}

			// One lock makes the table's creation and each find-or-add a single step, so threads
			// asking for the same sink at once get one instance.
			lock (ms_SyncObject)
			{
				// Create hashtable.
				if (ms_Sinks == null)
				{
					ms_Sinks = new Hashtable();
				}
			
				// Try to find sink.
				if (!ms_Sinks.ContainsKey(sinkData))
				{
					// Create the sink by reflection.
					ILogSink logSink = CreateSink(sinkData);
					ms_Sinks.Add(sinkData, logSink);
				}

				// Return the sink instance.
				return (ILogSink)ms_Sinks[sinkData];
			}
		}

		/// <summary>
		/// Create the sink by reflection.
		/// </summary>
		/// <param name="sinkData">
		/// A SinkData instance.
		/// </param>
		/// <returns>
		/// A ILogSink instance.
		/// </returns>
		private static ILogSink CreateSink(SinkData sinkData)
		{
			// Use reflection to create an instance of the sink object. 
			Type type = Type.GetType(sinkData.TypeName);
			object[] parameters = { sinkData };
			// The type needs a public constructor taking this data object; FileSink requires
			// FileSinkData.
			ILogSink logSink = (ILogSink)Activator.CreateInstance(type, parameters);

			// Return the sink instance.
			return logSink;
		}

		#region Private fields

		private static Hashtable ms_Sinks;

		private static object ms_SyncObject = new object();

		#endregion
	}
}

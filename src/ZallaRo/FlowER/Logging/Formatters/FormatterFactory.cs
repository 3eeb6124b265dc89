using System;
using System.Collections;

using ZallaRo.FlowER.Logging.Config;

namespace ZallaRo.FlowER.Logging.Formatters
{
	/// <summary>
	/// Create a ILogFormatter instance.
	/// </summary>
	public class FormatterFactory
	{
		/// <summary>
		/// Private constructor to hide the public construcotr.
		/// </summary>
		private FormatterFactory() { }

		/// <summary>
		/// Create a ILogFormatter instance, or reture one reference 
		/// to an existed one.
		/// </summary>
		/// <param name="formatterData">
		/// A FormatterData instance.
		/// </param>
		/// <returns>
		/// A ILogFormatter instance.
		/// </returns>
		public static ILogFormatter GetFormatter(FormatterData formatterData)
		{
			// Validate the parameter.
			if ( formatterData == null )
			{
				throw new ArgumentNullException("formatterData");
			}

			// One lock makes the table's creation and each find-or-add a single step, so threads
			// asking for the same formatter at once get one instance.
			lock (ms_SyncObject)
			{
				// Create hashtable.
				if (ms_Formatters == null)
				{
					ms_Formatters = new Hashtable();
				}
			
				// Try to find formatter.
				if (!ms_Formatters.ContainsKey(formatterData))
				{
					// Create the formatter by reflection.
					ILogFormatter logFormatter = CreateFormatter(formatterData);
					ms_Formatters.Add(formatterData, logFormatter);
				}

				// Return the formatter instance.
				return (ILogFormatter)ms_Formatters[formatterData];
			}
		}

		/// <summary>
		/// Create the formatter by reflection.
		/// </summary>
		/// <param name="formatterData">
		/// A FormatterData instance.
		/// </param>
		/// <returns>
		/// A ILogFormatter instance.
		/// </returns>
		private static ILogFormatter CreateFormatter(FormatterData formatterData)
		{
			// Use reflection to create an instance of the formatter object. 
			Type type = Type.GetType(formatterData.TypeName);
			object[] parameters = { formatterData };
			// The type needs a public constructor taking this data object and must implement
			// ILogFormatter, or a cast or missing-member exception follows.
			ILogFormatter logFormatter = (ILogFormatter)Activator.CreateInstance(type, parameters);

			// Return the formatter instance.
			return logFormatter;
		}

		#region Private fields

		private static Hashtable ms_Formatters;

		private static object ms_SyncObject = new object();

		#endregion
	}
}

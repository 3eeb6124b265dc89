using System;
using System.Collections;

using ZallaRo.FlowER.Logging.Config;

namespace ZallaRo.FlowER.Logging.Filters
{
	/// <summary>
	/// Create a ILogFilter instance.
	/// </summary>
	public class FilterFactory
	{
		/// <summary>
		/// Private constructor to hide the public construcotr.
		/// </summary>
		private FilterFactory() { }

		/// <summary>
		/// Create a ILogFilter instance, or reture one reference 
		/// to an existed one.
		/// </summary>
		/// <param name="filterData">
		/// A FilterData instance.
		/// </param>
		/// <returns>
		/// A ILogFilter instance.
		/// </returns>
		public static ILogFilter GetFilter(FilterData filterData)
		{
			// Validate the parameter.
			if ( filterData == null )
			{
				throw new ArgumentNullException("filterData");
			}

			// One lock makes the table's creation and each find-or-add a single step, so threads
			// asking for the same filter at once get one instance.
			lock (ms_SyncObject)
			{
				// Create hashtable.
				if (ms_Filters == null)
				{
					ms_Filters = new Hashtable();
				}
			
				// Try to find filter.
				if (!ms_Filters.ContainsKey(filterData))
				{
					// Create the filter by reflection.
					ILogFilter logFilter = CreateFilter(filterData);
					ms_Filters.Add(filterData, logFilter);
				}

				// Return the filter instance.
				return (ILogFilter)ms_Filters[filterData];
			}
		}

		/// <summary>
		/// Create the filter by reflection.
		/// </summary>
		/// <param name="filterData">
		/// A FilterData instance.
		/// </param>
		/// <returns>
		/// A ILogFilter instance.
		/// </returns>
		private static ILogFilter CreateFilter(FilterData filterData)
		{
			// Use reflection to create an instance of the filter object. 
			Type type = Type.GetType(filterData.TypeName);
			object[] parameters = { filterData };
			// The constructor must accept this data object; LevelFilter requires LevelFilterData.
			// A type that does not implement ILogFilter throws InvalidCastException.
			ILogFilter logFilter = (ILogFilter)Activator.CreateInstance(type, parameters);

			// Return the filter instance.
			return logFilter;
		}

		#region Private fields

		private static Hashtable ms_Filters;

		private static object ms_SyncObject = new object();

		#endregion
	}
}

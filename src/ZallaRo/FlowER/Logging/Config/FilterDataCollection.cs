using System;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// Store and deal with data in FilterData Object.
	/// </summary>
	[Serializable]
	public class FilterDataCollection : DataCollection
	{
		/// <summary>
		/// Gets a filter at a certain index from this collection.
		/// </summary>
		/// <value>
		/// A <see cref="FilterData"/> instance.
		/// </value>
		public FilterData this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if the stored object is not a FilterData.
				return (FilterData)BaseGet(index);
			}
		}

		/// <summary>
		/// Gets a filter with a certain name from this collection.
		/// </summary>
		/// <value>
		/// A <see cref="FilterData"/> instance.
		/// </value>
		public FilterData this[string name]
		{
			get
			{
				// Validate the parameter.
				if (name == null)
				{
					throw new ArgumentNullException("name");
				}

				if (name.Length == 0)
				{
					throw new ArgumentException("Argument can not be empty string.", "name");
				}

				// An unknown name returns null, because BaseGet does not throw for missing keys.
				return (FilterData)BaseGet(name);
			}
		}

		/// <summary>
		/// Add a <see cref="FilterData"/> instance to this FilterDataCollection.
		/// </summary>
		/// <param name="filterData">The <see cref="FilterData"/> instance to add.</param>
		public void Add(FilterData filterData)
		{
			// Validate the parameter.
			if (filterData == null)
			{
				// filterData.Name must be non-null, non-empty and unique, or BaseAdd throws.
				throw new ArgumentNullException("filterData");
			}

			// Add it.
			BaseAdd(filterData.Name, filterData);
		}

		/// <summary>
		/// An object's public add method.
		/// This method will call Add(FilterData filterData) to add FilterData instance.
		/// </summary>
		/// <param name="parameter">
		/// An object contained FilterData instance.
		/// </param>
		public void Add(object parameter)
		{
			// An argument that is not a FilterData makes this cast throw InvalidCastException.
			this.Add((FilterData)parameter);
		}
	}
}

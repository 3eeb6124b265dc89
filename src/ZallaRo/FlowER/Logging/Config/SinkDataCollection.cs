using System;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// Store and deal with data in SinkData Object.
	/// </summary>
	[Serializable]
	public class SinkDataCollection : DataCollection
	{
		/// <summary>
		/// Gets a sink data at a certain index from this collection.
		/// </summary>
		/// <value>
		/// A <see cref="SinkData"/> instance.
		/// </value>
		public SinkData this[int index]
		{
			get
			{
				return (SinkData)BaseGet(index);
			}
		}

		/// <summary>
		/// Gets a sink with a certain name from this collection.
		/// </summary>
		/// <value>
		/// A <see cref="SinkData"/> instance.
		/// </value>
		public SinkData this[string name]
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

				return (SinkData)BaseGet(name);
			}
		}

		/// <summary>
		/// Add a <see cref="SinkData"/> instance to this SinkDataCollection.
		/// </summary>
		/// <param name="sinkData">The <see cref="SinkData"/> instance to add.</param>
		public void Add(SinkData sinkData)
		{
			// Validate the parameter.
			if (sinkData == null)
			{
				throw new ArgumentNullException("sinkData");
			}

			// Add it.
			BaseAdd(sinkData.Name, sinkData);
		}

		/// <summary>
		/// An object's public add method.
		/// This method will call Add(SinkData sinkData) to add SinkData instance.
		/// </summary>
		/// <param name="parameter">
		/// An object contained SinkData instance.
		/// </param>
		public void Add(object parameter)
		{
			this.Add((SinkData)parameter);
		}
	}
}

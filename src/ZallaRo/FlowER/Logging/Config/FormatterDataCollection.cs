using System;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// Store and deal with data in FormatterData Object.
	/// </summary>
	[Serializable]
	public class FormatterDataCollection : DataCollection
	{
		/// <summary>
		/// Gets a formatter at a certain index from this collection.
		/// </summary>
		/// <value>
		/// A <see cref="FormatterData"/> instance.
		/// </value>
		public FormatterData this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if the stored object is not a
				// FormatterData.
				return (FormatterData)BaseGet(index);
			}
		}

		/// <summary>
		/// Gets a formatter with a certain name from this collection.
		/// </summary>
		/// <value>
		/// A <see cref="FormatterData"/> instance.
		/// </value>
		public FormatterData this[string name]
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
				return (FormatterData)BaseGet(name);
			}
		}

		/// <summary>
		/// Add a <see cref="FormatterData"/> instance to this FormatterDataCollection.
		/// </summary>
		/// <param name="formatterData">The <see cref="FormatterData"/> instance to add.</param>
		public void Add(FormatterData formatterData)
		{
			// Validate the parameter.
			if (formatterData == null)
			{
				// formatterData.Name must be non-null, non-empty and unique, or BaseAdd throws.
				throw new ArgumentNullException("formatterData");
			}

			// Add it.
			BaseAdd(formatterData.Name, formatterData);
		}

		/// <summary>
		/// An object's public add method.
		/// </summary>
		/// <param name="parameter">
		/// An object that sotred the FormatterData instance.
		/// </param>
		public void Add(object parameter)
		{
			// An argument that is not a FormatterData makes this cast throw InvalidCastException.
			this.Add((FormatterData)parameter);
		}
	}
}

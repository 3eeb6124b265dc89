using System;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// Store and deal with data in CategoryData Object
	/// </summary>
	[Serializable]
	public class CategoryDataCollection: DataCollection
	{
		#region Indexers

		/// <summary>
		/// Get a CategoryData object by it's index.
		/// </summary>
		/// <value>
		/// A CategoryData instance.
		/// </value>
		public CategoryData this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if a non-category object was stored at this
				// index.
				return (CategoryData)BaseGet(index);
			}
		}

		/// <summary>
		/// Get a CategoryData object by it's name.
		/// </summary>
		/// <value>
		/// A CategoryData instance.
		/// </value>
		public CategoryData this[string name]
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

				// 'as' returns null both for an unknown name and for an entry of another type.
				return BaseGet(name) as CategoryData;
			}
		}

		#endregion
		
		#region Methods

		/// <summary>
		/// Add a categoryData instance to this CategoryCollection.
		/// </summary>
		/// <param name="categoryData">
		/// A categoryData instance.
		/// </param>
		public void Add(CategoryData categoryData)
		{
			// Validate the parameter.
			if (categoryData == null)
			{
				// categoryData.Name must be non-null, non-empty and not already present, or
				// BaseAdd throws.
				throw new ArgumentNullException("categoryData");
			}

			// Add it.
			BaseAdd(categoryData.Name, categoryData);
		}

		/// <summary>
		/// An object's public add method.
		/// </summary>
		/// <param name="parameter">
		/// An object that sotred the CategoryData instance.
		/// </param>
		public void Add(object parameter)
		{
			// An argument that is not a CategoryData makes this cast throw InvalidCastException
			// before anything is added.
			this.Add((CategoryData)parameter);
		}

		#endregion
	}
}

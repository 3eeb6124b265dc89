using System;
using System.Collections;

namespace ZallaRo.FlowER.Logging.Config
{
	/// <summary>
	/// Store and deal with data in DataCollection Object.
	/// </summary>
	[Serializable]
	public abstract class DataCollection : ICollection
	{
		#region Constructor

		/// <summary>
		/// The constructor of DataCollection class.
		/// </summary>
		public DataCollection()
		{
			// Initilize the fields.
			m_DataList = new ArrayList();
			// The list keeps insertion order for index access and enumeration, and the hashtable
			// gives lookup by name. Both always hold the same objects, because only BaseAdd adds
			// to them.
			m_DataHash = new Hashtable();
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Add a instance of DataCollentionBase into this collection.
		/// </summary>
		/// <param name="name">
		/// A string containing instance name.
		/// </param>
		/// <param name="value">
		/// An object of CategoryData class.
		/// </param>
		protected void BaseAdd(string name, object value)
		{
			// Validate the parameters.
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			if (name.Length == 0)
			{
				throw new ArgumentException("Argument can not be empty string.", "name");
			}

			// Duplicates are rejected before either store changes, so the list and the hashtable
			// never get out of step. Hashtable's default key comparison is case-sensitive, so
			// "Web" and "web" are different names.
			if (m_DataHash[name] != null)
			{
				string strMessage = "The collection already contains an entry for '{0}'.";

				strMessage = string.Format(strMessage, name);

				throw new InvalidOperationException(strMessage);
			}

			// Add the data to these conllections.
			m_DataList.Add(value);
			// This Add cannot fail on a duplicate key, because that case was checked above.
			m_DataHash.Add(name, value);
		}
		
		/// <summary>
		/// Look for an instance by index.
		/// </summary>
		/// <param name="index">
		/// An integer indicates the instance to find.
		/// </param>
		/// <returns>
		/// The this instance object of the collection.
		/// </returns>
		protected object BaseGet(int index)
		{
			// An index outside 0..Count-1 throws ArgumentOutOfRangeException from ArrayList.
			return m_DataList[index];
		}

		/// <summary>
		/// Look for an instance by name.
		/// </summary>
		/// <param name="name">
		/// A string containing the category name.
		/// </param>
		/// <returns>
		/// The this instance object of the collection.
		/// </returns>
		protected object BaseGet(string name)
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

			// An unknown name returns null rather than throwing, so every caller must expect null.
			return m_DataHash[name];
		}

		#endregion

		#region Interface ICollection members

		/// <summary>
		/// The implementation of ICollection.IsSynchronized property.
		/// </summary>
		/// <value>
		/// Always return false.
		/// </value>
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Indicates the amount of instances in this collection.
		/// </summary>
		/// <value>
		/// Integer of the amount of instances.
		/// </value>
		public int Count
		{
			get
			{
				return m_DataList.Count;
			}
		}

		/// <summary>
		/// Copy the instances to another collection.
		/// </summary>
		/// <param name="array">
		/// An array.
		/// </param>
		/// <param name="index">
		/// An integer indicates the beginning position.
		/// </param>
		public void CopyTo(Array array, int index)
		{
			m_DataList.CopyTo(array, index);
		}

		/// <summary>
		/// The implementation of ICollection.SyncRoot property.
		/// </summary>
		/// <value>
		/// Object that stored data.  
		/// </value>
		public object SyncRoot
		{
			get
			{
				// The collection itself is used as the lock object. No member here locks on it.
				return this;
			}
		}

		/// <summary>
		/// Get a enumerator of this instance.
		/// </summary>
		/// <returns>
		/// IEnumerator instance.
		/// </returns>
		public IEnumerator GetEnumerator()
		{
			return m_DataList.GetEnumerator();
		}

		#endregion

		#region Private fields
		ArrayList m_DataList;
		Hashtable m_DataHash;
		#endregion
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BrideRia
{
	/// <summary>
	/// T needs a parameterless constructor and must implement ICSVDataObject&lt;K&gt;.
	/// </summary>
	public class CSVDataManager<T, K> where T: ICSVDataObject<K>, new()
	{
		/// <summary>
		/// Every row, in table order.
		/// </summary>
		public List<T> items = new List<T>();

		private Dictionary<K, T> itemsByKey = new Dictionary<K, T>();

		/// <summary>
		/// Reads a CSV from Resources; a later row with the same key replaces the earlier in lookups.
		/// </summary>
		public void Load(string resourceName)
		{
			foreach (Hashtable row in CSVParser.parseResource(resourceName))
			{
				T item = new T();
				item.LoadFromRow(row);
				items.Add(item);
				itemsByKey[item.GetKey()] = item;
			}
		}

		public T Get(K key)
		{
			T item;
			itemsByKey.TryGetValue(key, out item);
			return item;
		}
	}
}

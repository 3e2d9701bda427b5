using UnityEngine;

namespace BrideRia
{
	/// <summary>
	/// T needs a parameterless constructor and must implement ICSVDataObject&lt;K&gt;.
	/// </summary>
	public class CSVDataManager<T, K> where T: ICSVDataObject<K>, new()
	{
	}
}

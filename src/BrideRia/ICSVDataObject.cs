using System.Collections;

namespace BrideRia
{
	/// <summary>
	/// One row of a CSV table: filled from the row (header name to text) and looked up by its key.
	/// </summary>
	public interface ICSVDataObject<K>
	{
		void LoadFromRow(Hashtable row);

		K GetKey();
	}
}

using System.Collections.Generic;

namespace BrideRia
{
	/// <summary>
	/// Inside namespace BrideRia this name hides UnityEngine.Random; write that one out in full.
	/// </summary>
	public static class Random
	{
		/// <summary>
		/// count distinct elements in random order, or all of them when the list is shorter.
		/// </summary>
		public static List<T> randomElementsFrom<T>(List<T> list, int count)
		{
			List<T> rest = new List<T>(list);
			List<T> picked = new List<T>();
			while (picked.Count < count && rest.Count > 0)
			{
				int index = UnityEngine.Random.Range(0, rest.Count);
				picked.Add(rest[index]);
				rest.RemoveAt(index);
			}
			return picked;
		}
	}
}

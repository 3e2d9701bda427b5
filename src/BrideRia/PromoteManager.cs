using UnityEngine;

namespace BrideRia
{
	/// <summary>
	/// Opens the promoted games' store pages one after another.
	/// </summary>
	public class PromoteManager : MonoBehaviour
	{
		public string[] gameURLs;

		private int next;

		public void PopoutNext()
		{
			if (gameURLs == null || gameURLs.Length == 0)
			{
				return;
			}
			next %= gameURLs.Length;
			Application.OpenURL(gameURLs[next]);
			next++;
		}
	}
}

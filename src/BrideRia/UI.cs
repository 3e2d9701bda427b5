using UnityEngine;
using UnityEngine.UI;

namespace BrideRia
{
	/// <summary>
	/// Dialogs, tips, alerts and the loading indicator, all shown under the scene's canvas.
	/// </summary>
	public static class UI
	{
		private const float TipsSeconds = 2f;

		public static Dialog ShowDialog(GameObject prefab, GameObject parent = null)
		{
			GameObject go = prefab.DuplicateOn(parent != null ? parent : DefaultCanvas().gameObject);
			return go.GetComponent<Dialog>();
		}

		public static Dialog ShowIndicator(string message = null)
		{
			GameObject go = TextObject("Indicator", string.IsNullOrEmpty(message) ? "Loading..." : message);
			return go.AddComponent<Dialog>();
		}

		/// <summary>
		/// The tips go away by themselves after two seconds.
		/// </summary>
		public static void ShowTips(string text)
		{
			GameObject go = TextObject("Tips", text);
			Object.Destroy(go, TipsSeconds);
		}

		/// <summary>
		/// The alert stays until its button closes it.
		/// </summary>
		public static void ShowAlert(string text)
		{
			GameObject go = TextObject("Alert", text);
			Dialog dialog = go.AddComponent<Dialog>();
			go.AddComponent<Button>().onClick.AddListener(dialog.Close);
		}

		public static Canvas DefaultCanvas()
		{
			Canvas canvas = Object.FindObjectOfType<Canvas>();
			if (canvas == null)
			{
				canvas = new GameObject("Canvas").AddComponent<Canvas>();
			}
			return canvas;
		}

		private static GameObject TextObject(string name, string text)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(DefaultCanvas().transform);
			go.AddComponent<Text>().text = text;
			return go;
		}
	}
}

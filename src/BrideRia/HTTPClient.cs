using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BrideRia
{
	/// <summary>
	/// Requests run as coroutines on the owner and give up after timeout seconds of game time.
	/// </summary>
	public class HTTPClient
	{
		private UnityEngine.MonoBehaviour owner;
		private string url;

		public HTTPClient(UnityEngine.MonoBehaviour owner, string url)
		{
			this.owner = owner;
			this.url = url;
		}

		/// <summary>
		/// done gets null on a network error, a timeout or a reply that is not JSON.
		/// </summary>
		public void GETJson(string path, Dictionary<string, string> args, System.Action<JSONObject> done, float timeout)
		{
			WWW www = new WWW(url + path + Query(args));
			owner.StartCoroutine(Wait(www, timeout, w =>
			{
				bool ok = w.isDone && string.IsNullOrEmpty(w.error);
				done(ok ? JSONObject.Create(w.text) : null);
			}));
		}

		/// <summary>
		/// done gets the WWW either way; after a timeout it is not done.
		/// </summary>
		public void POST(string path, Dictionary<string, string> args, System.Action<WWW> done, float timeout)
		{
			WWWForm form = new WWWForm();
			foreach (var arg in args)
			{
				form.AddField(arg.Key, arg.Value);
			}
			owner.StartCoroutine(Wait(new WWW(url + path, form), timeout, done));
		}

		private static IEnumerator Wait(WWW www, float timeout, System.Action<WWW> done)
		{
			float deadline = Time.time + timeout;
			while (!www.isDone && Time.time < deadline)
			{
				yield return null;
			}
			done(www);
		}

		private static string Query(Dictionary<string, string> args)
		{
			if (args == null || args.Count == 0)
			{
				return string.Empty;
			}
			List<string> pairs = new List<string>();
			foreach (var arg in args)
			{
				pairs.Add(WWW.EscapeURL(arg.Key) + "=" + WWW.EscapeURL(arg.Value));
			}
			return "?" + string.Join("&", pairs);
		}
	}
}

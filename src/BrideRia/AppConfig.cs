/*
 * Fetches this app's JSON config over HTTP, keyed by bundle ID and the given OS, and passes it to
 * done. When the request returns null, the last cached copy is used instead, or null if nothing
 * was ever cached.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BrideRia
{
	public class AppConfig
	{
		private const string Key_LocalConfig = "Key_LocalConfig";
		public static void LoadConfig(MonoBehaviour obj,string os, System.Action<JSONObject> done)
		{
			string url = "http://config.example/";
			var client = new HTTPClient (obj, url);
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic["app"] = Device.BundleID();
			dic["os"] = os;

			float timeout = 5.0f;


			client.GETJson(string.Empty,dic, json =>{

				if(null == json)
				{
					//Request Error, Use Local Data
					string local = ObscuredPrefs.GetString(Key_LocalConfig,null);
					Debug.LogFormat(">>>Load config from local:  {0}",local);
					if(string.IsNullOrEmpty(local))
					{
						done(null);
					}
					else
					{
						done(JSONObject.Create(local));
					}
				}
				else
				{
					// Caching every successful reply gives the null-reply branch something to fall
					// back on.
					ObscuredPrefs.SetString(Key_LocalConfig,json.ToString());
					Debug.LogFormat(">>>Load config from Net && save to local:  {0}",json.ToString());
					done(json);
				}

			},timeout);
		}

    }
}

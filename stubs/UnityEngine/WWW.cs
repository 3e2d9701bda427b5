// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP request (System.Net.Http) that runs in the background.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }
    }

    public class WWW : CustomYieldInstruction
    {
        static HttpClient client = new HttpClient();
        volatile bool done;

        public string url { get; private set; }
        public string error { get; private set; }
        public string text { get; private set; }
        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, (Uri)null);
            if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
            Engine.requests.Add(Send(request));
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                request.RequestUri = new Uri(url, UriKind.Absolute);
                using (var response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) error = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
            done = true;
        }

        /// <summary>
        /// Spaces become %20 here, while Unity's EscapeURL turns them into +.
        /// </summary>
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? string.Empty); }
    }
}

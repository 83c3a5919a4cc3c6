// Stand-in for the Unity engine: WWW requests through the framework's HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A GET, or a POST of a form as form-urlencoded; it starts at once.</summary>
    public class WWW
    {
        static readonly HttpClient __client = new HttpClient();
        readonly Task __task;
        string __text = "", __error;

        public WWW(string url) { __task = __Send(url, null); }
        public WWW(string url, WWWForm form) { __task = __Send(url, form); }

        async Task __Send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null
                    ? await __client.GetAsync(url).ConfigureAwait(false)
                    : await __client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                __text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) __error = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
            }
            catch (Exception e)
            {
                __error = e.Message;
            }
        }

        internal void Wait() { __task.Wait(); }

        public bool isDone { get { return __task.IsCompleted; } }
        /// <summary>
        /// Unity reports fractions while the transfer runs; this stub gives only 0 before the
        /// request ends and 1 after.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public string text { get { Wait(); return __text; } }
        /// <summary>Null on a 2xx reply, else its status line, such as "404 Not Found".</summary>
        public string error { get { Wait(); return __error; } }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }
}

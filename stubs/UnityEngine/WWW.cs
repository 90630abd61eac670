// Stand-in for Unity's WWW: a real HTTP GET in the background. The setting UNITY_WWW_HOST (e.g.
// http://127.0.0.1:8090) replaces the scheme, host and port of every request.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        static int pending;
        /// <summary>While a request is on its way, a frame takes its real time, as on a device.</summary>
        internal static bool Pending => pending > 0;
        readonly Task task;
        public string url { get; }
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone => task.IsCompleted;

        public WWW(string url)
        {
            this.url = Redirect(url);
            task = Fetch();
        }

        static string Redirect(string url)
        {
            string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
            if (string.IsNullOrEmpty(host)) return url;
            var u = new Uri(url);
            return host.TrimEnd('/') + u.PathAndQuery;
        }

        async Task Fetch()
        {
            System.Threading.Interlocked.Increment(ref pending);
            try
            {
                HttpResponseMessage r = await client.GetAsync(url).ConfigureAwait(false);
                text = await r.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
            finally { System.Threading.Interlocked.Decrement(ref pending); }
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public void Dispose() { }
    }
}

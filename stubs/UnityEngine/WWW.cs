// Stand-in for Unity's WWW (outside code): a real HTTP GET, through WWW.Proxy when set; yields until done.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        /// <summary>Host: proxy every request goes through (e.g. "http://127.0.0.1:5055"); null = direct.</summary>
        public static string Proxy;
        const float TimeoutSeconds = 10f;

        readonly Task task;
        public string error { get; private set; }

        public WWW(string url)
        {
            string proxy = Proxy;
            task = Task.Run(() => Get(url, proxy));
        }

        async Task Get(string url, string proxy)
        {
            try
            {
                var handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy != null ? new WebProxy(proxy) : null };
                using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(TimeoutSeconds) };
                using var resp = await client.GetAsync(url).ConfigureAwait(false);
                if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
        }

        // A coroutine yielding a WWW resumes at the next frame with the answer in (the frame waits for it, up to the timeout).
        internal bool WaitDone() { try { task.Wait(TimeSpan.FromSeconds(TimeoutSeconds + 1)); } catch { } return true; }
    }
}

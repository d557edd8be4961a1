// Stand-in for UnityEngine.WWW (Unity engine): real HTTP (GET, or POST of a WWWForm) through HttpClient; GAME_HOSTS ("name[:port]=addr:port;...") redirects hosts.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IEngineWait
    {
        static readonly HttpClient client = new HttpClient();
        // Requests go out one after another in the order made, so runs are repeatable.
        static Task last = Task.CompletedTask;
        readonly Task task;
        byte[] data;
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
        // The answer is awaited (10 s at most) when first looked at, so runs don't depend on the wall clock.
        public bool isDone => task.Wait(10000);
        bool IEngineWait.keepWaiting => !isDone;
        public byte[] bytes => isDone && data != null ? data : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        public WWW(string url, WWWForm form = null)
        {
            byte[] postData = form?.data;
            task = last = last.ContinueWith(_ => Send(url, postData)).Unwrap();
        }

        async Task Send(string url, byte[] postData)
        {
            try
            {
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, MapHost(url));
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                using (var resp = await client.SendAsync(req))
                {
                    data = await resp.Content.ReadAsByteArrayAsync();
                    var status = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    responseHeaders["STATUS"] = "HTTP/" + resp.Version + " " + status;
                    if (!resp.IsSuccessStatusCode) error = status;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        static Uri MapHost(string url)
        {
            var b = new UriBuilder(url);
            string host = b.Host, to = null;
            foreach (var entry in (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "").Split(';'))
            {
                var kv = entry.Split('=');
                if (kv.Length == 2 && (kv[0] == host + ":" + b.Port || kv[0] == host && to == null)) to = kv[1];
            }
            if (to == null) return b.Uri;
            var t = new Uri("http://" + to);
            b.Host = t.Host;
            b.Port = t.Port;
            return b.Uri;
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
        public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
    }
}

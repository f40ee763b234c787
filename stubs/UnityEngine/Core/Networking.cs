// Stand-in for UnityEngine.WWW: real HTTP through System.Net.Http.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Old-style request: starts on construction; yield it in a coroutine to wait.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Http.Exchange m_Exchange;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var h = headers ?? new Dictionary<string, string>();
            if (postData != null && !h.Keys.Any(k => string.Equals(k, "Content-Type", StringComparison.OrdinalIgnoreCase)))
                h["Content-Type"] = "application/x-www-form-urlencoded";
            m_Exchange = Http.Start(postData == null ? "GET" : "POST", url, h, postData);
        }

        public bool isDone { get { return m_Exchange.done; } }
        public override bool keepWaiting { get { return !m_Exchange.done; } }
        public string text { get { return m_Exchange.done ? Http.Decode(m_Exchange.body) : ""; } }

        public string error
        {
            get
            {
                if (!m_Exchange.done) return null;
                if (m_Exchange.networkError != null) return m_Exchange.networkError;
                if (m_Exchange.status >= 400) return m_Exchange.status + " " + m_Exchange.reason;
                return null;
            }
        }

        // Header names in upper case, with the status line under "STATUS", as Unity gives them.
        public Dictionary<string, string> responseHeaders
        {
            get
            {
                var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                if (!m_Exchange.done) return d;
                if (m_Exchange.status > 0) d["STATUS"] = "HTTP/1.1 " + m_Exchange.status + " " + m_Exchange.reason;
                foreach (var kv in m_Exchange.headers) d[kv.Key.ToUpperInvariant()] = kv.Value;
                return d;
            }
        }

        public void Dispose() { }
    }

    // The shared HTTP client.
    internal static class Http
    {
        internal sealed class Exchange
        {
            public volatile bool done;
            public long status;
            public string reason = "";
            public byte[] body;
            public string networkError;
            public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = true })
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan
        };

        internal static string Decode(byte[] body)
        {
            if (body == null || body.Length == 0) return "";
            if (body.Length >= 3 && body[0] == 0xEF && body[1] == 0xBB && body[2] == 0xBF) return Encoding.UTF8.GetString(body, 3, body.Length - 3);
            return Encoding.UTF8.GetString(body);
        }

        internal static Exchange Start(string method, string url, Dictionary<string, string> headers, byte[] payload)
        {
            // Each entry of the map whose key starts the URL has that prefix replaced by its
            // value, and the entries are tried in order on the already rewritten URL; Unity sends
            // the URL exactly as given.
            foreach (var kv in Internal.Host.UrlMap)
                if (url.StartsWith(kv.Key, StringComparison.Ordinal)) url = kv.Value + url.Substring(kv.Key.Length);
            var ex = new Exchange();
            Interlocked.Increment(ref s_Pending);
            Task.Run(() => Run(ex, method, url, headers, payload));
            return ex;
        }

        static async Task Run(Exchange ex, string method, string url, Dictionary<string, string> headers, byte[] payload)
        {
            try
            {
                using (var req = new HttpRequestMessage(new HttpMethod(method), url))
                {
                    if (payload != null) req.Content = new ByteArrayContent(payload);
                    foreach (var kv in headers)
                    {
                        if (string.Equals(kv.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                        {
                            if (req.Content == null) req.Content = new ByteArrayContent(new byte[0]);
                            req.Content.Headers.Remove("Content-Type");
                            req.Content.Headers.TryAddWithoutValidation("Content-Type", kv.Value);
                        }
                        else if (!req.Headers.TryAddWithoutValidation(kv.Key, kv.Value) && req.Content != null)
                            req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                    }
                    using (var resp = await s_Client.SendAsync(req).ConfigureAwait(false))
                    {
                        ex.body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        ex.status = (long)resp.StatusCode;
                        ex.reason = resp.ReasonPhrase ?? "";
                        foreach (var h in resp.Headers.Concat(resp.Content.Headers))
                            ex.headers[h.Key] = string.Join(", ", h.Value);
                    }
                }
            }
            catch (Exception e)
            {
                var inner = e;
                while (inner.InnerException != null) inner = inner.InnerException;
                ex.networkError = "Cannot connect to destination host (" + inner.Message + ")";
            }
            ex.done = true;
            Interlocked.Decrement(ref s_Pending);
        }

        static int s_Pending;

        /// <summary>Requests sent and not answered yet (the Player waits for them).</summary>
        internal static int Pending { get { return Volatile.Read(ref s_Pending); } }
    }
}

// Connector.cs names this namespace (using UnityEngine.Networking) and none of its types; one type makes it exist.
namespace UnityEngine.Networking
{
    /// <summary>
    /// The class has no members, so no request can be built or sent through it, unlike Unity's
    /// UnityWebRequest with its Get, Post and SendWebRequest.
    /// </summary>
    public class UnityWebRequest
    {
    }
}

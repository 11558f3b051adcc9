// Stand-in for the game engine (UnityEngine): WWW, a download sent with HttpClient when constructed
// (a file:// URL reads the file). The player loop waits for it (Player.Track) before the next frame,
// and it becomes done on the loop. error is null on success, "404 Not Found" style on an HTTP error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        class Response
        {
            public byte[] bytes = new byte[0];
            public string error;
            public Dictionary<string, string> headers = new Dictionary<string, string>();
        }

        readonly string requestUrl;
        Response response = new Response();
        bool done;
        AssetBundle bundle;
        Texture2D image;

        public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            requestUrl = url;
            Task<Response> task = Send(url, postData, headers);
            Player.Track(task, () => { response = task.Result; done = true; });
        }

        /// <summary>
        /// Only 0 or 1 in this stub; the engine reports fractional progress while the download
        /// runs.
        /// </summary>
        public override bool keepWaiting { get { return !done; } }
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : 0f; } }
        public string url { get { return requestUrl; } }
        public string error { get { return response.error; } }
        public byte[] bytes { get { return response.bytes; } }
        public string text { get { return TextAsset.Decode(response.bytes); } }
        public Dictionary<string, string> responseHeaders { get { return response.headers; } }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && done && response.error == null) bundle = AssetBundle.Open(response.bytes, requestUrl);
                return bundle;
            }
        }

        // The downloaded image (Texture2D.LoadImage: its size; 8x8 when the bytes are no image).
        public Texture2D texture
        {
            get
            {
                if (image != null || !done) return image;
                image = new Texture2D(2, 2);
                image.LoadImage(response.bytes);
                return image;
            }
        }

        /// <summary>
        /// Empty in this stub: the engine's Dispose aborts the download and frees it, while here
        /// the task runs on and still completes through the player loop.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

        static async Task<Response> Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var r = new Response();
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = new Uri(url).LocalPath;
                    if (File.Exists(path)) r.bytes = await File.ReadAllBytesAsync(path);
                    else r.error = "Couldn't open file " + path;
                    return r;
                }
                var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (var h in headers)
                    {
                        if (request.Content != null && string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                            request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
                        else if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using (HttpResponseMessage reply = await client.SendAsync(request))
                {
                    r.bytes = await reply.Content.ReadAsByteArrayAsync();
                    int code = (int)reply.StatusCode;
                    r.headers["STATUS"] = "HTTP/" + reply.Version + " " + code + " " + reply.ReasonPhrase;
                    foreach (var h in reply.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    foreach (var h in reply.Content.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    if (code >= 400) r.error = code + " " + reply.ReasonPhrase;
                }
            }
            catch (TaskCanceledException) { r.error = "Request timeout"; }
            catch (Exception e) when (e is HttpRequestException || e is IOException || e is UriFormatException || e is InvalidOperationException)
            {
                r.error = "Cannot connect to destination host: " + e.Message;
            }
            return r;
        }
    }
}

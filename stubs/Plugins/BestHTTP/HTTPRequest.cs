// Stand-in for BestHTTP: an HTTP request sent with HttpClient whose callback runs on the player loop.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Post }

    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public static class HTTPManager
    {
        // Chooses the TLS implementation on devices; HttpClient has one, so it changes nothing here.
        public static bool UseAlternateSSLDefaultValue;

        // The stand-in talks to the local server stand-in, so no proxy is used.
        internal static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler
        {
            UseProxy = false,
            ConnectTimeout = TimeSpan.FromSeconds(20)
        }) { Timeout = TimeSpan.FromSeconds(60) };
    }

    public class HTTPRequest
    {
        readonly Uri uri;
        readonly HTTPMethods method;
        readonly OnRequestFinishedDelegate callback;
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

        public byte[] RawData { get; set; }
        public HTTPRequestStates State { get; private set; }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            method = methodType;
            this.callback = callback;
        }

        public void AddHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        // A 4xx or 5xx status still finishes with a response; a failed connection gives Error
        // (TimedOut past the timeout) and a null response.
        public HTTPRequest Send()
        {
            // The state goes straight to Processing; BestHTTP first marks a sent request Queued
            // and moves it to Processing when a connection takes it.
            State = HTTPRequestStates.Processing;
            Task<HTTPResponse> task = Fetch();
            Player.Track(task, () =>
            {
                HTTPResponse response = null;
                // This stub never sets ConnectionTimedOut, which BestHTTP uses when a connect
                // attempt times out; every failure here is either TimedOut or Error.
                if (task.IsCompletedSuccessfully)
                {
                    response = task.Result;
                    State = HTTPRequestStates.Finished;
                }
                else State = task.Exception?.InnerException is TaskCanceledException ? HTTPRequestStates.TimedOut : HTTPRequestStates.Error;
                callback?.Invoke(this, response);
            });
            return this;
        }

        async Task<HTTPResponse> Fetch()
        {
            var message = new HttpRequestMessage(method == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, uri);
            if (RawData != null) message.Content = new ByteArrayContent(RawData);
            foreach (var h in headers)
            {
                if (!h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) message.Headers.TryAddWithoutValidation(h.Key, h.Value);
                else if (message.Content != null)
                {
                    message.Content.Headers.Remove(h.Key);
                    message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            using (var reply = await HTTPManager.Client.SendAsync(message).ConfigureAwait(false))
                return new HTTPResponse((int)reply.StatusCode, await reply.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
        }
    }

    public class HTTPResponse
    {
        readonly byte[] data;
        public int StatusCode { get; private set; }
        public string DataAsText { get { return System.Text.Encoding.UTF8.GetString(data); } }

        internal HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            this.data = data;
        }
    }
}

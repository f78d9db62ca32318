// Stand-in for the BestHTTP client: requests go out through System.Net.Http, and their callbacks come back on the Player's frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }
    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }
    public delegate void OnRequestFinishedDelegate(HTTPRequest req, HTTPResponse resp);
    public delegate void OnDownloadProgressDelegate(HTTPRequest req, int downloaded, int length);

    public class HTTPRequest
    {
        public Uri Uri;
        public HTTPMethods MethodType;
        public bool IsKeepAlive, DisableCache, UseStreaming;
        public int StreamFragmentSize;
        public TimeSpan Timeout = TimeSpan.FromSeconds(60);
        public object Tag;
        public byte[] RawData;
        public HTTPRequestStates State;
        public Exception Exception;
        public OnRequestFinishedDelegate Callback;
        public OnDownloadProgressDelegate OnProgress;
        internal Forms.HTTPUrlEncodedForm Form;

        public HTTPRequest(Uri uri, bool isKeepAlive, bool disableCache, OnRequestFinishedDelegate callback)
            : this(uri, HTTPMethods.Get, isKeepAlive, disableCache, callback) { }
        public HTTPRequest(Uri uri, HTTPMethods method, bool isKeepAlive, bool disableCache, OnRequestFinishedDelegate callback)
        {
            Uri = uri; MethodType = method; IsKeepAlive = isKeepAlive; DisableCache = disableCache; Callback = callback;
        }
        public void SetForm(Forms.HTTPUrlEncodedForm form) => Form = form;
    }

    public class HTTPResponse
    {
        public int StatusCode { get; internal set; }
        public byte[] Data { get; internal set; }
        /// <summary>
        /// UseStreaming and StreamFragmentSize are ignored in this stub: the whole body is read
        /// into Data at once and IsStreamed is always false. BestHTTP, when streaming is asked for,
        /// hands the body out in fragments as it arrives.
        /// </summary>
        public bool IsStreamed => false;
        public bool IsSuccess => StatusCode >= 200 && StatusCode < 300;
    }

    public static class HTTPManager
    {
        static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        public static HTTPRequest SendRequest(HTTPRequest req)
        {
            req.State = HTTPRequestStates.Processing;
            _ = Run(req);
            return req;
        }

        static async Task Run(HTTPRequest req)
        {
            HTTPResponse resp = null;
            try
            {
                using var msg = new HttpRequestMessage(new HttpMethod(req.MethodType.ToString().ToUpperInvariant()), req.Uri);
                if (req.Form != null) msg.Content = new FormUrlEncodedContent(req.Form.Fields);
                else if (req.RawData != null) msg.Content = new ByteArrayContent(req.RawData);
                msg.Headers.ConnectionClose = !req.IsKeepAlive;
                if (req.DisableCache) msg.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue { NoCache = true };
                using var cts = new CancellationTokenSource(req.Timeout);
                using var r = await client.SendAsync(msg, cts.Token);
                resp = new HTTPResponse { StatusCode = (int)r.StatusCode, Data = await r.Content.ReadAsByteArrayAsync(cts.Token) };
                req.State = HTTPRequestStates.Finished;
            }
            catch (OperationCanceledException e) { req.State = HTTPRequestStates.TimedOut; req.Exception = e; }
            catch (Exception e) { req.State = HTTPRequestStates.Error; req.Exception = e; }
            UnityEngine.Host.Post(() =>
            {
                // Progress is reported just once here, after the whole body has arrived, and only
                // when a response came back. BestHTTP calls OnProgress repeatedly while the
                // download runs.
                if (resp != null) req.OnProgress?.Invoke(req, resp.Data.Length, resp.Data.Length);
                req.Callback?.Invoke(req, resp);
            });
        }
    }
}

namespace BestHTTP.Forms
{
    public class HTTPUrlEncodedForm
    {
        internal readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => Fields.Add(new KeyValuePair<string, string>(name, value));
    }
}

namespace BestHTTP.Decompression.Zlib
{
    public static class ZlibStream
    {
        public static byte[] CompressBuffer(byte[] b)
        {
            var ms = new MemoryStream();
            using (var z = new ZLibStream(ms, CompressionLevel.Optimal)) z.Write(b, 0, b.Length);
            return ms.ToArray();
        }

        public static byte[] UncompressBuffer(byte[] compressed)
        {
            var ms = new MemoryStream();
            using (var z = new ZLibStream(new MemoryStream(compressed), CompressionMode.Decompress)) z.CopyTo(ms);
            return ms.ToArray();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using GameFramework.Base;

namespace GameFramework.Base
{
    public enum WebRequestType { Get, Post }
}

namespace GameFramework.WebRequest
{
    /// <summary>
    /// Web request module: requests wait, highest priority first, for a free agent (one
    /// ResReqHelper each, at most MaxAgentCount); Update, called each frame, starts them and
    /// raises WebRequestSuccess or WebRequestFailure on the main thread with the request's serial id.
    /// </summary>
    public class WebRequestManager : Singleton<WebRequestManager>
    {
        /// <summary>
        /// AddWebRequestAgentHelper drops helpers past this count without notice.
        /// </summary>
        const int MaxAgentCount = 4;
        readonly List<ResReqHelper> agents = new List<ResReqHelper>();
        readonly List<ResReqHelper.Request> waiting = new List<ResReqHelper.Request>();
        int serialId;

        public event EventHandler<WebRequestSuccessEventArgs> WebRequestSuccess;
        public event EventHandler<WebRequestFailureEventArgs> WebRequestFailure;

        public bool CanAddAgent => agents.Count < MaxAgentCount;

        public void AddWebRequestAgentHelper(ResReqHelper helper)
        {
            if (CanAddAgent) agents.Add(helper);
        }

        /// <summary>Queues a POST of postData; timeout is in seconds (0 for none). Returns the serial id.</summary>
        public int AddWebRequest(string uri, byte[] postData, int priority, float timeout)
        {
            // A null body becomes an empty array so the request still goes out as a POST; Send
            // uses GET only for a null PostData.
            return Enqueue(uri, postData ?? new byte[0], priority, timeout);
        }

        public int AddWebRequest(string uri, WebRequestType type, float timeout)
        {
            return Enqueue(uri, type == WebRequestType.Post ? new byte[0] : null, 0, timeout);
        }

        int Enqueue(string uri, byte[] postData, int priority, float timeout)
        {
            var request = new ResReqHelper.Request { SerialId = ++serialId, Uri = uri, PostData = postData, Priority = priority, Timeout = timeout };
            // Inserting before the first lower priority keeps equal priorities first-in first-out.
            // Waiting [5, 3, 1] plus a new 3 gives [5, 3, new 3, 1].
            int i = waiting.FindIndex(r => r.Priority < priority);
            waiting.Insert(i < 0 ? waiting.Count : i, request);
            return request.SerialId;
        }

        public void Update(float elapseSeconds, float realElapseSeconds)
        {
            // A copy is iterated because an event handler may call Shutdown, which clears agents.
            // The Contains check below then keeps such an agent from starting a new request.
            foreach (var agent in agents.ToArray())
            {
                if (agent.Current != null && agent.Pending.IsCompleted)
                {
                    var request = agent.Current;
                    var result = agent.Pending;
                    // Current is cleared before the events are raised, so a finished request is
                    // reported once even if a handler throws.
                    agent.Current = null;
                    if (result.IsCompletedSuccessfully)
                        WebRequestSuccess?.Invoke(this, new WebRequestSuccessEventArgs(request.SerialId, request.Uri, result.Result));
                    else
                        WebRequestFailure?.Invoke(this, new WebRequestFailureEventArgs(request.SerialId, result.Exception?.GetBaseException().Message ?? "timeout"));
                }
                if (agent.Current == null && waiting.Count > 0 && agents.Contains(agent))
                {
                    agent.Start(waiting[0]);
                    waiting.RemoveAt(0);
                }
            }
        }

        /// <summary>Drops the waiting requests, aborts the running ones and removes the agents.</summary>
        public void Shutdown()
        {
            foreach (var agent in agents) agent.Abort();
            agents.Clear();
            waiting.Clear();
        }

        public override void Dispose()
        {
            Shutdown();
        }
    }

    /// <summary>
    /// A web request agent: runs one request at a time over HTTP.
    /// </summary>
    public class ResReqHelper
    {
        internal class Request
        {
            public int SerialId, Priority;
            public string Uri;
            public byte[] PostData;
            public float Timeout;
        }

        static readonly HttpClient client = new HttpClient();
        internal Request Current;
        internal Task<byte[]> Pending;
        CancellationTokenSource cancel;

        internal void Start(Request request)
        {
            Current = request;
            // A timeout of 0 or less sets no deadline here, but the shared HttpClient's own
            // Timeout still applies.
            cancel = request.Timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(request.Timeout)) : new CancellationTokenSource();
            Pending = Send(request, cancel.Token);
        }

        internal void Abort()
        {
            cancel?.Cancel();
            Current = null;
        }

        static async Task<byte[]> Send(Request request, CancellationToken token)
        {
            using var message = new HttpRequestMessage(request.PostData == null ? HttpMethod.Get : HttpMethod.Post, request.Uri);
            if (request.PostData != null) message.Content = new ByteArrayContent(request.PostData);
            using var response = await client.SendAsync(message, token);
            // A non-success status throws, so the request ends in WebRequestFailure with that
            // message.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync(token);
        }
    }

    public class WebRequestSuccessEventArgs : EventArgs
    {
        readonly byte[] bytes;
        public int SerialId { get; }
        public string WebRequestUri { get; }

        public WebRequestSuccessEventArgs(int serialId, string uri, byte[] bytes)
        {
            SerialId = serialId;
            WebRequestUri = uri;
            this.bytes = bytes;
        }

        public byte[] GetWebResponseBytes() => bytes;
    }

    public class WebRequestFailureEventArgs : EventArgs
    {
        public int SerialId { get; }
        public string ErrorMessage { get; }

        public WebRequestFailureEventArgs(int serialId, string errorMessage)
        {
            SerialId = serialId;
            ErrorMessage = errorMessage;
        }
    }
}

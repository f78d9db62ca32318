/*
 * Sends HTTP GET and POST requests through BestHTTP and feeds each outcome into the shared
 * LNet.MsgQueue, either as received data or as an exception message. Each send takes a new index
 * from a static counter and returns it at once. The caller's handler and that index travel in an
 * LNet.HttpSession stored in request.Tag, and OnCallBack reads the session back from there.
 * Creating the singleton registers it with the MsgQueue, which later calls OnDispatcher, where the
 * handler held on msgData.OnHttpMsgDeal runs. Every request turns streaming off, and a streamed
 * response is reported as an error.
 */
using UnityEngine;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.Forms;

public class HttpGate : LNet.Gate
{
    private LNet.MsgQueue m_msgQueue;
    /// <summary>
    /// Shared by all requests: each send takes the current value and then increments it, so indices
    /// run 0, 1, 2 in send order.
    /// </summary>
    static int m_reqIndex;

    private static HttpGate m_HttpGate;
    /// <summary>
    /// Built on first access, and the constructor registers it with the queue, so touching Instance
    /// is enough to wire the gate in.
    /// </summary>
    public static HttpGate Instance
    {
        get
        {
            if (m_HttpGate == null)
            {
                m_HttpGate = new HttpGate();
            }
            return m_HttpGate;
        }
    }

    private HttpGate()
    {
        m_msgQueue = LNet.MsgQueue.Instance;
        m_msgQueue.RegisterGate(this);
    }

    /// <summary>
    /// Left empty because results arrive through OnCallBack rather than through per-frame polling.
    /// </summary>
    public override void Update()
    {

    }

    public override void OnDispatcher(LNet.MsgData msgData)
    {
        LNet.MsgHandle msgHandle = msgData.OnHttpMsgDeal;
        // Clearing the handler before calling it means it runs at most once; dispatching the same
        // msgData again reaches the error log instead.
        msgData.OnHttpMsgDeal = null;
        if (msgHandle != null)
        {
            msgHandle(msgData);
        }
        else
        {
            Debug.LogError(string.Format("http Message is not processed!! index = {0}", msgData.Id));
        }
    }

    public int Get(string url, Dictionary<string, string> k2v, bool isKeepAlive, double timeOutSec, LNet.MsgHandle onMsgDeal = null)
    {
        return Request(url, HTTPMethods.Get, k2v, isKeepAlive, timeOutSec, onMsgDeal);
    }

    public int Post(string url, Dictionary<string, string> k2v, bool isKeepAlive, double timeOutSec, LNet.MsgHandle onMsgDeal = null)
    {
        return Request(url, HTTPMethods.Post, k2v, isKeepAlive, timeOutSec, onMsgDeal);
    }

    /// <summary>
    /// 发送post，这种情况经常发送二进制数据
    /// </summary>
    public int Post(string url, byte[] content, bool isKeepAlive, double timeOutSec, LNet.MsgHandle onMsgDeal = null)
    {
        // Uses the same index and session setup as Request, but sends raw bytes as the body. The
        // Uri constructor is not wrapped in a try here, so a malformed url throws to the caller.
        int index = m_reqIndex++;
        var session = new LNet.HttpSession();
        session.OnMsgDeal = onMsgDeal;
        session.Index = index;
        HTTPRequest request = new HTTPRequest(new System.Uri(url), HTTPMethods.Post, isKeepAlive, true, OnCallBack);
        request.Tag = session;

        request.RawData = content;
        // A value of zero or less leaves BestHTTP's default timeout in place.
        if (timeOutSec > 0)
        {
            request.Timeout = System.TimeSpan.FromSeconds(timeOutSec);
        }
        // With streaming off, OnCallBack gets the whole body in resp.Data; a streamed response is
        // turned into an error there.
        request.UseStreaming = false;
        request.StreamFragmentSize = 1024;
        HTTPManager.SendRequest(request);

        // Returned before any response arrives; the same index goes back to the caller through the
        // session.
        return index;
    }

    public int Request(string url, HTTPMethods methodType, Dictionary<string, string> k2v, bool isKeepAlive, double timeOutSec, LNet.MsgHandle onMsgDeal = null)
    {
        int index = m_reqIndex++;
        var session = new LNet.HttpSession();
        session.OnMsgDeal = onMsgDeal;
        session.Index = index;

        // If k2v is null, the url goes through unchanged with no form, whatever the method.
        string tmpUrl = url;
        HTTPUrlEncodedForm form = null;;
        if (k2v != null)
        {
            switch (methodType)
            {
                case HTTPMethods.Get:
                    {
                        if (k2v != null)
                        {
                            System.Text.StringBuilder builder = new System.Text.StringBuilder();
                            builder.Append(url);
                            builder.Append("?");
                            foreach (KeyValuePair<string, string> pair in k2v)
                            {
                                builder.Append(System.Uri.EscapeDataString(pair.Key));
                                builder.Append("=");
                                builder.Append(System.Uri.EscapeDataString(pair.Value));
                                builder.Append("&");
                            }
                            tmpUrl = builder.ToString();
                        }
                        break;
                    }
                case HTTPMethods.Post:
                    {
                        if (k2v != null)
                        {
                            form = new HTTPUrlEncodedForm();
                            foreach (KeyValuePair<string, string> pair in k2v)
                            {
                                form.AddField(pair.Key, pair.Value);
                            }
                        }
                        else
                        {
                            m_msgQueue.OnExceptionMsg(this, session, LNet.ENetError.Abort, "Post form can not null!!!");
                            return index;
                        }
                        break;
                    }
                default:
                    {
                        // With a non-null k2v, any method other than GET or POST is reported
                        // through the queue and no request is sent, but the index is still
                        // returned.
                        m_msgQueue.OnExceptionMsg(this, session, LNet.ENetError.Abort, "HTTPMethods error!!!! currentType=" + methodType);
                        return index;
                    }
            }
        }

        HTTPRequest request = null;
        try
        {
            // A bad url or query string makes the Uri constructor throw; the catch reports Abort
            // through the queue, so the caller hears about it through the normal error path.
            request = new HTTPRequest(new System.Uri(tmpUrl), methodType, isKeepAlive, true, OnCallBack);
        }
        catch (System.UriFormatException e)
        {
            Debug.LogError(e);
            Debug.LogErrorFormat("tmpUrl:{0}", tmpUrl);
            m_msgQueue.OnExceptionMsg(this, session, LNet.ENetError.Abort, "UriFormatException" + methodType);
            return index;
        }
        request.Tag = session;
        // form is null for GET, so no body is attached.
        request.SetForm(form);
        if (timeOutSec > 0)
        {
            request.Timeout = System.TimeSpan.FromSeconds(timeOutSec);
        }
        request.UseStreaming = false;
        request.StreamFragmentSize = 1024;
        HTTPManager.SendRequest(request);

        return index;
    }

    private void OnCallBack(HTTPRequest req, HTTPResponse resp)
    {
        var session = req.Tag as LNet.HttpSession;
        // BestHTTP gives a null response when the request ended without one. The message then
        // carries the request state and, if there is one, the exception's stack trace.
        if (resp == null)
        {
            string errMsg = "HTTPResponse is null, HTTPRequestState:" + req.State + ", StackTrace:";
            if (req.Exception != null)
            {
                errMsg += req.Exception.StackTrace;
            }
            m_msgQueue.OnExceptionMsg(this, session, LNet.ENetError.Abort, errMsg);
            return;
        }

        if (!resp.IsStreamed)
        {
            if (resp.IsSuccess)
            {
                m_msgQueue.OnRecvData(this, session, resp.Data);
            }
            else
            {
                // A non-success status such as 404 is reported as "StatusCode:404".
                string msg = "StatusCode:" + resp.StatusCode;
                m_msgQueue.OnExceptionMsg(this, session, LNet.ENetError.Abort, msg);
            }
        }
        else//错误
        {
            string msg = "error  please use request.UseStreaming = false!!!";
            m_msgQueue.OnExceptionMsg(this, session, LNet.ENetError.Abort, msg);
        }
    }
}

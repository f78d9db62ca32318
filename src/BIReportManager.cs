/*
 * Sends report text to a URL through the shared web request manager as a UTF-8 body, and follows
 * only that request's outcome. For each call, a pair of success and failure handlers filters
 * events by the request's serial id, and a failure logs the error message. Dispose shuts down the
 * whole web request manager, not just the requests sent from here.
 */
using System;
using GameFramework.WebRequest;
using System.Text;
using UnityEngine;

public class BIReportManager : Singleton<BIReportManager>
{
    public void BIPost(string url, string content)
    {
        // A new helper agent is added only while the manager says it can take more, so repeated
        // posts grow the agent pool up to that limit.
        if (WebRequestManager.instance.CanAddAgent) {
            ResReqHelper resReqHelper = new ResReqHelper ();
            Singleton<WebRequestManager>.instance.AddWebRequestAgentHelper (new ResReqHelper ());
        }
        // The result is matched to this request by SerialId. Whichever handler fires for it
        // unsubscribes both handlers.
        int mId = WebRequestManager.instance.AddWebRequest(url, Encoding.UTF8.GetBytes(content), 5, 3);
        EventHandler<WebRequestSuccessEventArgs> success = null;
        EventHandler<WebRequestFailureEventArgs> failure = null;
        success = delegate (object sender, WebRequestSuccessEventArgs args)
        {
            if (args.SerialId == mId)
            {
                WebRequestManager.instance.WebRequestSuccess -= success;
                WebRequestManager.instance.WebRequestFailure -= failure;
                byte[] bytes = args.GetWebResponseBytes();
            }
        };
        WebRequestManager.instance.WebRequestSuccess += success;
        failure = delegate (object sender, WebRequestFailureEventArgs args) {
            if (args.SerialId == mId)
            {
                WebRequestManager.instance.WebRequestSuccess -= success;
                WebRequestManager.instance.WebRequestFailure -= failure;
                UnityEngine.Debug.LogError(args.ErrorMessage);
            }
        };
        WebRequestManager.instance.WebRequestFailure += failure;
    }


    public void OnGameReset()
    {

    }

    public override void Dispose()
    {
        WebRequestManager.instance.Shutdown();
    }
}

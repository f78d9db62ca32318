/*
 * SDK command that asks native code for the deep link, without waiting.
 */
using UnityEngine;
using LitJson;

public class GetDeepLinkurlCmd:SDKCallBase
{
    public GetDeepLinkurlCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return false; } }
}

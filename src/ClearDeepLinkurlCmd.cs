/*
 * SDK command that clears the stored iOS deep link; it is sent without waiting for a reply.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 清除ios  weixindeeplink
/// </summary>
public class ClearDeepLinkurlCmd:SDKCallBase
{
    public ClearDeepLinkurlCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return false; } }
}

/*
 * SDK command that refreshes the survey or login state, without waiting for a reply.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 刷新登录状态
/// </summary>
public class RefreshSurveyInfoCmd : SDKCallBase
{
    public RefreshSurveyInfoCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return false; } }
}

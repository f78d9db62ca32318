/*
 * SDK command that asks native code for the OS version string, without waiting.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 获取系统版本号
/// </summary>
public class GetSystemVersionCmd:SDKCallBase
{
    public GetSystemVersionCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return false; } }
}

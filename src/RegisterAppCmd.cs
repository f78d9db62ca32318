/*
 * SDK command that registers the app with the native SDK on iOS, without waiting for a reply.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// ios代注册征途sdk所需 ‘bundleId’
/// </summary>
public class RegisterAppCmd:SDKCallBase
{
    public RegisterAppCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base(data,sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return false; } }
}

/*
 * SDK command that asks native code for the device UUID, without waiting for a reply.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 获取 uuid
/// </summary>
public class GetDeviceUUIDCmd:SDKCallBase
{
    public GetDeviceUUIDCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return false; } }
}

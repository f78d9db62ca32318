/*
 * SDK command for native SDK initialization, sent without waiting for a reply.
 */
using UnityEngine;
using LitJson;

public class InitSdkCmd:SDKCallBase
{
    public InitSdkCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }      

    public override bool IsNeedWaitReturn { get { return false; } }
}

/*
 * SDK command for the web-redirect consume step of payment, marked as waiting for a native reply.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 支付消耗跳转web类型
/// </summary>
public class ConsumeCmd:SDKCallBase
{
    public ConsumeCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return true; } }
}

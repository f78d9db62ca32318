/*
 * SDK command for placing a payment order; it waits for a native reply and names
 * native_pay_success and native_pay_failed as its outcome commands.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 拍单cmd
/// </summary>
public class PayCmd:SDKCallBase
{
    public PayCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return true; } }

    public override string failCmd
    {
        get
        {
           return "native_pay_failed";
        }
    }

    public override string successCmd
    {
        get
        {
            return "native_pay_success";
        }
    }
}

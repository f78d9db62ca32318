/*
 * SDK command requesting an SMS verification code without waiting for a reply; its failure command
 * is native_smscode_failed, shared with MobileLoginCmd.
 */
using UnityEngine;
using LitJson;


/// <summary>
/// 获取短信验证码
/// </summary>
public class GetSmsCmd : SDKCallBase
{
    public GetSmsCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base(data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return false; } }

    public override string failCmd
    {
        get
        {
            return "native_smscode_failed";
        }
    }
}

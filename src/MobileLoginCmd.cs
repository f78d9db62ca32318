/*
 * SDK command for phone verification-code login; it does not wait for a reply and shares its
 * failCmd name with GetSmsCmd.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 手机验证码登录
/// </summary>
public class MobileLoginCmd:SDKCallBase
{ 
    public MobileLoginCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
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

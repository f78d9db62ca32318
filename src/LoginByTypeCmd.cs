/*
 * SDK command for native login authorization by type; it waits for a reply and gives
 * native_login_success and native_login_failed as its success and failure command names.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 本地登录授权cmd命令
/// </summary>
public class LoginByTypeCmd :SDKCallBase
{
    public LoginByTypeCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return true; } }

    public override string failCmd
    {
        get
        {
            return "native_login_failed";
        }
    }

    public override string successCmd
    {
        get
        {
            return "native_login_success";
        }
    }
}

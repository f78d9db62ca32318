/*
 * SDK command for binding an account; it waits for a native reply and names
 * native_bind_account_failed as its failure command.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 绑定账号cmd
/// </summary>
public class BindAccountCmd:SDKCallBase
{
    public BindAccountCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return true; } }

    public override string failCmd
    {
        get
        {
            return "native_bind_account_failed";
        }
    }
}

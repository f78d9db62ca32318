/*
 * SDK command for logout that waits for a native reply; its failCmd override returns
 * native_logout_success.
 */
using UnityEngine;
using LitJson;

public class LogoutCmd:SDKCallBase
{
    public LogoutCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return true; } }
    
    public override string failCmd
    {
        get
        {
            return "native_logout_success";
        }
    }
}

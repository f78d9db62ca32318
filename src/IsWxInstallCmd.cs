/*
 * SDK command that asks native code whether WeChat is installed, without waiting.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 检测是否安装微信
/// </summary>
public class IsWxInstallCmd:SDKCallBase
{
    public IsWxInstallCmd(JsonData data,ISDKMsgDispatcher sDKMsgDispatcher):base(data,sDKMsgDispatcher){
        
    }

    public override bool IsNeedWaitReturn { get { return false; } }
}

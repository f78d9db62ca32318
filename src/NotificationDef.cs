/*
 * Names of app-wide events: startup, creation of UI and modules, heartbeat, login and charge
 * commands, and results for connection, mobile binding and sharing.
 */
using UnityEngine;

public static class NotificationDef
{
    public const string StartUp = "StartUp";
    public const string GameLauch = "GameLauch";
    public const string CreateUI = "CreateUI";
    public const string InitFSM = "InitFSM";
    /// <summary>
    /// The value drops the UI infix of the member name, and the two lines below do the same.
    /// </summary>
    public const string CreateXueLiuUIModule = "CreateXueLiuModule"; //创建血流游戏
    public const string CreateHallUIModule = "CreateHallModule"; //创建大厅游戏
    public const string CreateXueZhanUIModule = "CreateXueZhanModule"; //创建血战游戏
    public const string CreateUIModuleCmd = "CreateUIModuleCmd";
    public const string SendHeartBeatCmd = "SendHeartBeatCmd";//发送心跳
    public const string logout5 = "logout5";
    public const string GameMsg = "GameMsg";
    public const string AppMsg = "AppMsg";

    public const string LoginCommand = "LoginCommand";

    public const string ChargeCommand = "ChargeCommand";

    public const string HandleConnectSuccess = "HandleConnectSuccess";

    public const string AccoutBindMobileSuccess = "AccoutBindMobileSuccess";
    public const string AccoutBindMobileFailed = "AccoutBindMobileFailed";

    public const string CDNLoadResComplete = "CDNLoadResComplete";

    public const string native_share_success = "native_share_success";
    /// <summary>
    /// Same text as HallNotification.ReconnectSuccess, and the next line has the same text as
    /// RoomNotification.ResetWaitForResult, so by value each pair is a single name.
    /// </summary>
    public const string ReconnectSuccess = "ReconnectSuccess";
    public const string ResetWaitForResult = "ResetWaitForResult";
}

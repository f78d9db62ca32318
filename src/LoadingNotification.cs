/// <summary>
/// Notification names for the persistent hall entry screen.
/// </summary>
public class LoadingNotification
{
    /// <summary>
    /// 信息收集完成
    /// </summary>
    public const string MsgFinish = "MsgFinish";
    /// <summary>
    /// 隐藏常驻(大厅入口界面)
    /// </summary>
    public const string LoadingHide = "LoadingDestroy";
    /// <summary>
    /// 显示常驻（大厅入口界面）
    /// </summary>
    public const string LoadingShow = "LoadingShow";
    /// <summary>
    /// 关闭游戏时通知常驻界面
    /// </summary>
    public const string LoadingClose = "LoadingClose";
    /// <summary>
    /// 关闭全部界面，进入登录界面
    /// </summary>
    public const string SwitchLogin = "SwitchLogin";
}

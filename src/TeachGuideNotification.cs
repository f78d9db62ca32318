/// <summary>
/// Notification names for the tutorial flow. Each value equals its constant name, so a name can be
/// matched as a plain string.
/// </summary>
public class TeachGuideNotification
{
    /// <summary>
    /// 主界面引导弹窗
    /// </summary>
    public const string TeachPopMainUI = "TeachPopMainUI";
    /// <summary>
    /// 房间界面引导弹窗（总界面）
    /// </summary>
    public const string TeachPopRoomUI = "TeachPopRoomUI";
    /// <summary>
    /// 2v2房间界面引导弹窗（总界面）
    /// </summary>
    public const string TeachPopRoom2v2UI = "TeachPopRoom2v2UI";
    /// <summary>
    /// 结束界面引导弹窗（总界面）
    /// </summary>
    public const string TeachPopGameEnd = "TeachPopGameEnd";
    /// <summary>
    /// 血流红中房间界面（总界面）
    /// </summary>
    public const string TeachPopRoomXueliuHongzhong = "TeachPopRoomXueliuHongzhong";
    /// <summary>
    /// 显示引导提示
    /// </summary>
    public const string ShowTeachTips = "ShowTeachTips";
    /// <summary>
    /// 当进入某个界面时,调到下个进度ID，并且检测下个ID的引导逻辑是否正确
    /// </summary>
    public const string JumpToNext = "JumpToNext";
    /// <summary>
    /// 因为每个界面的逻辑代理都在收到通知就销毁
    /// 但是因为客户端是通过找场景时来动态的加载加state的我想知道在什么时机移除掉，
    /// 于是通过消息来告诉客户端要从TeachGuideManager里面移除到什么时机
    /// 因为动态添加的原因，我不要我自己监听，这样避免隐患
    /// </summary>
    public const string DeleteDelegate = "DeleteDelegate";
    /// <summary>
    /// 查询是否完成了所有的指引
    /// </summary>
    public const string query_finish_teach = "query_finish_teach";
    /// <summary>
    /// 领取完成指引奖励
    /// </summary>
    public const string receive_finish_teach = "receive_finish_teach";
    /// <summary>
    /// These names have no description here; find their meaning from where they are sent and
    /// handled.
    /// </summary>
    public const string ReceiveReward = "ReceiveReward";
    public const string SetShowNext = "SetShowNext";
    public const string CloseAllWindow = "CloseAllWindow";
    public const string OpenEvent = "OpenEvent";
    public const string ResetReceiveTimerFlag = "ResetReceiveTimerFlag";
    public const string CloseHallModule = "CloseHallModule";

}

/// <summary>
/// Holds the notification names of the friend room flow as string constants, so senders and
/// handlers share one spelling. SendFriendRoomRequest carries a FriendRoomRequestData.
/// RefreshRoomConfig and RefreshRoomOption carry parsed lists to the create panel mediator.
/// RefreshFriendRoomRoundState is sent by the FriendRoomData round state setter. The value of
/// RefreshVoteResult differs from its name, so handlers must match on the constant and not on the
/// spelled name.
/// </summary>
public class FriendRoomNotification
{
    public const string SendFriendRoomRequest = "SendFriendRoomRequest";
    public const string SendAddRobotRequest = "SendAddRobotRequest";

    public const string RefreshRoomConfig = "RefreshRoomConfig";  //刷新房间配置
    public const string RefreshRoomOption = "RefreshRoomOption";  //房间选项
    public const string PopTips = "PopTips";  //浮动提示从内部被通知到mediator可以pop出去loading
    public const string RefreshFriendRoomInfoPanel = "RefreshFriendRoomInfoPanel";    //游戏开始，左上角显示;可以规范为玩家数，局数，buttontext
    public const string HideFriendRoomInfoPanel = "HideFriendRoomInfoPanel";

    public const string ShowSomeButton = "ShowSomeButton";

    public const string RefreshVoteResult = "RefreshVoteInfo";  //开始投票阶段
    public const string VoteEnd = "VoteEnd";  //投票结束阶段
    public const string ShowTotalResult = "ShowTotalResult";  //投票结束阶段

    public const string ShowYuYinKuang = "ShowYuYinKuang";  //显示语音框。

    public const string FriendRoomYuyinChat = "FriendRoomYuyinChat";   //请求收发语音前后语音盒子相应动画

    public const string RefreshFriendRoomRoundState = "RefreshFriendRoomRoundState"; //血流血战的局和旁边的竖线

    public const string ShowReadyBtn = "ShowReadyBtn";   //门高飞麻将显示准备按钮

    public const string HideGameEndUIBtn = "HideGameEndUIBtn"; //为了不被切后台刷新
    public const string HideLiuShuiBtn = "HideLiuShuiBtn"; //为了不被切后台刷新

    public const string ShowJushu = "ShowJushu"; 

    public const string BackInFriendRoom = "BackInFriendRoom"; //大回顾在京底下

    public const string BackInFriendRoomEndUI = "BackInFriendRoomEndUI";//好友房单局回顾
}

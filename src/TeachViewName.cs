/// <summary>
/// 新手教学UI名称定义
/// </summary>
public class TeachViewName
{
    public const string main_1 = "";
    public const string main_2 = "";
    public const string main_3 = "";
    public const string main_4 = "";
    /// <summary>
    /// The prefix and suffix of one tutorial line, which reads as a full sentence only when a coin
    /// amount is placed between them.
    /// </summary>
    public const string mainStartTextPre = "正式开启麻将之旅！崽宝先奉上";
    public const string mainStartTextEnd = "金币，祝您玩得开心。";
    /// <summary>
    /// These texts follow the main tutorial steps: choosing a mode, quick start, the More button,
    /// and the closing reward.
    /// </summary>
    public const string mainChooseText = "选一个玩法吧！";
    public const string mainQuickStartText = "快速开始，一键进入上次玩的房间";
    public const string mainMoreText = "更多里还有其他玩法哦 例如广东麻将呀";
    public const string mainEndText = "指引流程结束，崽宝再送大礼";

    /// <summary>
    /// Hints for the 2v2 room tutorial: choosing a session, random quick match, inviting WeChat
    /// friends, and rallying online players.
    /// </summary>
    public const string room2v2SelectText = "队长可选择对战场次";
    public const string room2v2QuickStartText = "直接点击可和游戏玩家随机组队";
    public const string room2v2InviteText = "点击可以邀请微信好友共同对局";
    public const string room2v2ZhaoJiText = "点击可以召集在线玩家共同对局";

    /// <summary>
    /// Hints for the end-of-game collection guide and the Xueliu Hongzhong room steps.
    /// </summary>
    public const string gameEndJuBaoPenText = "看看收集了多少金币";
    public const string roomXueliuHongzhongLaiziText = "点击后开局必有一个红中癞子";
    public const string roomXueliuHongzhongQuickStartText = "直接点击开始玩血流红中吧";

    public const string room_1 = "";
    /// <summary>
    /// A general room-list hint asking the player to pick a session or use quick start.
    /// </summary>
    public const string roomText = "点击场次或者快速开始加入对局~";



    public const string game_1 = "";
    public const string game_2 = "";
    public const string game_3 = "";
}

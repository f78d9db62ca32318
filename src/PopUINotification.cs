/// <summary>
/// Notification names for the popup, personal info and bag panels, and for the request commands
/// that send item, happy bag, lottery and player info requests.
/// </summary>
public class PopUINotification 
{
	/// <summary>
	/// 打开
	/// </summary>
	public const string ShowPop = "ShowPop";

	/// <summary>
	/// 关闭
	/// </summary>
	public const string ClosePop = "ClosePop";

	/// <summary>
	/// 彻底销毁
	/// </summary>
    public const string DestoryPop = "DestoryPop";
    
   

    /// <summary>
    /// Opens the lucky reward display.
    /// </summary>
    public const string ShowLuckReward = "ShowLuckReward";
    
    //关于personInfo相关
    
    /// <summary>
	/// 打开
	/// </summary>
	public const string ShowPersonInfo = "ShowPersonInfo";

    /// <summary>
    /// 关闭
    /// </summary>
    public const string HidePersonInfo = "HidePersonInfo";

    /// <summary>
    /// 初始化
    /// </summary>
    public const string InitPersonInfo = "InitPersonInfo";

    
    /// <summary>
    /// Refresh names redraw panels that are already open, unlike Init which fills them the first
    /// time.
    /// </summary>
    public const string RefreshPersonInfo = "RefreshPersonInfo";
    
    public const string RefreshPersonCard = "RefreshPersonCard";
    
    
    //bag背包相关
    /// <summary>
    /// 显示背包
    /// </summary>
    public const string ShowBag = "ShowBag";
    
    /// <summary>
    /// 隐藏背包
    /// </summary>
    public const string HideBag = "HideBag";
    
    /// <summary>
    /// 初始化背包
    /// </summary>
    public const string InitBag = "InitBag";
    
    /// <summary>
    /// Redraws the bag's new-item tab marker.
    /// </summary>
    public const string RefreshBagNewTab = "RefreshBagNewTab";

    /// <summary>
    /// Sent when an item is worn from the bag.
    /// </summary>
    public const string BagUIWear = "BagUIWear";
    
    /// <summary>
    /// 销毁背包
    /// </summary>
    public const string DestoryBag = "DestoryBag";
    
    /// <summary>
    /// Moves the avatar shown in the bag view.
    /// </summary>
    public const string ChangeAvatarPos = "ChangeAvatarPos";
    
    
    /// <summary>
    /// 道具查询
    /// </summary>
    public const string item5List = "item5List";

    /// <summary>
    /// 大厅播报 发送查询大厅播报
    /// </summary>
    public const string happyBag = "happyBag";
 
    /// <summary>
    /// 幸运转盘
    /// </summary>
    public const string lotteryCheckin = "lotteryCheckin";

    /// <summary>
    /// 查询个人信息
    /// </summary>
    public const string Send_game_info = "Send_game_info";

    /// <summary>
    /// 每日转运金
    /// </summary>
    public const string SendDailyFreeGive = "SendDailyFreeGive";


    /// <summary>
    /// 签到后刷新邮件
    /// </summary>
    public const string RefreshMail = "RefreshMail";

}

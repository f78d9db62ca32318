/// <summary>
/// Event codes sent with click-statistics reports. Codes sit in numeric blocks by feature: 9999xxxx
/// tool reports, 100xx the login chain, 14001 game data creation, 19980-20017 tutorial, 20018-20025
/// lucky wheel and daily sign-in, 20026-20075 hall and mascot screens, 20100-20367 single features
/// and startup screens, 21001-21030 the game table, 22001-22009 the shop, and 23000-23505 video,
/// free gift, battle report, shop discount, friend and VIP events. Pick a new code inside its
/// feature's block. Changing an existing value changes what is reported under that event.
/// </summary>
public class BIEventIDConst
{
    /// <summary>
    /// -------------------工具统计上报方案------------------------
    /// </summary>
    public const int clickStatEventTypeUserFrom = 99990001;
    public const int clickStatEventTypeUserShare = 99990002;
    public const int clickStatEventTypeShowAdBtn = 99990003;
    public const int clickStatEventTypeClickShowQR = 99990004;
    /// <summary>
    /// Takes 99990007 ahead of the 5 and 6 codes below, so the tool codes are not in numeric order.
    /// </summary>
    public const int clickStatEventTypeClickAdBtn = 99990007;
    public const int clickStatEventTypeClickDirectToMiniGameSuccess = 99990005;
    public const int clickStatEventTypeClickDirectToMiniGameFail = 99990006;
    /// <summary>
    /// Show and hide timestamps are paired as 10 and 11.
    /// </summary>
    public const int clickStatEventTypeOnShowTimeStampSubmit = 99990010;
    public const int clickStatEventTypeOnHideTimeStampSubmit = 99990011;
    /// <summary>
    /// 12 and 13 report play time and share count.
    /// </summary>
    public const int clickStatEventTypeOnReportGameTime = 99990012;
    public const int clickStatEventTypeOnReportShareTimes = 99990013;
    /// <summary>
    /// Video ad info uses 20, set apart from the 1x reports.
    /// </summary>
    public const int clickStatEventTypeOnReportVideoAdsInfo = 99990020;

    /// <summary>
    /// 9999 is a short code of its own, not part of the 9999xxxx block.
    /// </summary>
    public const int clickStatEventTypeSubmitVersionInfo = 9999;
    /// <summary>
    /// 请求微信登陆开始（返回）
    /// </summary>
	public const int clickStatEventTypeWxLoginStart = 10001;
    /// <summary>
    /// 成功获取微信ＣＪＳＤＫ的ｃｏｄｅ
    /// </summary>
	public const int clickStatEventTypeWxLoginSuccess = 10002;
    /// <summary>
    /// 微信登陆返回错误码
    /// </summary>
    public const int clickStatEventTypeWxLoginFailed = 10003;
    /// <summary>
    /// 请求msg/server授权开始（返回）
    /// </summary>
	public const int clickStatEventTypeAuthorizationStart = 10004;
    /// <summary>
    /// 成功从ｍｓｇ/ｓｅｒｖｅｒ获取到用户信息
    /// </summary>
	public const int clickStatEventTypeAuthorizationSuccess = 10005;
    /// <summary>
    /// 授权返回错误码
    /// </summary>
	public const int clickStatEventTypeAuthorizationFailed = 10006;
    /// <summary>
    /// 通过授权获取到用户信息，开始请求Ｌｏｇｉｎ　ｓｄｋ
    /// </summary>
	public const int clickStatEventTypeLoginSDKStart = 10007;
    /// <summary>
    /// Ｌｏｇｉｎ　ｓｄｋ　请求成功
    /// </summary>
	public const int clickStatEventTypeLoginSDKSuccess = 10008;
    /// <summary>
    /// Ｌｏｇｉｎ　ｓｄｋ　请求错误码
    /// </summary>
	public const int clickStatEventTypeLoginSDKFailed = 10009;
    /// <summary>
    /// 请求TCP开始
    /// </summary>
	public const int clickStatEventTypeTCPStart = 10010;
    /// <summary>
    /// TCP连接成功
    /// </summary>
	public const int clickStatEventTypeTCPSuccess = 10011;
    /// <summary>
    /// TCP连接失败(返回)
    /// </summary>
	public const int clickStatEventTypeTCPFailed = 10012;

    /// <summary>
    /// A lone 14xxx code, between the login chain and the tutorial block.
    /// </summary>
    public const int clickStatEventType_CREATE_GAME_DATA = 14001;




    /// <summary>
    /// ------------------教程统计方案---------------------
    /// </summary>
    /// <summary>
    /// 结算界面（情绪为10情绪）战报引导：收藏指引气泡被点击
    /// </summary>
    public const int clickStatEventClickGameEndJuBaoPenTeachGuide = 19980;
    /// <summary>
    /// 双人玩法界面（招集功能）指引被点击
    /// </summary>
    public const int clickStatEventClickRoom2v2TeachGuideZhaoji = 19981;
    /// <summary>
    /// 双人玩法界面（邀请好友）指引被点击
    /// </summary>
    public const int clickStatEventClickRoom2v2TeachGuideInvite = 19982;
    /// <summary>
    /// 双人玩法界面（快速开始）指引被点击
    /// </summary>
    public const int clickStatEventClickRoom2v2TeachGuideQuickStart = 19983;
    /// <summary>
    /// 双人玩法界面（倍数玩法选择）指引被点击
    /// </summary>
    public const int clickStatEventClickRoom2v2TeachGuideRoomSelect = 19984;
    /// <summary>
    /// 游戏教程面板1被点击
    /// </summary>
    public const int clickStatEventClickRoom2v2TeachGuidePic1 = 19984;
    /// <summary>
    /// 游戏教程面板2被点击
    /// </summary>
    public const int clickStatEventClickRoom2v2TeachGuidePic2 = 19985;
    /// <summary>
    /// 游戏教程面板3被点击
    /// </summary>
    public const int clickStatEventClickRoom2v2TeachGuidePic3 = 19986;
    /// <summary>
    /// 第一次通过省份开始回场桌子的游离指引
    /// </summary>
    public const int clickStatEventClickTeachGuideHallHoverProvince = 19987;
    /// <summary>
    /// 第一次通过省份开始回场桌子游离指引点击开始
    /// </summary>
    public const int clickStatEventClickTeachGuideHallFastBtnClick = 19988;
    /// <summary>
    /// 第一局游戏玩家在选择托管患者时的弹窗中记录的剩余游戏局数
    /// </summary>
    public const int clickStatEventFirstGameRemainCountWhenTuoGuan = 19989;
    /// <summary>
    /// 第一局游戏教学缺序卡牌面板被选取时
    /// </summary>
    public const int clickStatEventFirstGameDingQueSelect = 19990;
    /// <summary>
    /// 第一局游戏教学缺序卡牌面板展示时
    /// </summary>
    public const int clickStatEventFirstGameDingQueShow = 19991;
    /// <summary>
    /// 第一局游戏教学换三张面板展示时
    /// </summary>
    public const int clickStatEventFirstGameHuanSanZhangShow = 19992;
    /// <summary>
    /// 第一局游戏发牌动画播放完成时
    /// </summary>
    public const int clickStatEventFirstGameFaPai = 19993;
    /// <summary>
    /// 第一局游戏发牌动画播放完成，界面展现时
    /// </summary>
    public const int clickStatEventFirstGameShowUIEnd = 19994;

    /// <summary>
    /// 第一局游戏教学流程面板3被点击
    /// </summary>
    public const int clickStatEventClickGameTeachGuidePic3 = 19995;
    /// <summary>
    /// 第一局游戏教学流程面板2被点击
    /// </summary>
    public const int clickStatEventClickGameTeachGuidePic2 = 19996;
    /// <summary>
    /// 第一局战斗教学游戏面板1被点击
    /// </summary>
    public const int clickStatEventClickGameTeachGuidePic1 = 19997;
    /// <summary>
    /// 第一局战斗教学教学游戏面板1出现
    /// </summary>
    public const int clickStatEventEnterGameTeachGuidePic1 = 19998;
    /// <summary>
    /// 第一局游戏界面进入
    /// </summary>
    public const int clickStatEventEnterFirstGame = 19999;
    /// <summary>
    /// 进入新手教程成功
    /// </summary>
    public const int clickStatEventEnterTeachGuideSuccess = 20001;
    /// <summary>
    /// 第一次点击开始创建指引
    /// </summary>
    public const int clickStatEventClickTeachGuideFirstStep = 20002;
    /// <summary>
    /// 获取到新手教学奖励弹窗出现
    /// </summary>
    public const int clickStatEventPopFirstTeachGuideReward = 20003;
    /// <summary>
    /// 领取新手教学奖励按钮成功领取，界面进入下一步
    /// </summary>
    public const int clickStatEventFinishFirstTeachGuideReward = 20004;
    /// <summary>
    /// 新手教程玩法选择弹窗弹出
    /// </summary>
    public const int clickStatEventPopTeachGuideSelectMode = 20005;
    /// <summary>
    /// 新手教程玩法选择点击血流成功（进入血流教程 大厅1）
    /// </summary>
    public const int clickStatEventSelectTeachGuideXueLiuMode = 20006;
    /// <summary>
    /// 新手教程玩法选择点击血战成功（进入血战教程 大厅1）
    /// </summary>
    public const int clickStatEventSelectTeachGuideXueZhanMode = 20007;
    /// <summary>
    /// 新手教程玩法选项外空白处点击数
    /// </summary>
    public const int clickStatEventSelectTeachGuideBlankArea = 20008;
    /// <summary>
    /// 新手教程进入血流或血战的大厅1
    /// </summary>
    public const int clickStatEventEnterTeachGuideRoomList = 20009;
    /// <summary>
    /// 1新手教程血战或血流玩法6个房间item点击立即开始（进入牌桌）
    /// </summary>
    public const int clickStatEventClickTeachGuideRoomListItemStart = 20010;
    /// <summary>
    /// 新手教程血流或血战列表界面（进入牌桌）
    /// </summary>
    public const int clickStatEventClickTeachGuideRoomListQuickStart = 20011;
    /// <summary>
    /// 发牌动画后进入大厅3
    /// </summary>
    public const int clickStatEventEnterTeachGuideHallRommMore = 20012;
    /// <summary>
    /// 大厅3总量计数
    /// </summary>
    public const int clickStatEventClickTeachGuideHallRommMoreClick = 20013;
    /// <summary>
    /// 大厅3面板内空白区域点击
    /// </summary>
    public const int clickStatEventClickTeachGuideHallQuickStartBlankArea = 20014;
    /// <summary>
    /// 教学流程全部完成且此时弹窗成功弹出
    /// </summary>
    public const int clickStatEventPopTeachGuideFinish = 20015;
    /// <summary>
    /// 教学流程全部完成领取按钮成功弹出
    /// </summary>
    public const int clickStatEventPopTeachGuideFinishReward = 20016;
    /// <summary>
    /// 教学流程全部完成领取按钮成功被点击并领取奖励
    /// </summary>
    public const int clickStatEventReceiveTeachGuideFinishReward = 20017;


    /// <summary>
    /// 转盘界面展示
    /// </summary>
    public const int clickStatEventShowLuckPanel = 20018;
    /// <summary>
    /// 转盘展示开始抽奖
    /// </summary>
    public const int clickStatEventStartLuckPanel = 20019;
    /// <summary>
    /// 转盘展示开奖奖品
    /// </summary>
    public const int clickStatEventPopLuckPanelReward = 20020;
    /// <summary>
    /// 转盘展示奖品界面出现后点击了确认奖励按钮
    /// </summary>
    public const int clickStatEventClickLuckPanelReward = 20021;
    /// <summary>
    /// 用户关掉转盘界面
    /// </summary>
    public const int clickStatEventCloseLuckPanel = 20022;
    /// <summary>
    /// 每日签到新界面弹出
    /// </summary>
    public const int clickStatEventPopNewDailyPanel = 20023;
    /// <summary>
    /// 每日签到领取今日奖励
    /// </summary>
    public const int clickStatEventReceiveNewDailyPanelReward = 20024;
    /// <summary>
    /// 手动关闭每日签到新界面
    /// </summary>
    public const int clickStatEventCloseNewDailyPanel = 20025;




    /// <summary>
    /// 大厅商城按钮被点击
    /// </summary>
    public const int clickStatEventHallShopBtnClick = 20026;
    /// <summary>
    /// 大厅背包按钮被点击
    /// </summary>
    public const int clickStatEventHallBagBtnClick = 20027;
    /// <summary>
    /// 大厅任务按钮被点击
    /// </summary>
    public const int clickStatEventHallTaskBtnClick = 20028;
    /// <summary>
    /// 大厅福利按钮被点击
    /// </summary>
    public const int clickStatEventHallBonusBtnClick = 20029;
    /// <summary>
    /// 大厅个人信息按钮被点击
    /// </summary>
    public const int clickStatEventHallPersonBtnClick = 20030;
    /// <summary>
    /// 大厅返回键被点击
    /// </summary>
    public const int clickStatEventHallBackBtnClick = 20031;
    /// <summary>
    /// 大厅金币添加按钮被点击
    /// </summary>
    public const int clickStatEventHallJinbiAddBtnClick = 20032;
    /// <summary>
    /// 大厅钻石添加按钮被点击
    /// </summary>
    public const int clickStatEventHallZuanShiAddBtnClick = 20033;
    /// <summary>
    /// 大厅快速开始血流按钮点击
    /// </summary>
    public const int clickStatEventHallXueLiuBtnClick = 20034;
    /// <summary>
    /// 大厅快速开始血战按钮点击
    /// </summary>
    public const int clickStatEventHallXueZhanBtnClick = 20035;
    /// <summary>
    /// 大厅快速开始按钮点击快速加入房间
    /// </summary>
    public const int clickStatEventHallQuickStartBtnClick = 20036;
    /// <summary>
    /// 大厅右上角更多玩法按钮点击
    /// </summary>
    public const int clickStatEventHallRoomMoreBtnClick = 20037;
    /// <summary>
    /// 大厅角色头像被点击
    /// </summary>
    public const int clickStatEventHallAvatarBtnClick = 20038;
    /// <summary>
    /// 大厅右上角点击设置按钮
    /// </summary>
    public const int clickStatEventHallSettingBtnClick = 20039;
    /// <summary>
    /// 血流房间门保护List UI面板item被点击总计数
    /// </summary>
    public const int clickStatEventXueLiuRoomUIItemBtnClick = 20040;
    /// <summary>
    /// 血流房间门保护List UI面板快速开始按钮被点击总计数
    /// </summary>
    public const int clickStatEventXueLiuRoomUIQuickStartBtnClick = 20041;
    /// <summary>
    /// 血流房间门保护List UI面板金币添加按钮被点击
    /// </summary>
    public const int clickStatEventXueLiuRoomUIJinBiBtnClick = 20042;
    /// <summary>
    /// 血流房间门保护List UI面板钻石添加按钮被点击
    /// </summary>
    public const int clickStatEventXueLiuRoomUIZuanShiBtnClick = 20043;
    /// <summary>
    /// 血流房间门保护List UI面板设置按钮被点击
    /// </summary>
    public const int clickStatEventXueLiuRoomUISettingBtnClick = 20044;
    /// <summary>
    /// 血流房间门保护List UI面板返回按钮被点击
    /// </summary>
    public const int clickStatEventXueLiuRoomUIBackBtnClick = 20045;
    /// <summary>
    /// 血战房间门保护List UI面板item被点击总计数
    /// </summary>
    public const int clickStatEventXueZhanRoomUIItemBtnClick = 20046;
    /// <summary>
    /// 血战房间门保护List UI面板金币添加按钮被点击
    /// </summary>
    public const int clickStatEventXueZhanRoomUIJinBiBtnClick = 20047;
    /// <summary>
    /// 血战房间门保护List UI面板钻石添加按钮被点击
    /// </summary>
    public const int clickStatEventXueZhanRoomUIZuanShiBtnClick = 20048;
    /// <summary>
    /// 血战房间门保护List UI面板设置按钮被点击
    /// </summary>
    public const int clickStatEventXueZhanRoomUISettingBtnClick = 20049;
    /// <summary>
    /// 血战房间门保护List UI面板返回按钮被点击
    /// </summary>
    public const int clickStatEventXueZhanRoomUIBackBtnClick = 20050;
    /// <summary>
    /// 血战房间门保护List UI面板快速开始按钮被点击总计数
    /// </summary>
    public const int clickStatEventXueZhanRoomUIQuickStartBtnClick = 20051;
    /// <summary>
    /// 大厅任务关闭按钮被点击
    /// </summary>
    public const int clickStatEventCloseTaskBtnClick = 20052;
    /// <summary>
    /// 大厅福利按钮被点击(2.4版本从bonus的上面移除）
    /// </summary>
    public const int clickStatEventBonusBtnClick = 20053;
    /// <summary>
    /// 大厅福利界面的免费赠送面板领取按钮被点击
    /// </summary>
    public const int clickStatEventBonusFreeGiveBtnClick = 20054;
    /// <summary>
    /// 大厅福利界面关闭按钮被点击
    /// </summary>
    public const int clickStatEventCloseBonusBtnClick = 20055;
    /// <summary>
    /// 房间更多界面的item被点击
    /// </summary>
    public const int clickStatEventRoomMoreItemClick = 20056;
    /// <summary>
    /// 主界面机械王被点击
    /// </summary>
    public const int clickStatEventClickJxwInMain = 20062;
    /// <summary>
    /// 机械王界面弹出
    /// </summary>
    public const int clickStatEventOnShowJxwInterface = 20063;
    /// <summary>
    /// 机械王界面逗机械王的按钮点击
    /// </summary>
    public const int clickStatEventOnClickDouJxwBtn = 20064;
    /// <summary>
    /// 机械王界面被点击
    /// </summary>
    public const int clickStatEventClickJxwInJxwInterface = 20065;
    /// <summary>
    /// 机械王界面每日签到奖励点击签到
    /// </summary>
    public const int clickStatEvenJxwInterfaceCheckInDay = 20066;
    /// <summary>
    /// 机械王界面领取上月签到记录
    /// </summary>
    public const int clickStatEvenJxwInterfaceReceiveLastMonReward = 20067;
    /// <summary>
    /// 显示每日签到面板
    /// </summary>
    public const int clickStatEventOnShowDailyLogin = 20068;
    /// <summary>
    /// 每日签到面板点击领取
    /// </summary>
    public const int clickStatEventDailyLoginClickReceive = 20069;
    /// <summary>
    /// 是否显示首充面板
    /// </summary>
    public const int clickStatEventOnFirstPayShow = 20070;

    /// <summary>
    ///  点击首充领取按钮
    ///  领取首充面板领取宝箱后领取按钮
    /// </summary>
    public const int clickStatEventOnClickFirstPayBtn = 20071;
    /// <summary>
    /// 显示支付SDK面板
    /// </summary>
    public const int clickStatEventOnShowFirstPaySDKInterface = 20072;

    /// <summary>
    /// 幸运转盘，7天签到模块面板7天宝箱点领取
    /// </summary>
    public const int clickStatEventLuckPanelDaysCheckInReceive = 20073;

    /// <summary>
    /// 大厅后退界面“确定”按钮被点击向用户反馈点击
    /// </summary>
    public const int clickStatEventHallBackUIYesBtnClick = 20074;
    /// <summary>
    /// 大厅后退界面“取消”按钮被点击向用户反馈点击
    /// </summary>
    public const int clickStatEventHallBackUINoBtnClick = 20075;

    /// <summary>
    /// 牌桌内的帮助按钮被点击总计数
    /// </summary>
    public const int clickStatEventHallHelpBtnInRoomInterface = 20100;

    /// <summary>
    /// 机械王首次通关大礼包金额点击
    /// </summary>
    public const int clickStatEventClickJxwFirstGift = 20201;

    /// <summary>
    /// 月度礼包界面展示次数
    /// </summary>
    public const int clickStatEventMonthlyGiftBagShow = 20250;
    /// <summary>
    /// 月度礼包界面点击次数
    /// </summary>
    public const int clickStatEventMonthlyGiftBagClick = 20251;


    /// <summary>
    /// 预约成功
    /// </summary>
    public const int clickStatEventYuYueSuccess = 20300;



    /// <summary>
    /// 是否触发回归用户面板
    /// </summary>
    public const int clickStatEventTriggerHuiGui = 20320;
    /// <summary>
    /// 回归用户面板弹出
    /// </summary>
    public const int clickStatEventPopHuiGuiUI = 20321;
    /// <summary>
    /// 主界面回归按钮点击
    /// </summary>
    public const int clickStatEventClickHuiGuiInMain = 20322;
    /// <summary>
    /// 回归界面【每日签到】领取成功（一次领取一次计数，不算累计领取次数，每天可领）
    /// </summary>
    public const int clickStatEventReceiveHuiGuiDailyReward = 20323;
    /// <summary>
    /// 回归界面【回归任务】成功领取（这个指的是领取奖励，回归的一定种类的任务总计被领取）
    /// </summary>  
    public const int clickStatEventReceiveHuiGuiTaskReward = 20324;
    /// <summary>
    /// 回归界面礼包图标被点击的次数
    /// </summary>
    public const int clickStatEventClickHuiGuiGiftBagIcon = 20325;


    /// <summary>
    /// 是否点击宝箱
    /// </summary>
    public const int clickStatEventPopShuiPian = 20350;
    /// <summary>
    /// 碎片宝箱领取奖励按钮被点击点击（进行领取）
    /// </summary>
    public const int clickStatEvenReceiveShuiPianReward = 20351;

    /// <summary>
    /// 进入游戏Logo界面
    /// </summary>

    public const int clickStatEventEnterLogo = 20360;
    /// <summary>
    /// 进入游戏Login界面
    /// </summary>

    public const int clickStatEventEnterLogin = 20361;
    /// <summary>
    /// 点击游客登录按钮
    /// </summary>

    public const int clickStatEventGuestLoginClick = 20362;
    /// <summary>
    /// 点击微信登录按钮
    /// </summary>

    public const int clickStatEventWeiXinLoginClick = 20363;
    /// <summary>
    /// 点击Apple登录按钮
    /// </summary>

    public const int clickStatEventAppleLoginClick = 20364;
    /// <summary>
    /// 进入LoadingUI界面
    /// </summary>
    public const int clickStatEventEnterLoadingSuccess = 20365;
    /// <summary>
    /// 进入MainUI界面
    /// </summary>

    public const int clickStatEventEnterMainSceneSuccess = 20367;








    /// <summary>
    /// 牌桌内左上角”任务“按钮点击总计数
    /// </summary>
    public const int clickStatEventTypeTaskBtn = 21001;
    /// <summary>
    /// 牌桌内左上角”数据“按钮点击总计数
    /// </summary>
    public const int clickStatEventTypeDataBtn = 21002;
    /// <summary>
    /// 牌桌内左上角”自己的表情“链接被点击总计数
    /// </summary>
    public const int clickStatEventTypeMotionBtn = 21003;
    /// <summary>
    /// 牌桌内左上角”自己的表情（输入框内是有文字的状态下发送的消息）“按钮被点击总计数
    /// </summary>
    public const int clickStatEventTypeSendMotion = 21004;
    /// <summary>
    /// 牌桌内左上角”自己的表情（固定文字按钮的点击）“按钮被点击总计数
    /// </summary>
    public const int clickStatEventTypeSendFixedChat = 21005;
    /// <summary>
    /// 牌桌内左上角”更多“按钮被点击总计数
    /// </summary>
    public const int clickStatEventTypeMoreBtn = 21006;
    /// <summary>
    /// 牌桌内左上角”原地待命“按钮被点击总计数
    /// </summary>
    public const int clickStatEventTypeAutoBtn = 21007;
    /// <summary>
    /// 牌桌内左上角”设置“按钮被点击总计数
    /// </summary>
    public const int clickStatEventTypeSettingBtn = 21008;
    /// <summary>
    /// 牌桌内左上角”自己的头像“按钮被点击总计数
    /// </summary>
    public const int clickStatEventTypeHeadBtn = 21009;
    /// <summary>
    /// 牌桌内左上角”魔法表情“按钮被点击总计数
    /// </summary>
    public const int clickStatEventTypeMagicBtn = 21010;
    /// <summary>
    /// 牌桌内展示托管界面被点击总计数
    /// </summary>
    public const int clickStatEventTypeShowTrustee = 21011;
    /// <summary>
    /// 取消托管的按钮被点击总计数
    /// </summary>
    public const int clickStatEventTypeTrusteeOffBtn = 21012;
    /// <summary>
    /// 点击胡牌信息的显示按钮总计数
    /// </summary>
    public const int clickStatEventTypeShowHuInfoBtn = 21013;
    /// <summary>
    /// 点击退出牌桌的按钮总计数
    /// </summary>
    public const int clickStatEventTypeOutGameBtn = 21014;
    /// <summary>
    /// 点击换张的按钮总计数
    /// </summary>
    public const int clickStatEventTypeChangeInEndBtn = 21015;
    /// <summary>
    /// 点击下一局的按钮总计数
    /// </summary>
    public const int clickStatEventTypeNextGameInEndBtn = 21016;
    /// <summary>
    /// 点击开始的按钮总计数
    /// </summary>
    public const int clickStatEventTypeStartGameBtn = 21017;
    /// <summary>
    /// 自己点击出牌按钮，记录的准备点击到用户点出牌的时间（前5局内）
    /// </summary>
    public const int clickStatEventTypeSelfClickPlayInPre5 = 21018;
    /// <summary>
    /// 自己点击碰、杠、胡、过按钮，准备点击到服务器获得消息的时间（前5场内）
    /// </summary>
    public const int clickStatEventTypeSelfChiPengGangHuInPre5 = 21019;
    /// <summary>
    /// 在牌桌内有超时等待弹框，将进入游戏的时间统计上报（20场）
    /// </summary>
    public const int clickStatEventTypeEnterGameInPre20 = 21020;
    /// <summary>
    /// 牌桌内进入下一局时开始点击换张操作，记录的进入牌桌时间到开始点击时间的时间，此计数不统计开始游戏
    /// </summary>
    public const int clickStatEventTypeEnterNextStartChangeClickInPre20 = 21021;
    /// <summary>
    /// 任务界面点击具体任务内容，如播放动画、领取奖励等
    /// </summary>
    public const int clickStatEventTypeEnterTaskInGameStep = 21022;
    /// <summary>
    /// 发送手型表情总次数
    /// </summary>
    public const int clickStatEventTypeSendHandEmotion = 21023;
    /// <summary>
    /// 退出牌桌界面“确定”按钮被点击向用户反馈点击
    /// </summary>
    public const int clickStatEventTypeOutGameUIYesClick = 21024;
    /// <summary>
    /// 退出牌桌界面”取消“按钮点击向用户反馈点击
    /// </summary>
    public const int clickStatEventTypeOutGameUINoClick = 21025;

    /// <summary>
    /// AI机器人头像被点击
    /// </summary>
    public const int clickStatEventTypeAIHeadIConClick = 21026;

    /// <summary>
    /// 展示'打胡炫耀界面'的次数
    /// </summary>
    public const int clickStatEventTypeShowDaHuInterface = 21027;

    /// <summary>
    /// 点击'打胡炫耀界面'的分享按钮次数
    /// </summary>
    public const int clickStatEventTypeClickDaHuShareBtn = 21028;

    /// <summary>
    /// 破产次数
    /// </summary>
    public const int clickStatEventTypeBankrupt = 21029;

    /// <summary>
    /// 在血战模式中，知道胡牌时是否点击“胡”按钮，按钮文字会改变，所以增加一个计数。
    /// </summary>
    public const int clickStatEventXueZhanHuBtnChange = 21030;









    /// <summary>
    /// 大厅商店购买金币商品弹窗购买(商城购买金币商品次数)(非新手引导)
    /// </summary>
    public const int clickStatEventShopBuyCoinsCommodity = 22001;
    /// <summary>
    /// 大厅商店购买钻石商品（商城购买钻石商品次数）(非新手引导)
    /// </summary>
    public const int clickStatEventShopBuyDiamondsCommodity = 22002;
    /// <summary>
    /// 救济金弹出界面
    /// </summary>
    public const int clickStatEventPopUpGetAlmsView = 22003;
    /// <summary>
    /// 赠送商品弹窗界面(活动赠送获得的商品)
    /// </summary>
    public const int clickStatEventPlayPopUpCommodityView = 22004;
    /// <summary>
    /// (NEW!!!商城装扮界面)每点击商城左侧选项卡item的次数
    /// </summary>
    public const int clickStatEventStoreSelectItemClick = 22005;
    /// <summary>
    /// (NEW!!!商城装扮界面)点击商城礼包界面的的item的次数
    /// </summary>
    public const int clickStatEventStoreSelectGiftItemClick = 22006;
    /// <summary>
    /// (NEW!!!商城装扮界面)点击商城道具界面的的item的次数
    /// </summary>
    public const int clickStatEventStoreSelectItemItemClick = 22007;
    /// <summary>
    /// (NEW!!!商城装扮界面)点击商城套装界面的的item的次数
    /// </summary>
    public const int clickStatEventStoreSelectSuitItemClick = 22008;
    /// <summary>
    /// (NEW!!!商城装扮界面)点击商城牌桌界面的的item的次数
    /// </summary>
    public const int clickStatEventStoreSelectTableItemClick = 22009;




    /// <summary>
    /// 限时视频免费（视频弹出）
    /// </summary>
    public const int clickStatEventLimitMianpeiVideoPop = 23000;
    /// <summary>
    /// 限时视频免费(双倍）（视频弹出）
    /// </summary>
    public const int clickStatEventLimitDoubleVideoPop = 23001;
    /// <summary>
    /// 限时视频免费（视频按钮点击）
    /// </summary>
    public const int clickStatEventLimitMianpeiVideoClick = 23002;
    /// <summary>
    /// 限时视频双倍限免(视频按钮点击)
    /// </summary>
    public const int clickStatEventLimitDoubleVideoClick = 23003;
    /// <summary>
    /// 限时视频免费（视频获取成功领取奖励）
    /// </summary>
    public const int clickStatEventLimitMianpeiVideoSucc = 23004;
    /// <summary>
    /// 限时视频双倍（视频获取成功领取奖励）
    /// </summary>
    public const int clickStatEventLimitDoubleVideoSucc = 23005;

    /// <summary>
    /// 翻倍福利（视频弹出）
    /// </summary>
    public const int clickStatEventDoubleVideoPop = 23006;
    /// <summary>
    /// 翻倍福利（视频按钮点击）
    /// </summary>
    public const int clickStatEventDoubleVideoClick = 23007;
    /// <summary>
    /// 翻倍福利（视频获取成功领取奖励）
    /// </summary>
    public const int clickStatEventDoubleVideoSucc = 23008;

    /// <summary>
    /// 免费赠送面板弹出
    /// </summary>
    public const int clickStatEventTypeShowFreeGive = 23100;
    /// <summary>
    /// 免费赠送面板领取成功
    /// </summary>
    public const int clickStatEventTypeReceiveFreeGiveSuccess = 23101;

    /// <summary>
    /// 主界面进入战报透传
    /// </summary>
    public const int clickStatEventOnJuBaoPenMainEnter = 23301;
    /// <summary>
    /// 结算界面进入战报透传
    /// </summary>
    public const int clickStatEventOnJuBaoPenJieSuanEnter = 23302;
    /// <summary>
    /// 简报收集增加面板弹出
    /// </summary>
    public const int clickStatEventOnJuBaoPenAddProPanelShow = 23303;
    /// <summary>
    /// 简报收集增加面板广告观看成功
    /// </summary>
    public const int clickStatEventOnJuBaoPenGetAdSuccess = 23304;
    /// <summary>
    /// 战报收集界面购买超时券弹出
    /// </summary>
    public const int clickStatEventOnJuBaoPenBuyPanelShow = 23305;
    /// <summary>
    /// 战报界面正常通关领取奖励
    /// </summary>
    public const int clickStatEventOnJuBaoPenGetNornalAward = 23306;
    /// <summary>
    /// 战报界面加速激活奖励领取
    /// </summary>
    public const int clickStatEventOnJuBaoPenGetAddAward = 23307;

    /// <summary>
    /// 商店弹窗购买
    /// </summary>
    public const int clickStatEventShopDiscountShow = 23350;
    /// <summary>
    /// 商店弹窗购买
    /// </summary>
    public const int clickStatEventShopDiscountClickBuy = 23351;
    /// <summary>
    /// 商店弹窗购买成功计数
    /// </summary>
    public const int clickStatEventShopDiscountClickBuySuccess = 23352;

    /// <summary>
    /// 主界面进入好友系统
    /// </summary>
    public const int clickStatEventOnFriendSystemMainEnter = 23401;
    /// <summary>
    /// 弹出邀请好友界面
    /// </summary>
    public const int clickStatEventOnPopUpFriendInvite = 23402;



    /// <summary>
    /// 进入VIP界面
    /// </summary>
    public const int clickStatEventVIPEnterVIPPanel = 23500;
    /// <summary>
    /// VIP界面的提升vip按钮点击
    /// </summary>
    public const int clickStatEventVIPUpgradeVIPLevel = 23501;
    /// <summary>
    /// VIP界面的vip奖励领取按钮点击
    /// </summary>
    public const int clickStatEventVIPReceiveVIPLevelAward = 23502;
    /// <summary>
    /// VIP购买任意特权弹窗内点击（付费点击购买）
    /// </summary>
    public const int clickStatEventVIPBuyPrivilege = 23503;
    /// <summary>
    /// VIP购买任意礼包弹窗内点击（付费点击购买）
    /// </summary>
    public const int clickStatEventVIPBuyGift = 23504;
    /// <summary>
    /// VIP 特权弹窗内去解锁按钮点击
    /// </summary>
    public const int clickStatEventVIPGoToUnlockPrivilege = 23505;
}

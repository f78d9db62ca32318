/*
 * Names the events of the main lobby: showing and hiding it, command results, daily check-in,
 * avatar and background changes, activity panels, 2v2 entry, world chat and debug tools. All
 * members are const strings compared by their text. Most values equal the member name, and where
 * they differ, only the value counts.
 */
using UnityEngine;

public static class HallNotification
{
    /*大厅*/
    public const string TransferToHallRoom = "TransferToHallRoom";
    public const string OpenRoomUI = "OpenRoomUI";
    public const string XueLiuClick = "XueLiuClick";
    /*大厅*/
    public const string OnMainDestory = "OnMainDestory";
    /// <summary>
    /// Along with OnMainDestory above, these are the lifecycle names of the main view; the Destory
    /// spelling is part of that value and has to be matched as written.
    /// </summary>
    public const string OnMainHide = "OnMainHide";
    public const string OnMainShow = "OnMainShow";
    public const string ShowMainCenterRoot = "ShowMainCenterRoot";
    public const string UserInfoRefresh = "UserInfoRefresh";
    public const string RefreshFinishGetMoney = "RefreshFinishGetMoney";
    public const string FinishGetMoney = "FinishGetMoney";
    public const string RoomInfoRefresh = "RoomInfoRefresh";
    //离开游戏
    public const string QuitGame = "QuitGame";

    //网络
    public const string room_listCliCmd = "room_listCliCmd";
    /// <summary>
    /// Like every value here, these command names are matched exactly, with case and underscores
    /// included.
    /// </summary>
    public const string game_dataCliCmd = "game_dataCliCmd";
    public const string user_levelCliCmd = "user_levelCliCmd";
    public const string store5CliCmd = "store5CliCmd";

    public const string QuickStartEnterGame = "QuickStartEnterGame";
    public const string DailyLoginChekin = "DailyLoginChekin";
    public const string MascotDailyChekin = "MascotDailyChekin";
    public const string ShowNewDailyCheck = "ShowNewDailyCheck";
    public const string HideNewDailyCheck = "HideNewDailyCheck";
    public const string RefreshNewDailyCheck = "RefreshNewDailyCheck";
    public const string RefreshMascotDaily = "RefreshMascotDaily";
    public const string GetUserLoc = "GetUserLoc";
    public const string GetRoomOnLine = "GetRoomOnLine";

    /// <summary>
    /// 销毁大厅中新创建的UI
    /// </summary>
    public const string DestroyUINewly = "DestroyUINewly";

    //换装页面
    public const string ChangeAvatarRoot = "ChangeAvatarRoot";
    public const string WearAvatarInMainUI = "WearAvatarInMainUI";
    public const string MainUIChangeAvatar = "MainUIChangeAvatar";

    /* 首充界面 */
    public const string ShowFirstChargePanel = "ShowFirstChargePanel";
    public const string HideFirstChargePanel = "HideFirstChargePanel";
    public const string RefreshFirstChargePanel = "RefreshFirstChargePanel";
    public const string RefreshIsFinishFirstPay = "RefreshIsFinishFirstPay";

    /// <summary>
    /// 刷新年底活动图标
    /// </summary>
    public const string RefreshNewYearActivityIcon = "RefreshNewYearActivityIcon";


    //活动面板-任务
    public const string SwitchActivityPanelModel = "ShowActivityPanel";
    public const string CreateActivityPanel = "CreateActivityPanel";
    /// <summary>
    /// The value is RefreshActivityPanel, which shares no text with the member name
    /// TaskDetailChanged.
    /// </summary>
    public const string TaskDetailChanged = "RefreshActivityPanel";

    //2v2
    public const string Goto2v2 = "Goto2v2";
    public const string GoToSelectRoom = "GoToSelectRoom";

    /// <summary>
    /// 生蛋节
    /// </summary>
    public const string ShowDoubleEggActPanel = "ShowDoubleEggActPanel";

    public const string RefreshDoubleEggSignInPanel = "RefreshDoubleEggSignInPanel";

    public const string RefreshDoubleEggGiftPanel = "RefreshDoubleEggGiftPanel";

    public const string ShowDoubleEggGiftsPanel = "ShowDoubleEggGiftsPanel";

    public const string UpdateMoney = "UpdateMoney";

    public const string SetFinishReward = "SetFinishReward";

    /// <summary>
    /// The value starts with a lowercase is, unlike the member name SetFinishLuckReceive.
    /// </summary>
    public const string SetFinishLuckReceive = "isFinishLuckReceive";

    public const string RefreshDailyLoginState = "RefreshDailyLoginState";


    public const string ResetTeachPop = "ResetTeachPop";

    public const string QuickStartCliSend = "QuickStartCliSend";

    /// <summary>
    /// Pairs by name with QuickStartCliSend above; the two values differ only by the Req prefix.
    /// </summary>
    public const string ReqQuickStartCliSend = "ReqQuickStartCliSend";
    public const string HandClickEvent = "HandClickEvent";

    public const string RefreshJxwMsg = "RefreshJxwMsg";
    public const string RefreshHallRecomRoom = "RefreshHallRecomRoom";
    public const string PlayPlayHandTween = "PlayPlayHandTween";
    public const string TicketCliCmd = "TicketCliCmd";
    public const string TicketChargeCliCmd = "TicketChargeCliCmd";
    //调试
    public const string AddLogScreen = "AddLogScreen";
    public const string UpdateDebugSeverUserId = "UpdateDebugSeverUserId";
    public const string TeachGuideFlyFx = "TeachGuideFlyFx";
    public const string SaveClientData = "SaveClientData";
    public const string GetClientData = "GetClientData";
    public const string HoverBtnInMainUI = "HoverBtnInMainUI";
    public const string QuitGameCheck = "QuitGameCheck";
    /// <summary>
    /// HideAct2v2Icon and ShowAct2v2Icon are a hide and show pair for the same icon.
    /// </summary>
    public const string HideAct2v2Icon = "HideAct2v2Icon";
    public const string ShowAct2v2Icon = "ShowAct2v2Icon";
    public const string NotifySchemeParamUpdate = "NotifySchemeParamUpdate";

    public const string ShowWorldChatPanel = "ShowWorldChatPanel";
    public const string HideWorldChatPanel = "HideWorldChatPanel";

    public const string speedUpNotice5 = "speedUpNotice5";
    //世界频道房间邀请进入房间
    public const string ReqEnter2V2RoomFromWorldChat = "ReqEnter2V2RoomFromWorldChat";

    /// <summary>
    /// 当前的背景换装
    /// </summary>
    public const string WearChangeBG = "WearChangeBG";

    //重连后，刷新玩家金币信息
    public const string ReconnectSuccess = "ReconnectSuccess";
    //进入游戏界面
    public const string EnterGameTable = "EnterGameTable";

    public const string HallActivityCliCmd = "HallActivityCliCmd";

    //玩家动态logout天数
    public const string GetUserLogoutSginCmd = "GetUserLogoutSginCmd";

    public const string SetChargeLevelMsg = "SetChargeLevelMsg";

    public const string HideTipsPlaying = "HideTipsPlaying";
}

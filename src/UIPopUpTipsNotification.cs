/*
 * Holds the notification names exchanged through the PureMVC facade for popup tips. Each value is
 * the same text as its constant's name, so the values stay distinct as long as the identifiers do.
 * Mediators list these names in ListNotificationInterests, and SendNotification carries them
 * together with an optional body.
 */
using System.Collections.Concurrent;
using PureMVC.Patterns.Proxy;
using LitJson;
using UnityEngine;
using PureMVC.Interfaces;

public class UIPopUpTipsNotification
{
    public const string ShowTipsPlaying = "ShowTipsPlaying";
    
    public const string HideTipsPlaying = "HideTipsPlaying";

    public const string ShowTipsLoading = "ShowTipsLoading";

    public const string HideTipsLoading = "HideTipsLoading";

    public const string ShowNotEnough = "ShowNotEnough";

    public const string DisableNotEnough = "DisableNotEnough";

    public const string ShowGoodLuck = "ShowGoodLuck";

    /// <summary>
    /// The mediator of UIGoodLuckPanel destroys that panel when it receives this name.
    /// </summary>
    public const string HideGoodLuck = "HideGoodLuck";

    /// <summary>
    /// Listened to by the mediator of UIDongShanPanel, which destroys that panel.
    /// </summary>
    public const string HideBankRupt = "HideBankRupt";

    public const string ShowRevenge = "ShowRevenge";

    public const string HideRevenge = "HideRevenge";

    public const string ShowDailyFreeGive = "ShowDailyFreeGive";

    /// <summary>
    /// Destroys UIDailyGivePanel; unlike GC_RECIVEDAILYGIVE, it does not enter a room.
    /// </summary>
    public const string HideDailyFreeGive = "HideDailyFreeGive";

    public const string ShowRoomLimit = "ShowRoomLimit";

    public const string ShowPrizeTips = "ShowPrizeTips";

    public const string HidePrizeTips = "HidePrizeTips";

    public const string ShowSystemTips = "ShowSystemTips";

    public const string ShowSystemNetworkTips = "ShowSystemNetworkTips";

    /// <summary>
    /// 系统的网络断开
    /// </summary>
    public const string HideSystemNetworkTips = "HideSystemNetworkTips";

    public const string ShowToastTips = "ShowToastTips";

    public const string HideToastTips = "HideToastTips";

    public const string ShowUserAgreeMent = "ShowUserAgreeMent";

    public const string HideUserAgreeMent = "HideUserAgreeMent";

    public const string TipsLoadingOnPauseCheck = "TipsLoadingOnPauseCheck";

    public const string EnQueuePaoMaDengMsg = "EnQueuePaoMaDengMsg";
    /// <summary>
    /// 进入世界频道走马灯消息
    /// </summary>
    public const string EnQueueWorldChannelMsg = "EnQueueWorldChannelMsg";

    public const string EnQueueGroupChannelMsg = "EnQueueGroupChannelMsg";
    
    public const string ShowPaoMaDeng = "ShowPaoMaDeng";

    public const string HidePaoMaDeng = "HidePaoMaDeng";

    public const string PopUpStopEvent = "PopUpStopEvent";

    public const string PopUpOpenEvent = "PopUpOpenEvent";

    /// <summary>
    /// The body must be a NoLossTipsData; the UIFanbenPanel mediator refills the open panel with
    /// it.
    /// </summary>
    public const string ShowNoLossPanel = "ShowNoLossPanel";

    public const string HideNoLossPanel = "HideNoLossPanel";
}

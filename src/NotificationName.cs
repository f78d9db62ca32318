/// <summary>
/// Notification names for PureMVC; each value is the name its senders and listeners use.
/// </summary>
public static class NotificationName
{
    /// <summary>
    /// AddPeakJubaopenMessage and AddSaveJubaopenMessage are separate names; like all values here,
    /// each is matched as an exact string against the listener's registration.
    /// </summary>
    public const string AddPeakJubaopenMessage = "AddPeakJubaopenMessage";
    public const string AddSaveJubaopenMessage = "AddSaveJubaopenMessage";
    public const string BackInFriendRoom = "BackInFriendRoom";
    public const string CloseAllWindow = "CloseAllWindow";
    public const string DeleteMJOpenly = "DeleteMJOpenly";
    public const string DisCardsOpenly = "DisCardsOpenly";
    /// <summary>
    /// EndTableGame has the same value as NotificationConst.EndTableGame,
    /// MagicTableProxy.TableNotification.EndTableGame and Notifications.EndTableGame, so all four
    /// constants name one notification.
    /// </summary>
    public const string EndTableGame = "EndTableGame";
    public const string GameOver = "GameOver";
    /// <summary>
    /// HandAction is the same string as NotificationConstant.HandAction.
    /// </summary>
    public const string HandAction = "HandAction";
    public const string HideAllArrow = "HideAllArrow";
    public const string HideClientTips = "HideClientTips";
    public const string HideJuBaoPenGetMorePanel = "HideJuBaoPenGetMorePanel";
    public const string HideTingInfo = "HideTingInfo";
    public const string HideTips = "HideTips";
    public const string HideUITilesPanel = "HideUITilesPanel";
    /// <summary>
    /// HuPos is the same string as NotifyName.HuPos.
    /// </summary>
    public const string HuPos = "HuPos";
    /// <summary>
    /// native_login_failed and native_login_success are lower case with underscores; the value must
    /// be sent exactly so.
    /// </summary>
    public const string native_login_failed = "native_login_failed";
    public const string native_login_success = "native_login_success";
    public const string OutToMainUI = "OutToMainUI";
    public const string PlayHandChupai = "PlayHandChupai";
    public const string PutChickenFactorTiles = "PutChickenFactorTiles";
    public const string QuitTableCheck = "QuitTableCheck";
    public const string RefreshAllChickenMjs = "RefreshAllChickenMjs";
    /// <summary>
    /// ReFreshFocusState has a capital F in the middle, and a sender spelling it Refresh would use
    /// a different string and so name a different notification.
    /// </summary>
    public const string ReFreshFocusState = "ReFreshFocusState";
    public const string RefreshHuInfoHeight = "RefreshHuInfoHeight";
    public const string RefreshJuBaoPen = "RefreshJuBaoPen";
    public const string RefreshJuBaoPenBySelf = "RefreshJuBaoPenBySelf";
    /// <summary>
    /// RefreshLastMJ equals Notice.RefreshLastMJ, RoundResult equals NotificationConst.RoundResult,
    /// and ShowTips and TransferToHallRoom below equal PureMVCTypeDef.ST_SHOW_TIPS and
    /// NotiConst.TransferToHallRoom.
    /// </summary>
    public const string RefreshLastMJ = "RefreshLastMJ";
    public const string RefreshOpenlyChickenTile = "RefreshOpenlyChickenTile";
    public const string ResetOpenlyMj = "ResetOpenlyMj";
    public const string RoundResult = "RoundResult";
    public const string ShowClientTips = "ShowClientTips";
    public const string ShowEnterBtnIncreaseAnim = "ShowEnterBtnIncreaseAnim";
    public const string ShowJuBaoPenBuyPanel = "ShowJuBaoPenBuyPanel";
    public const string ShowJuBaoPenGetMorePanel = "ShowJuBaoPenGetMorePanel";
    public const string ShowJuBaoPenPanelBefore = "ShowJuBaoPenPanelBefore";
    public const string ShowOptionInfo = "ShowOptionInfo";
    public const string ShowTeachTips = "ShowTeachTips";
    public const string ShowTingInfo = "ShowTingInfo";
    public const string ShowTips = "ShowTips";
    public const string ShowUITilesPanel = "ShowUITilesPanel";
    public const string TransferToHallRoom = "TransferToHallRoom";
    public const string XueZhanWin = "XueZhanWin";
}

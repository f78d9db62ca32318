/// <summary>
/// Notification names that OwnMJMediator listens for; each value is the name its senders use.
/// </summary>
public static class NotificationConstant
{
    /// <summary>
    /// Each value is compared as an exact string, so a listener only hears a sender whose name
    /// matches in every character and in case; several values here also appear in NamesDefine,
    /// NotificationName and Notifications, and changing one copy alone parts the sender from the
    /// listener.
    /// </summary>
    public const string ArrangeInsertMJ = "ArrangeInsertMJ";
    /// <summary>
    /// ArrangeMJ, ArrangeInsertMJ and TwoVsTwoArrangeMJ are three distinct names, so registering
    /// for one does not deliver the others.
    /// </summary>
    public const string ArrangeMJ = "ArrangeMJ";
    /// <summary>
    /// Cancle_ting keeps the spelling its senders use; the value, not the member name, is what has
    /// to match.
    /// </summary>
    public const string Cancle_ting = "Cancle_ting";
    public const string CenterOwnMjPosi = "CenterOwnMjPosi";
    public const string ChangeOtherTiles = "ChangeOtherTiles";
    public const string ChangeSelfTiles = "ChangeSelfTiles";
    public const string ChangeToNearCamera = "ChangeToNearCamera";
    public const string Choose_ting = "Choose_ting";
    public const string ClearSelectedCard = "ClearSelectedCard";
    public const string CountOneMjLenRatio = "CountOneMjLenRatio";
    public const string DeleteMJCount = "DeleteMJCount";
    public const string DeleteOwnHuaCard = "DeleteOwnHuaCard";
    public const string DeleteOwnOneCard = "DeleteOwnOneCard";
    public const string DingQueGrayCard = "DingQueGrayCard";
    public const string DrawFlowersMJs = "DrawFlowersMJs";
    public const string DrawMJ = "DrawMJ";
    public const string DrawMJs = "DrawMJs";
    public const string EndHSZ = "EndHSZ";
    public const string FaPaiOwn = "FaPaiOwn";
    public const string GetSelfOwnMJInfoList = "GetSelfOwnMJInfoList";
    /// <summary>
    /// HandAction is also the value of NotificationName.HandAction.
    /// </summary>
    public const string HandAction = "HandAction";
    public const string HideSelfDragFingerOption = "HideSelfDragFingerOption";
    public const string HuHideOwnCard = "HuHideOwnCard";
    public const string HuOwnCamera = "HuOwnCamera";
    public const string InitTwoVsTwoHandler = "InitTwoVsTwoHandler";
    public const string MutilDeleteOwnHuaCard = "MutilDeleteOwnHuaCard";
    public const string NotifyDingQue = "NotifyDingQue";
    public const string NotifyResetFriendHandlerTiles = "NotifyResetFriendHandlerTiles";
    /// <summary>
    /// PlayAinmAfterFaPaiOwn is matched by its value as written, like every name here.
    /// </summary>
    public const string PlayAinmAfterFaPaiOwn = "PlayAinmAfterFaPaiOwn";
    public const string PlayHandMoPai = "PlayHandMoPai";
    public const string PushCard = "PushCard";
    public const string PutDownCard = "PutDownCard";
    /// <summary>
    /// RefreshAllChickenMjs also appears in NotificationName with the same value, and DeleteMJCount
    /// and RefreshRemainCount in Notifications, so these are shared names rather than private to
    /// one mediator.
    /// </summary>
    public const string RefreshAllChickenMjs = "RefreshAllChickenMjs";
    public const string RefreshLaiziHandMJ = "RefreshLaiziHandMJ";
    public const string RefreshRemainCount = "RefreshRemainCount";
    public const string ResetFriendHandlerTiles = "ResetFriendHandlerTiles";
    public const string ResetOwnCamera = "ResetOwnCamera";
    public const string ResetOwnMJMat = "ResetOwnMJMat";
    public const string RoundResultChangeOtherTiles = "RoundResultChangeOtherTiles";
    public const string SetAllMjClickStatus = "SetAllMjClickStatus";
    public const string SetCanClickMJ = "SetCanClickMJ";
    public const string SetHuanPaiLimitState = "SetHuanPaiLimitState";
    public const string SetIsAskAbsenceState = "SetIsAskAbsenceState";
    public const string SetIsHuanPaiOverState = "SetIsHuanPaiOverState";
    public const string SetIsHuanPaiState = "SetIsHuanPaiState";
    public const string SetMultiPlayerWinStatus = "SetMultiPlayerWinStatus";
    public const string SetTingStatus = "SetTingStatus";
    public const string SetWinStatus = "SetWinStatus";
    public const string ShowDingQue = "ShowDingQue";
    public const string SortMj = "SortMj";
    public const string StandUpTiles = "StandUpTiles";
    public const string StartHSZ = "StartHSZ";
    public const string TingMingPaiMj = "TingMingPaiMj";
    public const string TingMj = "TingMj";
    /// <summary>
    /// Being const, each value is copied into every caller when compiled, so a changed value only
    /// takes effect in code rebuilt against it.
    /// </summary>
    public const string TwoVsTwoArrangeMJ = "TwoVsTwoArrangeMJ";
}

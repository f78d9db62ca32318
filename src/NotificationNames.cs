/// <summary>
/// Notification names that Room2v2UIMediator listens for and sends.
/// </summary>
public static class NotificationNames
{
    /// <summary>
    /// No value here repeats a name in the other notification classes shown, so these names connect
    /// only senders and listeners that use this class or the same literal strings.
    /// </summary>
    public const string CancelEnterRoom = "CancelEnterRoom";
    public const string EnterGame = "EnterGame";
    public const string GetLockReturn = "GetLockReturn";
    public const string HideChatList = "HideChatList";
    public const string HideDuiJuPanel = "HideDuiJuPanel";
    public const string HideQuickChat = "HideQuickChat";
    public const string NotifySchemeParamUpdate = "NotifySchemeParamUpdate";
    public const string RefreshDaily = "RefreshDaily";
    public const string RefreshRoom2v2List = "RefreshRoom2v2List";
    public const string RefreshRoom2v2MemberInfo = "RefreshRoom2v2MemberInfo";
    public const string RefreshSelectRoomItem = "RefreshSelectRoomItem";
    public const string ReqEnterGame = "ReqEnterGame";
    /// <summary>
    /// RequestEnter2v2Room differs from PureMVCTypeDef.RequestReady2v2Room and from ReqEnterGame,
    /// so each is heard only by its own registration.
    /// </summary>
    public const string RequestEnter2v2Room = "RequestEnter2v2Room";
    public const string Reset2v2Teach = "Reset2v2Teach";
    public const string Room2v2BackToMain = "Room2v2BackToMain";
    public const string Room2v2Chat = "Room2v2Chat";
    public const string Room2v2MemberLeave = "Room2v2MemberLeave";
    public const string Room2v2MemberReadyStateChange = "Room2v2MemberReadyStateChange";
    public const string SendInviteFriend = "SendInviteFriend";
    /// <summary>
    /// ShowChatList and HideChatList, and ShowQuickChat and HideQuickChat, are separate names: a
    /// listener must register for each of a pair to receive both.
    /// </summary>
    public const string ShowChatList = "ShowChatList";
    public const string ShowQuickChat = "ShowQuickChat";
    public const string TeachPopRoom2v2UI = "TeachPopRoom2v2UI";
    public const string WearChangeBG = "WearChangeBG";
}

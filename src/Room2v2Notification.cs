/// <summary>
/// Collects the string names of the PureMVC notifications exchanged by the 2v2 room code;
/// Room2v2SvrCmd sends several of them, such as Room2v2MemberLeave, RefreshRoom2v2MemberInfo,
/// Room2v2Chat, RefreshSelectRoomItem and RefreshUserRecord.
/// </summary>
public class Room2v2Notification
{
	public const string RequestEnter2v2Room  = "RequestEnter2v2Room";
	public const string RequestLeave2v2Room  = "RequestLeave2v2Room";
	public const string RequestCheckGroupId  = "RequestCheckGroupId";
	public const string RequestChat2v2Room  = "RequestChat2v2Room";
	public const string RequestReady2v2Room  = "RequestReady2v2Room";
	public const string RequestChangeRoom2v2Room  = "RequestChangeRoom2v2Room";
	public const string RequestTeamUp2v2Room = "RequestTeamUp2v2Room";
	
	public const string InitRoom2v2Right  = "InitRoom2v2Right";
	public const string RefreshRoom2v2MemberInfo  = "RefreshRoom2v2MemberInfo";
	public const string Room2v2MemberLeave  = "Room2v2MemberLeave";
	public const string Room2v2MemberReadyStateChange  = "Room2v2MemberReadyStateChange";
	public const string Room2v2Chat  = "Room2v2Chat";
	/// <summary>
	/// Spelled ReqeustAudioFinish in both name and value, so registrations must match it exactly.
	/// </summary>
	public const string ReqeustAudioFinish = "ReqeustAudioFinish";
	public const string RefreshSelectRoomItem = "RefreshSelectRoomItem";
	public const string RefreshRoom2v2List = "RefreshRoom2v2List";
	/// <summary>
	/// The value is "Room2v2Volumn", not the field name, so a listener registered by string must
	/// use that value.
	/// </summary>
	public const string RefreshRoom2v2Volumn = "Room2v2Volumn";

	public const string ShowQuickChat = "ShowQuickChat";
	public const string ShowChatList = "ShowChatList";
	public const string HideChatList = "HideChatList";
	public const string HideQuickChat = "HideQuickChat";
	public const string HideDuiJuPanel = "HideDuiJuPanel";
	public const string ShowDuiJuPanel = "ShowDuiJuPanel";
	public const string Room2v2EnterGame = "Room2v2EnterGame";
	public const string ReqTableRecord = "ReqTableRecord";
	public const string RefreshUserRecord = "RefreshUserRecord";
	/// <summary>
	/// Sent by Room2v2SvrCmd.EnterAction after a nonzero errCode, with the whole result as the
	/// body; the success notification carries no body.
	/// </summary>
	public const string NotifyRoom2v2GroupIdError = "NotifyRoom2v2GroupIdError";
	public const string NotifyRoom2v2GroupIdSuccess = "NotifyRoom2v2GroupIdSuccess";
	public const string HideDrumpUpPanel  = "HideDrumpUpPanel";
	public const string ShowDrumpUpPanel  = "ShowDrumpUpPanel";
	
	public const string WaitMainStateChange = "WaitMainStateChange";
	public const string Reset2v2Teach = "Reset2v2Teach";
}

/// <summary>
/// Notification names used by the gift and free-gift panels; each value is the name the command or listener is registered under.
/// </summary>
public static class PureMVCTypeDef
{
    public const string CG_QUICKSTART = "QuickStartCliSend";
    public const string GC_RECIVEDAILYGIVE = "ReceiveDailyGiveSuccess";
    public const string RequestReady2v2Room = "RequestReady2v2Room";
    public const string ST_CHARGEDQUIT = "ChargedQuit";
    public const string ST_SHOW_TIPS = "ShowTips";
}

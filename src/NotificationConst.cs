/// <summary>
/// Notification names for PureMVC; each value is the name its senders and listeners use. The MSG_ names carry the names their other side spells.
/// </summary>
public static class NotificationConst
{
    public const string ChargeFail = "ChargeFail";
    public const string ChargeSucc = "ChargeSucc";
    public const string ChargingInTable = "ChargingInTable";
    public const string ClosePanel = "ClosePanel";
    public const string EndTableGame = "EndTableGame";
    public const string HideChiChoose = "HideChiChoose";
    public const string HideGangChoose = "HideGangChoose";
    public const string MSG_Room2v2Volumn = "Room2v2Volumn";
    public const string MSG_SENDTABLECHAT = "sendTableChat";
    public const string MSG_SHOWAUDIOCONTENT = "ShowAudioContent";
    public const string MSG_ShowYuYinKuang = "ShowYuYinKuang";
    public const string MSG_ShowZhuoJiAnim = "ShowZhuoJiAnim";
    public const string OptionComplete = "OptionComplete";
    public const string RefreshResultData = "RefreshResultData";
    public const string RoundResult = "RoundResult";
    public const string Send_chi = "Send_chi";
    public const string Send_gang = "Send_gang";
    public const string Send_guo = "Send_guo";
    public const string ShowAllTile = "ShowAllTile";
    public const string ShowChiChoose = "ShowChiChoose";
    public const string ShowGangChoose = "ShowGangChoose";
}

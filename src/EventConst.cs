/// <summary>
/// Notification names for the tile-choice and trustee panels.
/// </summary>
public static class EventConst
{
    /// <summary>
    /// CannelTuoGuan, RoundResult and SendTuoGuan hold the same strings as the EventDefine
    /// constants of those names, so both classes name one notification each. A change to any of
    /// these values has to be made in both classes.
    /// </summary>
    public const string CannelTuoGuan = "CannelTuoGuan";
    public const string EndHSZ = "EndHSZ";
    public const string HideUserChoice = "HideUserChoice";
    public const string NotifyUserAleadyChoice = "NotifyUserAleadyChoice";
    public const string PreSureHSZTiles = "PreSureHSZTiles";
    public const string Refresh2v2SelfChooiceTiles = "Refresh2v2SelfChooiceTiles";
    public const string RefreshBtnChooiceStatus = "RefreshBtnChooiceStatus";
    public const string RefreshUserRecommendChoiceInfo = "RefreshUserRecommendChoiceInfo";
    public const string RoundResult = "RoundResult";
    public const string Send_pre_huanPai = "Send_pre_huanPai";
    public const string SendTuoGuan = "SendTuoGuan";
    public const string ShowTuoGuan = "ShowTuoGuan";
    public const string ShowUserChoice = "ShowUserChoice";
    public const string SyncChooseTime = "SyncChooseTime";
}

/// <summary>
/// Names of the immediate notifications sent by the 2v2 xueliu server commands.
/// </summary>
public static class NamesDefine
{
    /// <summary>
    /// Eight of these values, ArrangeMJ, DeleteOwnOneCard, DingQueGrayCard, DrawMJs,
    /// InitTwoVsTwoHandler, SetCanClickMJ and both SetIsHuanPai names, are the same strings as in
    /// NotificationConstant, so a notification sent under either constant reaches listeners
    /// registered under the other.
    /// </summary>
    public const string AddCardExchange = "AddCardExchange";
    public const string ArrangeMJ = "ArrangeMJ";
    public const string DeleteOwnOneCard = "DeleteOwnOneCard";
    /// <summary>
    /// DingQueComplete is also the value of Notifications.DingQueComplete.
    /// </summary>
    public const string DingQueComplete = "DingQueComplete";
    public const string DingQueGrayCard = "DingQueGrayCard";
    public const string DrawMJs = "DrawMJs";
    public const string HideHuInfoBtn = "HideHuInfoBtn";
    public const string HSZComplete = "HSZComplete";
    public const string InitTwoVsTwoHandler = "InitTwoVsTwoHandler";
    public const string RefreshFriendHuInfo = "RefreshFriendHuInfo";
    public const string RefreshHuInfo = "RefreshHuInfo";
    public const string SetCanClickMJ = "SetCanClickMJ";
    public const string SetIsHuanPaiOverState = "SetIsHuanPaiOverState";
    public const string SetIsHuanPaiState = "SetIsHuanPaiState";
    public const string UserChoiceComplete = "UserChoiceComplete";
}

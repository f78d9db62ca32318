/// <summary>
/// Notification names about the players shown at the table.
/// </summary>
public static class UIPlayerStatusNotification
{
    public const string HoverBtnInGameTable = "HoverBtnInGameTable";
    public const string RefreshUserStatusTxt = "RefreshUserStatusTxt";
    public const string ShowSomeButton = "ShowSomeButton";
}

/// <summary>
/// Notification names of the bonus and double-egg activity panels.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Each value spells its constant's name, and a notification is matched by the string alone. A
    /// sender using the literal text and a listener using the constant reach the same handler.
    /// </summary>
    public const string CreateActivityPanel = "CreateActivityPanel";
    public const string QueryDailyGive = "QueryDailyGive";
    public const string RefreshActivityPanel = "RefreshActivityPanel";
    public const string RefreshDaily = "RefreshDaily";
    public const string RefreshDoubleEggGiftPanel = "RefreshDoubleEggGiftPanel";
    public const string RefreshDoubleEggSignInPanel = "RefreshDoubleEggSignInPanel";
    public const string RefreshLuck = "RefreshLuck";
    public const string ShowDoubleEggActPanel = "ShowDoubleEggActPanel";
    public const string ShowDoubleEggGiftsPanel = "ShowDoubleEggGiftsPanel";
}

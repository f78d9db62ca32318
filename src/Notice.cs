/// <summary>
/// Notification names of the hu and last-tile effects.
/// </summary>
public static class Notice
{
    public const string RefreshHuMJ = "RefreshHuMJ";
    public const string RefreshLastMJ = "RefreshLastMJ";
}

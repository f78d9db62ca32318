/// <summary>
/// Two event names, each value prefixed with ShakeAward, unlike its member.
/// </summary>
public static class ShakeAwardNotification
{
    public const string RequestAward = "ShakeAwardRequestAward";
    public const string RequestStatus = "ShakeAwardRequestStatus";
}

/// <summary>
/// Notification name constants for the VIP code. VIPProxy sends RequestState, and the response
/// command sends UpdateRedPointSystem.
/// </summary>
public class VIPNotification
{
    public const string RequestState = "VIPRequestState";
    public const string RequestAward = "VIPRequestAward";
    public const string HasCreatedVIPPanel = "VIPHasCreatedVIPPanel";
    public const string BuildRedPointTree = "VIPTestRedPoint";
    public const string UpdateRedPointSystem = "VIPUpdateRedPointSystem";
}

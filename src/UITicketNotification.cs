/// <summary>
/// Notification names shared by the ticket panels and mediators. Each constant's value equals its
/// own name, so string literals with the same text match too.
/// </summary>
public class UITicketNotification
{
    public const string RefreshItems = "RefreshItems";
    public const string RefreshLed = "RefreshLed";
    public const string RefrestHistory = "RefrestHistory";
    public const string RefrestTask = "RefrestTask";
    public const string ShowChargePop = "ShowChargePop";
    public const string ShowHistoryPop = "ShowHistoryPop";
    public const string ShowAddPop = "ShowAddPop";

    public const string ExchangeTicketSuccess = "ExchangeTicketSuccess";
    public const string ExchangeTicketFailed = "ExchangeTicketFailed";
}

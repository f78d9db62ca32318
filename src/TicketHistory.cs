/// <summary>
/// Holds one exchange record row; UITicketRecordPanel renders it, and state maps to
/// TicketChargeState text.
/// </summary>
public class TicketHistory
{
    public string giftName;
    public int ticketNumner;
    public int state;
    public string itemId;
    public string timeText;
}

/// <summary>
/// Holds a single task item id as a string.
/// </summary>
public class TicketTask
{
    public string itemid;
}

/// <summary>
/// Result of one behaviour-tree tick.
/// </summary>
public enum BTState
{
    Running,
    Success,
    Failure,
}

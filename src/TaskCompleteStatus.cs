/// <summary>
/// TaskCompleteDetail.status values the red-point systems test: 1 claimable, 2 claimed.
/// </summary>
public enum TaskCompleteStatus
{
    Able = 1,
    Completed = 2,
}

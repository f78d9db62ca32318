/// <summary>
/// A task's status as the server sends it (TaskCompleteDetail.status): 0 in progress, 1 done and
/// claimable, 2 claimed; the screens use their own names for these. HaveNotTask marks a survey
/// reward with no task yet.
/// </summary>
public enum TaskStatus
{
    HaveNotTask = -1,
    NotFinish = 0,
    UnFinish = 0,
    DOING = 0,
    Reading = 0,
    TaskNotDone = 0,
    Finish = 1,
    FINISH = 1,
    Get = 1,
    TaskDone = 1,
    FinishAndGetReward = 2,
    RECIVED = 2,
    Received = 2,
    TaskReceived = 2,
}

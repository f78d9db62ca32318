/// <summary>
/// Checks run on quitting; NULL is 0 and the rest count up from 1.
/// </summary>
public enum QuitCheckType
{
    NULL = 0,
    freeGive,
    loginBag,
    dailyDou,
    task,
    luckPanel,
    activityBag,
    littleTaskInTable,
}

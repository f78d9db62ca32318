/// <summary>
/// Restarts the countdown with the server timeout and isYellow set, through the same CountTimeDown
/// notification the chi command uses.
/// </summary>
public class notifyTimeOutSvrCmd : BaseGameSvrCmd
{
    protected override void ExecuteStep()
    {
        ResetCountDownTime();
    }

    protected virtual void ResetCountDownTime()
    {
        CountDownData data = new CountDownData();
        data.time = mResult["timeout"].ToInt32();
        data.isYellow = true;
        AddTransNotify("CountTimeDown", data, null);
    }
}

/// <summary>
/// Queues a gang effect on the gang's seat by gang type: type 0 plays AngGanRainFX, type 1 plays
/// MingGanWindFX, and type 2 plays MingGanWindFX only when isGrab is false.
/// </summary>
public class Tuidaohu_GangSvrCmd : gangSvrCmd
{ 
    protected override void PlayGangFx()
    {
        if (mGangMJData == null)
        {
            return;
        }

        // 暗杠
        if (mGangMJData.type == 0)
        {
            AddTransNotify("AngGanRainFX", mGangMJData.localSeatId);
        }
        // 明杠
        else if (mGangMJData.type == 1)
        {
            AddTransNotify("MingGanWindFX", mGangMJData.localSeatId);
        }
        // 补杠发生在他人补杠的时候才有
        else if (mGangMJData.type == 2 && !mGangMJData.isGrab)
        {
            AddTransNotify("MingGanWindFX", mGangMJData.localSeatId);

        }
    }

}

/// <summary>
/// Picks the kong effect by type: type 0 queues the rain effect, and type 1 or a non-grabbed type 2
/// queues the wind effect. Null data, a grabbed type 2, or any other type plays nothing.
/// </summary>
public class guangdong_gangSvrCmd : gangSvrCmd
{
    protected override void PlayGangFx()
    {
        if (mGangMJData == null)
        {
            return;
        }
        if (mGangMJData.type == 0)
        {
            AddTransNotify("AngGanRainFX", mGangMJData.localSeatId);
        }
        else if (mGangMJData.type == 1)
        {
            AddTransNotify("MingGanWindFX", mGangMJData.localSeatId);
        }
        else if (mGangMJData.type == 2 && !mGangMJData.isGrab)
        {
            AddTransNotify("MingGanWindFX", mGangMJData.localSeatId);
        }
    }
}

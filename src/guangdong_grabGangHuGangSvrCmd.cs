/// <summary>
/// Grab-kong variant with the same mapping: type 0 gives rain, type 1 or a non-grabbed type 2 gives
/// wind, and anything else gives no effect.
/// </summary>
public class guangdong_grabGangHuGangSvrCmd : grabGangHuGangSvrCmd
{
    protected override void PlayGangFx()
    {
        if (m_gangMJData.type == 0)
        {
            AddTransNotify("AngGanRainFX", m_gangMJData.localSeatId);
        }
        else if (m_gangMJData.type == 1)
        {
            AddTransNotify("MingGanWindFX", m_gangMJData.localSeatId);
        }
        else if (m_gangMJData.type == 2 && !m_gangMJData.isGrab)
        {
            AddTransNotify("MingGanWindFX", m_gangMJData.localSeatId);
        }
    }
}

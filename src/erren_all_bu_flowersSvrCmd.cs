/*
 * After a flower replacement round, offers the local player ting and hu options. Both steps stop
 * early when m_selfPlayInfo is null.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class erren_all_bu_flowersSvrCmd : all_bu_flowerSvrCmd
{
    protected override void DoTingAction() 
    {
        if (m_selfPlayInfo == null)
            return;

        // The ting option comes from the whole server result, while the hu option below is read
        // from the player's own info.
        OptionData optionData = SvrFieldUtility.HandleTingPaiOperate(mResult);
        if (optionData != null)
        {
            AddTransNotify("ShowOption", optionData);
        }
    }

    protected override void DoHuAction()
    {
        if (m_selfPlayInfo == null)
            return;
        OptionData optionData = SvrFieldUtility.GetHuActionData(m_selfPlayInfo, "win_tile");
        
        if (optionData != null)
        {
            // The hu option becomes guohu when guo_hu_rate exceeds 1 and ting is confirmed.
            // Otherwise it keeps the type that GetHuActionData set.
            if (mGameTableProxy.GetGameTableData.guo_hu_rate > 1 && mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing)
                optionData.optionType = "guohu";
            AddTransNotify("ShowOption", optionData);
        }
    }
    
}

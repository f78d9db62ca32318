/*
 * Stores the hu-tile info parsed from a play message when the message concerns the own seat or the
 * teammate, and toggles the hu-info button. GetTeamMateTingResult turns fellow_ting_result into
 * the teammate's HuPaiInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns;

public class xueliu2v2_playSvrCmd : playSvrCmd
{
    protected override void SaveWillHuInfo()
    {
        // isSelf covers the own seat and SeatType.duijia covers the teammate. Plays by other seats
        // leave the stored info unchanged.
        if (isSelf || mGameTableProxy.CheakSeatType(mResult["seatId"].ToInt32()) == SeatType.duijia)
        {
            int scoreFan = mGameTableProxy.GetGameTableData.max_fan;
            HuPaiInfo selfHuPaiInfo = SvrFieldUtility.GetTingResultData(mResult, scoreFan);
            HuPaiInfo otherHuPaiInfo = GetTeamMateTingResult(mResult);
            // The assignment is queued. The null check below therefore reads the values
            // from this message directly.
            AddImmediateNotify(() =>
            {
                mGameTableProxy.GetGameTableData.huPaiInfo = selfHuPaiInfo;
                
               mGameTableProxy.GetGameTableData.friendHuPaiInfo = otherHuPaiInfo;
            });
            // The button shows when either side has info. RefreshHuInfo can then receive a null
            // own value when only the teammate has info.
            if (selfHuPaiInfo != null || otherHuPaiInfo != null)
            {
                AddImmediateNotify(NamesDefine.HideHuInfoBtn, true);
                AddImmediateNotify(NamesDefine.RefreshHuInfo, selfHuPaiInfo);
                AddImmediateNotify(NamesDefine.RefreshFriendHuInfo,otherHuPaiInfo);
            }
            else
            {
                AddImmediateNotify(NamesDefine.HideHuInfoBtn, false);
            }
        }
    }

    private HuPaiInfo GetTeamMateTingResult(JsonData result)
    {
        JsonData ting_result = result["fellow_ting_result"];

        HuPaiInfo hpi = null;

        // An absent field gives null. An empty array gives a HuPaiInfo with no details, which
        // SaveWillHuInfo still treats as present.
        if (ting_result != null)
        {
            hpi = new HuPaiInfo();
            hpi.hupaiDetails = new List<HupaiDetail>();
            for (int i = 0; i < ting_result.Count; i++)
            {
                HupaiDetail hpd = new HupaiDetail();
                // Only the first three values of each entry are kept, in order.
                hpd.huData.Add(ting_result[i][0].ToInt32());
                hpd.huData.Add(ting_result[i][1].ToInt32());
                hpd.huData.Add(ting_result[i][2].ToInt32());
                hpi.hupaiDetails.Add(hpd);
            }
        }

        return hpi;
    }
}

/*
 * Chi handling for this mode. The ting step shows the option panel when SvrFieldUtility derives
 * ting options from the result. The chi display step sends the chi tiles from the pattern array
 * and the index of the claimed tile among them. It then re-sorts the chi player's hand in
 * recommended order.
 */
using System.Collections.Generic;
using UnityEngine;

using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

public class dazhong_chiSvrCmd : chiSvrCmd
{
    protected override void DoTingOperate()
    {
        var optData = SvrFieldUtility.HandleTingPaiOperate(mResult);
        if (optData != null)
        {
            AddTransNotify("ShowOption", optData);
        }
    }

    protected override void PlayChiMJ()
    {
        // flipData stays empty when the result has no pattern array, and GetChiFlipId then
        // receives that empty list.
        List<int> flipData = new List<int>();
        if (mResult["pattern"] != null)
        {
            for (int i = 0; i < mResult["pattern"].Count; i++)
            {
                flipData.Add(mResult["pattern"][i].ToInt32());
            }
        }

        ChiMJData chiMjNotifyBody = new ChiMJData();
        chiMjNotifyBody.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        chiMjNotifyBody.flipIndex = GameTableProxy.GetChiFlipId(mResult["tile"].ToInt32(), flipData);
        chiMjNotifyBody.mjList = new List<int>();
        for (int i = 0; i < mResult["pattern"].Count; i++)
        {
            chiMjNotifyBody.mjList.Add(mResult["pattern"][i].ToInt32());
        }
        AddTransNotify("ChiMJ", chiMjNotifyBody);

        var ownDataNotifyBody = new DisCardsOwnData();
        ownDataNotifyBody.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        // No index list is passed here; only the recommended-sort flag is set for the arrange
        // request.
        ownDataNotifyBody.mjIndexList = null;
        ownDataNotifyBody.isRecommendSort = true;
        AddTransNotify("ArrangeMJ", ownDataNotifyBody);
    }
}

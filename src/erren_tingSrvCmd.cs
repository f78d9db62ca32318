/*
 * After the base ting step, reveals every other seat's hand when the local player declared ting
 * and the result holds all_standup_tiles. For each such seat it copies the tile array and queues,
 * in order, a tile replacement, the unganged display, the ting open-hand display and a wall alpha
 * change for that seat's view position.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using LitJson;

public class erren_tingSrvCmd : tingSvrCmd
{

    protected sealed override void ExecuteStep()
    {
        base.ExecuteStep();
        OtherPlayerMingAfterTing();
    }

    private void OtherPlayerMingAfterTing()
    {
        JsonData allHand = mResult["all_standup_tiles"];

        if (mIsSelf && allHand != null)
        {
            for (int i = 0; i < allHand.Count; i++)
            {
                // The array index is taken as the server seat id, so the local seat's own entry is
                // skipped.
                if (i != mGameTableProxy.GetGameTableData.selfSeatId)
                {
                    MJInHandData data = new MJInHandData();
                    int viewSeatId = mGameTableProxy.GetViewPos(i);

                    List<int> mjHands = new List<int>();
                    JsonData handTiles = allHand[i];
                    for (int j = 0; j < handTiles.Count; j++)
                    {
                        mjHands.Add(handTiles[j].ToInt32());
                    }
                    data.localSeat = viewSeatId;
                    data.mjData = mjHands;

                    AddTransNotify("ChangeOtherTiles", data);
                    AddTransNotify("ShowUnGangMJ", viewSeatId);

                    AddTransNotify("TingMingPaiMj", data);
                    // The wall notice gets the view seat minus one, so view seat 2 sends 1.
                    AddTransNotify("SetWallMJToAlpha", viewSeatId - 1);
                }
            }
        }
    }
}

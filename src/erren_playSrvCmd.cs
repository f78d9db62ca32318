/*
 * Handles a discard in the two-player variant. After the base table state, it re-enables clicks on
 * all tiles. It then reconciles the tile dropped locally with the tile the server reports, and
 * offers hu or ting options built from the server result.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class erren_playSrvCmd : playSvrCmd
{
    protected override void SetTableState()
    {
        base.SetTableState();
        AddTransNotify("SetAllMjClickStatus", true);
    }

    protected override bool DoErrorCorrectDrawMj()
    {
        // For the local player, clears tile focus and compares the server tile with lastDropMJV. A
        // match returns true and only queues a reset of lastDropMJV to -1. A mismatch undoes the
        // local drop: it removes that tile from the open area, draws it back into the hand without
        // animation, re-sorts the hand, resets lastDropMJV and returns false.
        if (isSelf)
        {
            ReFreshMJState mjState = new ReFreshMJState();
            mjState.mjV = -1;
            mjState.focus = false;
            AddImmediateNotify("ReFreshFocusState", mjState);
            int lastDropMjV = mGameTableProxy.GetGameTableData.lastDropMJV;
            // When lastDropMJV is 0 or less, clicking is disabled and, unless ting is confirmed,
            // the pending ting choice is cancelled.
            if (lastDropMjV > 0)
            {
                // Example: a local drop of 5 with a server tile of 5 returns true, while a server
                // tile of 7 puts the 5 back into the hand.
                if (mResult["tile"].ToInt32() == lastDropMjV)
                {
                    AddImmediateNotify(() =>
                    {
                        mGameTableProxy.GetGameTableData.lastDropMJV = -1;
                    });
                    return true;
                }
                HandGesData handData = new HandGesData();
                handData.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
                AddTransNotify("UnRegisterAllAnimCallBack", handData);
                int valueMajong = lastDropMjV;

                HandMJData data = new HandMJData();
                data.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
                data.mjV = valueMajong;
                AddTransNotify("DeleteMJOpenly", data);

                HandMJData data1 = new HandMJData();
                data1.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
                data1.mjV = valueMajong;
                data1.isAnim = false;
                data1.remainCount = mResult["remained_count"].ToInt32();
                AddTransNotify("DrawMJ", data1);

                DisCardsOwnData disData = new DisCardsOwnData();
                disData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
                disData.isRecommendSort = true;
                AddTransNotify("ArrangeMJ", disData);

                AddImmediateNotify(() =>
                {
                    mGameTableProxy.GetGameTableData.lastDropMJV = -1;
                });

            }
            else
            {
                AddImmediateNotify("SetCanClickMJ", false);

                if (!mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing)
                {
                    //undo  confirm
                    AddTransNotify("Cancle_ting");
                }
            }
        }
        return false;
    }

    protected override void DoHuOperate()
    {
        OptionData optionData = null;
        // A hu option is offered only when win_degree is present and the local player has not
        // already won. It becomes guohu when guo_hu_rate exceeds 1 and ting is confirmed, and it
        // carries the server tile as its only value.
        if (mResult["win_degree"] != null && mGameTableProxy.GetSelfPlayerState != PlayerState.Win)
        {
            optionData = new OptionData();
            optionData.optionType = "hu";
            if (mGameTableProxy.GetGameTableData.guo_hu_rate > 1 && mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing)
                optionData.optionType = "guohu";
            optionData.mjValue = new List<int>();
            optionData.mjValue.Add(mResult["tile"].ToInt32());

            if (mResult["can_pass"] != null)
            {
                // When can_pass is missing, OptionData keeps its own default; a value of 1 allows
                // passing and any other number forbids it.
                optionData.canPass = mResult["can_pass"].ToInt32() == 1;
            }


            AddTransNotify("ShowOption", optionData);
        }
    }


    protected override void DoTingOperate()
    {
        OptionData optionData = SvrFieldUtility.HandleTingPaiOperate(mResult);
        if (optionData != null)
        {
            AddTransNotify("ShowOption", optionData);
        }
    }
}

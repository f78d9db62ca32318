/*
 * Extends the base play command for this mode: after the base table-state step it also sends
 * SetAllMjClickStatus, and it replaces the draw error-correction step. When the local player is
 * acting, the correction compares the server's tile with the tile recorded in lastDropMJV. It then
 * either only clears that record, or moves the recorded tile from the open discards back into the
 * hand. lastDropMJV is shared table data, and both paths that read a positive value reset it to
 * -1.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class dazhong_playSvrCmd : playSvrCmd
{
    protected override void SetTableState()
    {
        base.SetTableState();
        AddTransNotify("SetAllMjClickStatus", true);
    }

    /// <summary>
    /// Returns true only when the server's tile equals the recorded lastDropMJV; every other path,
    /// including any non-self player, returns false.
    /// </summary>
    protected override bool DoErrorCorrectDrawMj()
    {
        if (isSelf)
        {
            var item = new ReFreshMJState();
            item.mjV = -1;
            item.focus = false;
            AddImmediateNotify("ReFreshFocusState", item);

            // A positive value means a tile is recorded as dropped. Zero or below goes to the else
            // branch, which locks tile clicks and cancels a pending ting unless ting is already
            // confirmed.
            int lastMjV = mGameTableProxy.GetGameTableData.lastDropMJV;
            if (lastMjV > 0)
            {
                if(mResult["tile"].ToInt32() == lastMjV)
                {
                    AddImmediateNotify(() => { mGameTableProxy.GetGameTableData.lastDropMJV = -1; });
                    return true;
                }
                // Mismatch path, for example lastDropMJV 15 and server tile 22: tile 15 is removed
                // from the open discards, drawn back into the hand without animation, and the hand
                // is re-sorted in recommended order.
                HandGesData handGesData = new HandGesData();
                handGesData.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
				AddTransNotify("UnRegisterAllAnimCallBack", handGesData);

                int newMjV = lastMjV;
                HandMJData notifyBody = new HandMJData();
                notifyBody.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
                notifyBody.mjV = newMjV;
                AddTransNotify("DeleteMJOpenly", notifyBody);

                HandMJData notifyBody2 = new HandMJData();
                notifyBody2.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
                notifyBody2.mjV = newMjV;
                notifyBody2.isAnim = false;
                notifyBody2.remainCount = mResult["remained_count"].ToInt32();
                AddTransNotify("DrawMJ", notifyBody2);

                var ownDataNotifyBody = new DisCardsOwnData();
                ownDataNotifyBody.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
                ownDataNotifyBody.isRecommendSort = true;
				AddTransNotify("ArrangeMJ", ownDataNotifyBody);

                AddImmediateNotify(() => { mGameTableProxy.GetGameTableData.lastDropMJV = -1; });
            }
            else
            {                
				AddImmediateNotify("SetCanClickMJ", false);
				if (!mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing)
                {
                    AddTransNotify("Cancle_ting");
                }
            }
        }

        return false;
    }
}

/*
 * Offers the local player a hu button for the tile in the message. It records the action id when
 * present. The button appears only when the local player's state is not Win and seatId is the
 * local seat. Clicking it hides the options and sends GrabHuGang with that tile.
 */
using System.Collections.Generic;
public class grabGangHuSvrCmd : BaseGameSvrCmd
{
    protected override void ExecuteStep()
    {
        SetTableState();
        ShowHuOption();
    }

    protected virtual void SetTableState()
    {
        if (mResult["action_id"] != null)
        {
            mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
        }
    }

    protected virtual void ShowHuOption()
    {
        // Both conditions must hold, and seatId is compared as a raw seat id with selfSeatId.
        if (mGameTableProxy.GetSelfPlayerState != PlayerState.Win
            && mResult["seatId"].ToInt32() == mGameTableProxy.GetGameTableData.selfSeatId)
        {
            int gangTile = mResult["tile"].ToInt32();
            OptionData data = new OptionData();
            data.optionType = "hu";
            data.mjValue = new List<int> { gangTile };
            // gangTile is captured by the lambda, so a click sends the tile value read when the
            // option was built.
            data.btnHuClickCall = (ReceiveObj, Arguments, backArg) =>
            {
                TransMgr.Instance.AddTrans("HideOption", null);
                SendNotification("GrabHuGang", gangTile);
            };
            AddTransNotify("ShowOption", data);
        }
    }
}

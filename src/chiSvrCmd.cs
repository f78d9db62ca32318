/*
 * Handles a server chi message by turning fields of mResult into table-view notifications in a
 * fixed order. On a reconnect only the click, ting and arrow steps run. Otherwise it records the
 * action id and the timer, removes the chosen tile from the seat that discarded it, and removes
 * the chi seat's own pattern tiles. It then shows the meld, re-sorts that hand and plays the
 * option effect. Every step is virtual so a subclass can replace it, and SetData and DoTingOperate
 * are empty hooks here.
 */
using LitJson;
using System.Collections.Generic;

public class chiSvrCmd : BaseGameSvrCmd
{
    protected override void ExecuteStep()
    {
        // ReconnectExe has already run the closing three steps itself, so returning here skips
        // only the layout and animation steps.
        if (ReconnectExe())
        {
            return;
        }
        SetData();
        SetTableState();
        DeleteOpenlyMJ();
        DeleteOwnTwoMJ();
        PlayChiMJ();
        PlayChiFx();
        SetSelfClickStatus();
        DoTingOperate();
        ShowTingArrows();
    }

    protected virtual void SetData() { }

    protected virtual bool ReconnectExe()
	{
        // A missing "reconnect" key counts as a normal message; only a true value takes the
        // reconnect path.
        if (mResult["reconnect"] != null && mResult["reconnect"].ToBool())
        {
            SetSelfClickStatus();
            DoTingOperate();
            ShowTingArrows();
            return true;
        }
        return false;
	}

    protected virtual void SetTableState()
	{
        mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
        AddTransNotify("HideOption", null, null);
        CountDownData countDownData = new CountDownData();
        countDownData.time = mResult["timeout"].ToInt32();
        AddTransNotify("CountTimeDown", countDownData, null);
        DirectionInfo data = new DirectionInfo();
        // currDirect gets the raw server seat id, not a view position as most other seat fields in
        // this class do.
        data.currDirect = mResult["seatId"].ToInt32();
        AddTransNotify("SetCurDiretion", data, null);
    }

    protected virtual void DeleteOpenlyMJ()
    {
        HandMJData data = new HandMJData();
        // player_seat_id, not seatId, is the seat whose tile is removed in the open; seatId is the
        // seat doing the chi.
        data.localSeat = mGameTableProxy.GetViewPos(mResult["player_seat_id"].ToInt32());
        // The tile field identifies the discarded tile being claimed.
        int mjV = mResult["tile"].ToInt32();
        data.mjV = mjV;
        AddTransNotify("DeleteMJOpenly", data, null);
    }

    protected virtual void DeleteOwnTwoMJ()
    {
        int tile = mResult["tile"].ToInt32();
        DisCardsOwnData data = new DisCardsOwnData();
        data.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        data.mjIndexList = new List<int>();
        // Pattern entries equal to tile are skipped, so pattern [3,4,5] with tile 4 sends [3,5]
        // for removal from the chi seat's hand.
        for (int i = 0; i < mResult["pattern"].Count; i++)
        {
            if (mResult["pattern"][i].ToInt32() != tile)
            {
                data.mjIndexList.Add(mResult["pattern"][i].ToInt32());
            }
        }
        AddTransNotify("DeleteOwnOneCard", data, null);
    }

    protected virtual void PlayChiMJ()
    {
        ChiMJData data = new ChiMJData();
        data.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        // The flip index depends on both seats (chi seat and source seat) and on FlipType.chi.
        data.flipIndex = GameTableProxy.GetFlipId(mResult["seatId"].ToInt32(), mResult["player_seat_id"].ToInt32(), FlipType.chi);
        data.mjList = new List<int>();
        for (int m = 0; m < mResult["pattern"].Count; m++)
        {
            // Unlike DeleteOwnTwoMJ, the meld list keeps every pattern tile, including the one
            // taken from the other seat.
            data.mjList.Add(mResult["pattern"][m].ToInt32());
        }
        AddTransNotify("ChiMJ", data, null);
        DisCardsOwnData data2 = new DisCardsOwnData();
        data2.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        // ArrangeMJ gets no tile list, only the seat and isRecommendSort set to true.
        data2.mjIndexList = null;
        data2.isRecommendSort = true;
        AddTransNotify("ArrangeMJ", data2, null);
    }

    protected virtual void PlayChiFx()
    {
        OptionAnimateData oData = new OptionAnimateData();
        oData.optionType = "chi";
        oData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        // This effect goes through AddImmediateNotify, while the steps before it use
        // AddTransNotify.
        AddImmediateNotify("OptionComplete", oData);
    }

    protected virtual void SetSelfClickStatus()
    {
        // Clicking is enabled only when the chi seat is the local player; for other seats nothing
        // is sent.
        if (mGameTableProxy.GetGameTableData.selfSeatId == mResult["seatId"].ToInt32())
        {
            AddTransNotify("SetCanClickMJ", true);
        }
    }

    protected virtual void DoTingOperate() { }

    protected virtual void ShowTingArrows()
    {
        int maxfan = mGameTableProxy.GetGameTableData.max_fan;
        // The arrows are derived from the same message and the table's max_fan; a null list sends
        // no notification.
        List<TingAction> list = SvrFieldUtility.GetTingActionDatas(mResult, maxfan);
        if (list != null)
        {
            AddTransNotify("RefreshArrow", list);
        }
    }
}

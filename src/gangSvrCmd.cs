/*
 * Handles a gang message. A reconnect only logs and returns. Otherwise SetData decides whether the
 * acting seat is local and starts an empty list of tiles to remove. JudgeGang then branches on
 * isQiangGangHuGang: 0 runs the full layout sequence, 1 shows only ting arrows, and any other
 * value does neither. PlayFlyScore runs in all three cases. HandleGangInfo fills mGangMJData and
 * the removal list, which DeleteOwnOneMJ and PlayGangMJ then send; ClearData resets both fields.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
public class gangSvrCmd : BaseGameSvrCmd
{
    protected bool mIsSelf;
    protected DisCardsOwnData mDisCardsOwnData;
    protected GangMJData mGangMJData;
    private enum GangType
    {
        ming,
        an,
        bu,
        NULL
    }
    protected override void ClearData()
    {
        base.ClearData();
        mDisCardsOwnData = null;
        mGangMJData = null;
    }
    protected override void ExecuteStep()
    {
        if (ReconnectExe())
        {
            return;
        }
        SetData();
        JudgeGang();
    }

    protected virtual void JudgeGang()
    {
        if (mResult["isQiangGangHuGang"].ToInt32() == 0)
        {
            SetTableState();
            HandleGangInfo();
            DeleteOwnOneMJ();
            PlayGangMJ();
        }
        else if (mResult["isQiangGangHuGang"].ToInt32() == 1)
        {
            ShowTingArrows();
        }
        // Runs after either branch and also when isQiangGangHuGang is neither 0 nor 1.
        PlayFlyScore();
    }

    protected virtual bool ReconnectExe()
	{
        // As in the chi command, a missing "reconnect" key is treated as a normal message.
        if (mResult["reconnect"] != null && mResult["reconnect"].ToBool())
        {
            Debug.LogError("重连 gangSvrCmd~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            return true;
        }
        return false;
	}

    protected virtual void SetData()
    {
        if (mResult["seatId"] != null)
        {
            // mIsSelf compares view positions and is computed only when the seatId key is present.
            mIsSelf = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()) == mGameTableProxy.SelfViewPos;
        }
        mDisCardsOwnData = new DisCardsOwnData();
        mDisCardsOwnData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        // The list starts empty; the three flip-index helpers add the tile values to remove.
        mDisCardsOwnData.mjIndexList = new List<int>();
    }

    protected virtual void SetTableState()
    {
        DirectionInfo data = new DirectionInfo();
        data.currDirect = mResult["seatId"].ToInt32();
        AddTransNotify("SetCurDiretion", data, null);
        mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
        // When another seat acts, the local chi and gang choice panels are hidden immediately.
        if (!mIsSelf)
        {
            AddImmediateNotify("HideChiChoose");
            AddImmediateNotify("HideGangChoose");
        }
    }

    protected virtual void HandleGangInfo()
    {
        mGangMJData = new GangMJData();
        mGangMJData.mjList = new List<int>(); ;
        JsonData gang = mResult["gang"];
        for (int i = 0; i < gang["pattern"].Count; i++)
        {
            mGangMJData.mjList.Add(gang["pattern"][i].ToInt32());
        }

        mGangMJData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        mGangMJData.type = gang["style"].ToInt32();
        // Style 0 takes the an path. Style 1 takes the bu path when the acting seat equals
        // player_seat_id, and the ming path otherwise. Any other style only logs, leaving the
        // removal list empty and flipIndex at its default.
        switch (mGangMJData.type)
        {
            case 0:
                HandleAnGangFlipIndex();
                break;
            case 1:
                if (mResult["seatId"].ToInt32() == mResult["player_seat_id"].ToInt32())
                {
                    HandleBuGangFlipIndex(); 
                }
                else
                {
                    HandleMingGangFlipIndex();
                }
                break;
            default:
                Debug.LogError("gang error!!! gangMJData.type:" + mGangMJData.type);
                break;
        }
    }

    protected virtual void HandleAnGangFlipIndex()
    {
        JsonData gang = mResult["gang"];
        // Four copies of the gang tile leave the own hand; for example tile 7 gives [7,7,7,7],
        // with flipIndex 0.
        for (int i = 0; i < 4; i++)
        {
            mDisCardsOwnData.mjIndexList.Add(gang["tile"].ToInt32());
        }
        mDisCardsOwnData.isContainFist = true;
        mGangMJData.flipIndex = 0;
    }

    protected virtual void HandleMingGangFlipIndex()
    {
        JsonData gang = mResult["gang"];

        HandMJData data = new HandMJData();
        // For ming, the gang tile is removed in the open from the player_seat_id seat, whose tile
        // completes the set.
        data.localSeat = mGameTableProxy.GetViewPos(mResult["player_seat_id"].ToInt32());
        int gangTile = mResult["gang"]["tile"].ToInt32();
        data.mjV = gangTile;
        AddTransNotify("DeleteMJOpenly", data);

        int flipIndex = GameTableProxy.GetFlipId
            (mResult["seatId"].ToInt32(), mResult["player_seat_id"].ToInt32(), FlipType.gang);
        mGangMJData.flipIndex = flipIndex;

        // Only three copies come from the acting seat's own hand, because the fourth was removed
        // from the other seat above.
        for (int i = 0; i < 3; i++)
        {

            mDisCardsOwnData.mjIndexList.Add(gang["tile"].ToInt32());
        }
    }

    protected virtual void HandleBuGangFlipIndex()
    {
        JsonData gang = mResult["gang"];
        // For bu, only one tile leaves the hand. Type is rewritten from the server's 1 to 2, so
        // GangMJ receives 2, with flipIndex -1.
        mDisCardsOwnData.mjIndexList.Add(gang["tile"].ToInt32());
        mDisCardsOwnData.isContainFist = true;
        mGangMJData.flipIndex = -1;
        mGangMJData.type = 2;
    }

    protected virtual void DeleteOwnOneMJ()
    {
        if (mDisCardsOwnData != null)
        {
            AddTransNotify("DeleteOwnOneCard", mDisCardsOwnData);
        }
    }

    protected virtual void PlayGangMJ()
    {
        // mGangMJData is null when HandleGangInfo did not run, and then neither GangMJ nor
        // PlayGangFx is sent.
        if (mGangMJData != null)
        {
            AddTransNotify("GangMJ", mGangMJData);
            PlayGangFx();
        }


        // When the acting seat is local and the local player's state is Win, HuHideOwnCard gets
        // that seat both as localSeat and as the only entry of localSeatList.
        if (mResult["seatId"].ToInt32() == mGameTableProxy.GetGameTableData.selfSeatId
            && mGameTableProxy.GetSelfPlayerData.playerState == PlayerState.Win)
        {
            AddTransNotify("HuHideOwnCard", new HandMJData()
            {
                localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()),
                localSeatList = new List<int>() { mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()) }

            });
        }

        DisCardsOwnData data = new DisCardsOwnData();
        data.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        // ArrangeMJ is sent for the acting seat even when mGangMJData is null.
        data.mjIndexList = null;
        AddTransNotify("ArrangeMJ", data);

        // The option animation plays only for seats other than the local one.
        if (!mIsSelf)
        {
            OptionAnimateData oData = new OptionAnimateData();
            oData.optionType = "gang";
            oData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
            AddTransNotify("OptionComplete", oData);
        }
    }
    /// <summary>
    /// Empty hook for subclasses, reached only right after the GangMJ notification.
    /// </summary>
    protected virtual void PlayGangFx()
    {

    }

    protected virtual void ShowTingArrows()
    {
        int maxfan = mGameTableProxy.GetGameTableData.max_fan;
        List<TingAction> list = SvrFieldUtility.GetTingActionDatas(mResult, maxfan);
        if (list != null)
        {
            AddTransNotify("RefreshArrow", list);
        }
    }
    protected virtual void PlayFlyScore()
    {
        // For another seat, any stored flyScoreData is shown; for the local seat, hand clicking is
        // disabled immediately instead.
        if (mGameTableProxy.GetGameTableData.selfSeatId != mResult["seatId"].ToInt32())
        {
            FlyScoreData data = mGameTableProxy.GetGameTableData.flyScoreData;
            if (data != null)
            {
                AddTransNotify("ShowFlyScore", data);
            }
        }
        else
        {
            AddImmediateNotify("SetCanClickMJ", false);
        }
    }
}

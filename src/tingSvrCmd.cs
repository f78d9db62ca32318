/*
 * Handles a player declaring ting. Reconnect messages only log and stop. Otherwise SetData must
 * run first: it fixes mIsSelf and builds mTingMjData, which the later steps read in order. Those
 * steps store hu info for the local player, set the ting status, show the ting tiles and user
 * state, play the ting option animation, and lock the local player's tile clicks. ClearData resets
 * both fields.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class tingSvrCmd : BaseGameSvrCmd
{
    protected bool mIsSelf = false;
    protected TingMjData mTingMjData = null;

    protected override void ClearData()
    {
        base.ClearData();
        mIsSelf = false;
        mTingMjData = null;
    }

    protected override void ExecuteStep()
    {
        if(ReconnectExe())
        {
            return;
        }

        SetData();
        HandleTingResultInfo();
		SetPlayerTingStatus();
        PlayTingMJ();
        PlayTingAnim();
		SetSelfClickStatus();
	}

    protected virtual void SetData()
    {
        // mIsSelf compares view positions, so it is true only when the server seat maps to
        // SelfViewPos.
        int localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
		mIsSelf = (localSeatId == mGameTableProxy.SelfViewPos);

        mTingMjData = new TingMjData();
        mTingMjData.localSeatId = localSeatId;

        // ting_result is a list of lists. String items are dropped and lists left empty are not
        // kept, so [["x", 11, 12], ["y"]] yields [[11, 12]]. Without ting_result, tingMjList is
        // not assigned.
        var tingResult = mResult["ting_result"];
        if (tingResult != null)
        {
            List<List<int>> tingMjList = new List<List<int>>();
            for(int i = 0; i < tingResult.Count; i++)
            {
                List<int> outline = new List<int>();
                var singleOutLine = tingResult[i];
                for (int j = 0; j < singleOutLine.Count; j++)
                {
                    if (!singleOutLine[j].IsString)
                    {
                        outline.Add(singleOutLine[j].ToInt32());
                    }
                }

                if(outline.Count > 0)
                {
                    tingMjList.Add(outline);
                }
            }

            mTingMjData.tingMjList = tingMjList;
        }
    }

    protected virtual bool ReconnectExe()
    {
        if (mResult["reconnect"] != null && mResult["reconnect"].ToBool())
        {
            Debug.LogError("断线 tingSvrCmd~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            return true;
        }
        return false;
	}

    protected virtual void HandleTingResultInfo()
    {
        if (mIsSelf)
		{
            int maxFan = mGameTableProxy.GetGameTableData.max_fan;
            // Hu info is stored only when GetTingResultData returns data; HideHuInfoBtn receives
            // true in that case and false otherwise.
            var huPaiInfo = SvrFieldUtility.GetTingResultData(mResult, maxFan);
            if (huPaiInfo != null)
            {
                AddImmediateNotify(() => { mGameTableProxy.GetGameTableData.huPaiInfo = huPaiInfo; });
                AddImmediateNotify("HideHuInfoBtn", true);
            }
            else
            {
                AddImmediateNotify("HideHuInfoBtn", false);
            }
		}
	}

    protected virtual void SetPlayerTingStatus()
    {
        if (mTingMjData == null)
        {
            Debug.LogError("tingSvrCmd mTingMjData = null");
            return;
        }

		AddTransNotify("SetTingStatus", mTingMjData);

        if(mIsSelf)
        {
            // This confirmed-ting flag is the one the play and send-tile commands check before
            // allowing clicks or cancelling ting.
            AddImmediateNotify(() => { mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing = true; });
        }
    }

    protected virtual void PlayTingMJ()
    {
        if(mTingMjData == null)
        {
            Debug.LogError("tingSvrCmd mTingMjData = null");
            return;
        }

		if(mIsSelf)
		{
			AddTransNotify("TingMj", mTingMjData);
		}

        // The ting user state is shown for every seat, while the TingMj tile notification goes
        // only to the local player.
        UserStateData userStateData = new UserStateData();
        userStateData.localSeatId = mTingMjData.localSeatId;
        userStateData.state = UserState.Ting;
        AddTransNotify("ShowUserGameState", userStateData);
    }

    protected virtual void PlayTingAnim()
    {
        var tingAnimData = new OptionAnimateData();
        tingAnimData.optionType = "ting";
        tingAnimData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
		AddTransNotify("OptionComplete", tingAnimData);
	}

	protected virtual void SetSelfClickStatus()
	{
		if (mIsSelf)
		{
			AddImmediateNotify("SetCanClickMJ", false);
		}
	}
}

/*
 * Handles a player's win message. SetData reads the seat, winMode and tile into mHandMJData, and a
 * reconnect message then only re-sorts the winner's hand. Otherwise, the win status and, for some
 * modes, removal of the winning tile from the hand run for every message. JudgeMutileWin then
 * stops the later messages of a multi-winner round. The first message records all winners in the
 * shared winSeats list, plays the win-type animation, removes a claimed discard, plays hu gestures
 * and score effects, and may add a random emotion.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using System;

public class winSvrCmd : BaseGameSvrCmd
{
    protected bool mIsSelf = false;
    protected int mWinMode = 0;
    protected HandMJData mHandMJData = null;

    protected override void ClearData()
    {
        base.ClearData();
        mIsSelf = false;
        mWinMode = 0;
        mHandMJData = null;
    }

    protected override void ExecuteStep()
    {
        SetData();
        if(ReconnectExe())
        {
            return;
        }
		SetWinStatus();
        DeleteOneOwnMJ();
        if(JudgeMutileWin())
        {
            return;
        }
        HandlePlaysWinStatus();
        HandleFanXingAnim();
        DeleteOpenlyMJ();
        PlayHuHand();
    }

    protected virtual void SetData()
    {
        if (mResult["seatId"] != null)
        {
            // mIsSelf stays false when seatId is absent.
            mIsSelf = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()) == mGameTableProxy.SelfViewPos;
        }
        // Without winMode, mWinMode stays 0. That value later counts as the ziMo case and removes
        // the tile from the winner's hand.
        if (mResult["winMode"] != null)
        {
            mWinMode = mResult["winMode"].ToInt32();
        }
        mHandMJData = new HandMJData();
        mHandMJData.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        mHandMJData.mjV = mResult["tile"].ToInt32();
        mHandMJData.winMode = mWinMode;
    }

    protected virtual bool ReconnectExe()
    {
        // On reconnect, only a re-sort of the winner's hand is sent; the status, the animations
        // and the multi-win counter are left untouched.
        if (mResult["reconnect"] != null && mResult["reconnect"].ToBool())
        {
            var ownDataNotifyBody = new DisCardsOwnData();
            ownDataNotifyBody.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
            AddTransNotify("ArrangeMJ", ownDataNotifyBody);
            Debug.Log("断线 win~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            return true;
        }

        return false;
    }

    protected virtual void SetWinStatus()
    {
        AddTransNotify("HideOption", null);
        if (mHandMJData != null)
        {
            AddTransNotify("SetWinStatus", mHandMJData);
        }
    }

    protected virtual void DeleteOneOwnMJ()
    {
        // These modes remove the winning tile from the winner's own hand. Modes 1, 3 and -4
        // instead remove it from the discarding seat in DeleteOpenlyMJ, and modes in neither list
        // remove no tile.
        if (mWinMode == 0 || mWinMode == 2 || mWinMode == 15 || mWinMode == 14 || mWinMode == 12 || mWinMode == 5 || mWinMode == 16)
        {
            DisCardsOwnData ownDataNotifyBody = new DisCardsOwnData();
            ownDataNotifyBody.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
			ownDataNotifyBody.mjIndexList = new List<int>();
			ownDataNotifyBody.mjIndexList.Add(mResult["tile"].ToInt32());
            AddTransNotify("DeleteOwnOneCard", ownDataNotifyBody);
        }
    }

    protected virtual bool JudgeMutileWin()
    {
        // winSeats is filled by the first message of the round. Example with two winners and
        // winSvrCount at 1: the second message raises the count to 2, which reaches Count, so the
        // count resets to 1, the list is cleared and the rest of that message is skipped.
        if (mGameTableProxy.GetGameTableData.winSeats != null && mGameTableProxy.GetGameTableData.winSeats.Count > 1)
        {
            mGameTableProxy.GetGameTableData.winSvrCount++;
            if (mGameTableProxy.GetGameTableData.winSvrCount >= mGameTableProxy.GetGameTableData.winSeats.Count)
            {
                mGameTableProxy.GetGameTableData.winSvrCount = 1;
                mGameTableProxy.GetGameTableData.winSeats.Clear();
            }
            return true;
        }
        return false;
    }

    protected virtual void HandlePlaysWinStatus()
    {
        // winSeats is rebuilt from win_seatIds and holds server seat ids, while localSeatList gets
        // their view positions in the same order.
        mGameTableProxy.GetGameTableData.winSeats = new List<int>();
        mHandMJData.localSeatList = new List<int>();
        for (int i = 0; i < mResult["win_seatIds"].Count; i++)
        {
            mGameTableProxy.GetGameTableData.winSeats.Add(mResult["win_seatIds"][i].ToInt32());
            mHandMJData.localSeatList.Add(mGameTableProxy.GetViewPos(mResult["win_seatIds"][i].ToInt32()));
        }
        // With several winners, the local player is locked and marked Win only if their seat is in
        // the list; with one winner, the check uses seatId. seatValue is copied to a local so the
        // lambda captures that seat's value.
        if (mGameTableProxy.GetGameTableData.winSeats.Count > 1)
        {
            foreach (var item in mGameTableProxy.GetGameTableData.winSeats)
            {
                int seatValue = item;
                if (mGameTableProxy.GetGameTableData.selfSeatId == seatValue)
                {
                    AddImmediateNotify("SetCanClickMJ", false);
                    AddImmediateNotify(() => { mGameTableProxy.UpdatePlayerState(seatValue, PlayerState.Win); });

					AddImmediateNotify("DisableUIArrow");
					var item2 = new ReFreshMJState();
					item2.mjV = -1;
					item2.focus = false;
					AddImmediateNotify("ReFreshFocusState", item2);
                }
            }
            AddTransNotify("SetMultiPlayerWinStatus", mHandMJData);
        }
        else
        {
			if (mGameTableProxy.GetGameTableData.selfSeatId == mResult["seatId"].ToInt32())
			{
                AddImmediateNotify("SetCanClickMJ", false);
                int seatValue = mResult["seatId"].ToInt32();
                AddImmediateNotify(() => { mGameTableProxy.UpdatePlayerState(seatValue, PlayerState.Win); });

				AddImmediateNotify("DisableUIArrow");
				var item2 = new ReFreshMJState();
				item2.mjV = -1;
				item2.focus = false;
				AddImmediateNotify("ReFreshFocusState", item2);
			}
        }
    }

    protected virtual void HandleFanXingAnim()
    {
        var huAnimIndo = new OptionAnimateData();
        huAnimIndo.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());

        // This chain picks the animation type from mWinMode. Modes not listed here leave
        // optionType unset, unless mode 1 is matched further down.
        if (mWinMode == 3)
        {
            DisCardsOpenly disCardsOpenly = new DisCardsOpenly();
            disCardsOpenly.localSeatId = mGameTableProxy.GetViewPos(mResult["lastSeatId"].ToInt32());
            disCardsOpenly.mjList = new List<int>();
            disCardsOpenly.mjList.Add(mResult["tile"].ToInt32());
            AddTransNotify("DisCardsOpenly", disCardsOpenly);

            huAnimIndo.optionType = "qiangGangHu";
        }
        else if (mWinMode == 0)
        {
            huAnimIndo.optionType = "ziMo";
        }
        else if (mWinMode == 2)
        {
            huAnimIndo.optionType = "gangKai";
        }
        else if (mWinMode == 14)
        {
            huAnimIndo.optionType = "haiDiLaoYue";
            AddTransNotify("HaiDiLaoYueFX");
        }
        else if (mWinMode == -7)
        {
            huAnimIndo.optionType = "huJiaoZhuanYi";
		}
        else if (mWinMode == -4)
        {
            huAnimIndo.optionType = "hu";
        }
        else if (mWinMode == -1)
        {
            huAnimIndo.optionType = "hu";
        }
		else if (mWinMode == 5)
		{
			huAnimIndo.optionType = "hu";
        }
        else if (mWinMode == 12)
        {
            huAnimIndo.optionType = "ziMo";
        }
        else if (mWinMode == 15)
        {
            huAnimIndo.optionType = "gangKaiHaiDiLaoYue";
        }
        else if (mWinMode == 13)
        {
            huAnimIndo.optionType = "hu";
		}
        // With more than one winner, YiPaoDuoXiang is also sent at the view position of
        // lastSeatId.
        if (mResult["win_seatIds"].Count > 1)
        {
            YiPaoDuoXiangData yidata = new YiPaoDuoXiangData();
            yidata.localSeatId = mGameTableProxy.GetViewPos(mResult["lastSeatId"].ToInt32());
            AddTransNotify("YiPaoDuoXiang", yidata);
        }

		huAnimIndo.localSeatIdList = new List<int>();
		for (int i = 0; i < mResult["win_seatIds"].Count; i++)
		{
			var id = mGameTableProxy.GetViewPos(mResult["win_seatIds"][i].ToInt32());
			huAnimIndo.localSeatIdList.Add(id);
		}

		// Modes 1 and 3 also get the HuFX effect; mode 3 has its qiangGangHu type set a second
		// time here.
		if (mWinMode == 1)
        {
            AddTransNotify("HuFX");
            huAnimIndo.optionType = "hu";
		}
        else if (mWinMode == 3)
        {
            AddTransNotify("HuFX");
            huAnimIndo.optionType = "qiangGangHu";
        }
        // Mode 15 sends two OptionComplete animations, gangKai then haiDiLaoYue, with
        // GangKaiHaiDiLaoYueFX between them. The gangKaiHaiDiLaoYue type chosen above is never
        // sent.
        if (mWinMode == 15)
        {
            var temp = new OptionAnimateData();
            temp.localSeatId = huAnimIndo.localSeatId;
            temp.localSeatIdList = huAnimIndo.localSeatIdList;
			temp.optionType = "gangKai";
            AddTransNotify("OptionComplete", temp);
            AddTransNotify("GangKaiHaiDiLaoYueFX");
            var temp1 = new OptionAnimateData();
            temp1.localSeatId = huAnimIndo.localSeatId;
            temp1.localSeatIdList = huAnimIndo.localSeatIdList;
            temp1.optionType = "haiDiLaoYue";
            AddTransNotify("OptionComplete", temp1);
		}
        else
        {
            AddTransNotify("OptionComplete", huAnimIndo);
        }
    }

    protected virtual void DeleteOpenlyMJ()
    {
        // Modes 1, 3 and -4 take the tile out of the open discards of lastSeatId.
        if (mWinMode == 1 || mWinMode == 3 || mWinMode == -4)
        {
            int seatId = mResult["lastSeatId"].ToInt32();
            int MJV = mResult["tile"].ToInt32();
            HandMJData notifyBody = new HandMJData();
            notifyBody.localSeat = mGameTableProxy.GetViewPos(seatId);
            notifyBody.mjV = MJV;
            AddTransNotify("DeleteMJOpenly", notifyBody);
        }
    }

    protected virtual void PlayHuHand()
    {
		HandGesData handGesData = new HandGesData();
		//创建胡牌手势动画
		for (int i = 0; i < mResult["win_seatIds"].Count; i++)
		{
			int num = mGameTableProxy.GetViewPos(mResult["win_seatIds"][i].ToInt32());
            handGesData.localSeatList.Add(num);
            handGesData.MjData = mResult["tile"].ToInt32();
            handGesData.ActionType = HandActionType.HuPai;
            handGesData.CompleteNotify = "PlayHandHuPos";
            // IsSetAlpha is set on the single shared gesture object, so it ends up true whenever
            // there are two or more winners.
            if (i != 0)
            {
                handGesData.IsSetAlpha = true;
            }
        }
        AddTransNotify("PlayHandMultiHuPos", handGesData);


        // HuPos uses mHandMJData, whose localSeatList HandlePlaysWinStatus filled with every
        // winner's view position.
        AddTransNotify("HuPos", mHandMJData);
        AddTransNotify("HuPosiFX");
        AddTransNotify("ClearSelectedCard");

        // The hu score is shown each time it exists. The flyScoreDataHJZY score is shown with
        // isHuScore false and then set to null, so it appears only once.
        FlyScoreData flyScoreData = mGameTableProxy.GetGameTableData.flyScoreData;
        if (flyScoreData != null)
        {
            flyScoreData.isHuScore = true;
            AddTransNotify("ShowFlyScore", flyScoreData);
        }

        FlyScoreData flyScoreDataZY = mGameTableProxy.GetGameTableData.flyScoreDataHJZY;
        if (flyScoreDataZY != null)
        {
            flyScoreDataZY.isHuScore = false;
            AddTransNotify("ShowFlyScore", flyScoreDataZY);
            mGameTableProxy.GetGameTableData.flyScoreDataHJZY = null;
        }

        // The emotion plays only for a local winner whose play_game_count is 3 or less.
        if (mIsSelf && mGameTableProxy.GetSelfPlayerData.play_game_count <= 3)
        {
            PlayDianZanAction();
        }
    }

    //对局前三局，才有玩家随机赞
    protected void PlayDianZanAction()
    {
        List<int> otherSelfArray = new List<int>();
        foreach (var pair in mGameTableProxy.playerSeatDic)
        {
            var data = pair.Value;
            if (data == null)
            {
                continue;
            }

            var viewPos = mGameTableProxy.GetViewPos(data.seatId);
            // Seats with no data, seats that have left, and view position 1 are not candidates.
            if (viewPos != 1 && data.isLeave == false)
            {
                otherSelfArray.Add(viewPos);
            }
        }

        if (otherSelfArray.Count > 0)
        {
            // Random.Range with int bounds excludes the upper bound, so with 3 candidates it
            // returns 1 to 3 and the index used is 0 to 2.
            int otherSelfIndex = UnityEngine.Random.Range(1, otherSelfArray.Count + 1);
            var localSeatId = otherSelfArray[otherSelfIndex - 1];
			RequestTableChatData msgData = new RequestTableChatData();
            msgData.msgId = 12;
            msgData.targetLocalSeatId = localSeatId;

            AddTransNotify("ShowEmotions", msgData);
        }
    }

}

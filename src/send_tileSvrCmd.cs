/*
 * Turns a server message about a seat being dealt a tile into a fixed sequence of table
 * notifications. ExecuteStep calls SetData first. SetData derives isSelf, can_not_play and hasHand
 * from mResult, and the later steps read these flags to decide whether to play the draw gesture,
 * offer gang or hu options, and allow clicking. ClearData sets all three flags back to false. Each
 * stage is a virtual method, so a subclass can replace one stage while the call order stays the
 * same.
 */
using UnityEngine;

public class send_tileSvrCmd : BaseGameSvrCmd
{
	//<!--出牌  {"api":"send_tile","actionnid":2,"userid":640,"seatId":640,"timestamp":"2016-03-10 20:18:15","tile":1,"can_not_play":0,"ting_action":[],"gang_action":[],"zhan_gangs":[],
	//    "max_fan":0,"reconnect":0,"ask_timeout":0,"hu_action":{"is_dian":1,"slot":1,"type":"gun","is_gang_dian":0,"is_gang_shang_dian":0,"win_from":640},"remained_count":34,"degree":10}-->
	protected bool isSelf;
	/// <summary>
	/// Set to true only by JuedeHasHandFlag. When true, PlayHandAnim may play the draw gesture for
	/// the local seat.
	/// </summary>
	protected bool hasHand;
	/// <summary>
	/// True when the message's can_not_play equals 1. SetSelfClickStatus then disables clicking,
	/// even for the local seat.
	/// </summary>
	protected bool can_not_play;
    protected override void ClearData()
    {
        base.ClearData();
        isSelf = false;
		hasHand = false;
		can_not_play = false;
    }

    protected override void ExecuteStep()
    {
        // SetData must come first, because every later step reads the flags it sets.
        SetData();
	    ReconnectExe();
	    SetTableState();
	    DeleteWallMJ();
        PlayHandAnim();
	    DoOperateAction();
        ShowTingArrows();
        SetSelfClickStatus();
    }
    public virtual void SetData()
    {
		if (mResult["seatId"] != null)
		{
			// Compares view positions rather than raw seat ids. A message without seatId leaves
			// isSelf false.
			isSelf = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()) == mGameTableProxy.SelfViewPos;
		}
		if(mResult["can_not_play"] != null)
		{
			can_not_play = mResult["can_not_play"].ToInt32()==1;
		}
		// Runs after isSelf is set, because both hasHand rules need the local seat.
		JuedeHasHandFlag();
    }
	//如果满足某些规则，而且如果该玩家是自己，就hasHand = true
	protected virtual void JuedeHasHandFlag()
	{
		// -1 marks a missing tile. It never passes the card > 0 test below, so hasHand can then
		// come only from win_degree.
		int card = mResult["tile"] == null ? -1: mResult["tile"].ToInt32();

        if (mResult["ting_action"] != null)
		{
			int type = -1;
			int all_count = 0;
			bool playTing = false;
			// Element 0 of each ting_action entry is a tile to discard. Element 1 is a list whose
			// items give a tile at index 0 and a count at index 2.
			for (int i = 0;i < mResult["ting_action"].Count;i++)
			{
                int play_card = mResult["ting_action"][i][0].ToInt32();
				if (card == play_card) {
					//判断出牌的牌需要在此打听
					playTing = true;
				}
				LitJson.JsonData actions = mResult["ting_action"][i][1];
				for (int j = 0;j < actions.Count;j++)
				{
                    int tile_ = actions[j][0].ToInt32();
					// type keeps the tens digit shared by all action tiles across all entries. For
					// example, tiles 21, 25 and 29 leave type 2. Adding 13 sets it to -100, and a
					// later 2x tile cannot restore it, because 2 is not -100.
					type = (type == -1 ? tile_/10 : (type == tile_/10 ? type : -100));
                    // all_count adds up the counts of every action in every entry.
                    all_count += actions[j][2].ToInt32();
				}
			}
			
			if (isSelf && card > 0)
			{
				// Three conditions must hold: every action tile shares the played card's tens
				// digit, the total count is positive, and the card appears as a discard in
				// ting_action. For example, card 24 with action tiles 21 and 27 and a total count
				// of 3 gives 2 == 24/10, so the flag is set.
				if ((type > 0 && type == card/10 && all_count > 0) && playTing) {
					hasHand = true;
				}
			}
		}
		// For the local seat, win_degree sets the flag whether or not the ting check passed.
		if (mResult["win_degree"] != null && isSelf) {
			hasHand = true;
		}
	}
	
	protected virtual void ReconnectExe()
	{
		// On reconnect, the tile is first deleted from that seat's own cards and the hand is
		// arranged, before PlayHandAnim sends DrawMJ for the same tile.
		if (mResult["reconnect"] !=null && mResult["reconnect"].ToBool()) {
			DisCardsOwnData ownData = new DisCardsOwnData();
			ownData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
			ownData.mjIndexList = new System.Collections.Generic.List<int>();
			ownData.mjIndexList.Add(mResult["tile"].ToInt32());
			AddTransNotify("DeleteOwnOneCard",ownData);
			
			DisCardsOwnData ownData1 = new DisCardsOwnData();
			ownData1.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
			AddTransNotify("ArrangeMJ",ownData1);
		}
	}
	
	protected virtual void SetTableState()
	{
		// Unlike in SetData, action_id, remained_count and seatId are read here without null
		// checks.
		mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
		mGameTableProxy.GetGameTableData.remainedCount = mResult["remained_count"].ToInt32();
		AddTransNotify("HideOption");
		DirectionInfo currData = new DirectionInfo ();
		currData.currDirect = mResult["seatId"].ToInt32();
		// SetCurDiretion receives the raw seatId, while most other notifications in this class
		// receive view positions.
		AddTransNotify("SetCurDiretion",currData);
		// The countdown restarts only for live messages. When reconnect is true, this step skips
		// it.
		if (mResult["reconnect"] == null || !mResult["reconnect"].ToBool())
		{
			CountDownData countData = new CountDownData();
			countData.time = mResult["timeout"].ToInt32();
			AddTransNotify("CountTimeDown",countData);
		}
	}
	
	protected virtual void DeleteWallMJ()
	{
		AddTransNotify("DeleteWallMJ");
	}
	//{"api":"send_tile","actionnid":2,"userid":640,"seatId":640,"timestamp":"2016-03-10 20:18:15","tile":1,"win_degree":110,
	//"ting_action":[],"gang_action":[],"zhan_gangs":[],"max_fan":0,"reconnect":0,"ask_timeout":0,"hu_action":[
	//{"is_dian":1,"slot":1,"type":"gun","is_gang_dian":0,"is_gang_shang_dian":0,"win_from":640}],"remained_count":34,"degree":10}
    protected virtual void PlayHandAnim()
    {
	    HandMJData handData = new HandMJData();
	    handData.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
	    // mjV falls back to 2 when tile is absent. A tile of -1 also becomes 2, with hide set.
	    handData.mjV = mResult["tile"] == null ? 2 : mResult["tile"].ToInt32();
	    if (handData.mjV == -1) {
		    handData.hide = true;
		    handData.mjV = 2;
	    }

	    if (isSelf && mResult["tile"] != null)
	    {
		    int value = mResult["tile"].ToInt32();
			// The gesture needs hasHand, a roll from 0 to 100 that lands at or below 70 (about 70%
			// of draws), and trustee mode off. GameSetting.IsAlwaysMoPai forces the gesture
			// regardless.
			if(((hasHand && Random.Range(0f,100f) <= 70f && !mGameTableProxy.GetGameTableData.isTrustee)) || GameSetting.IsAlwaysMoPai)
		    {
			    HandGesData ownHandData = new HandGesData();
			    ownHandData.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
			    ownHandData.MjData = value;
			    ownHandData.ActionType = HandActionType.MoPai;
			    ownHandData.CompleteNotify = "PlayHandMoPai";
			    AddTransNotify("PlayHandMoPai", ownHandData);
			    // Tells the DrawMJ handler that a gesture was queued for this draw.
			    handData.HasHand = true;

			    //打摸牌动作显示过程中本地玩家赢牌了，过点发记牌器消息, 延后一步引起摸牌动画错乱, 赢牌后第一个SendTile设置延迟显示
			    if (mGameTableProxy.GetSelfPlayerState == PlayerState.Win) {
				    AddImmediateNotify(() => {
					    mGameTableProxy.GetGameTableData.CanDelayWinAnimate = true;
				    });
			    }
		    }
	    }

	    // DrawMJ is sent for every seat, whether or not the gesture branch ran.
	    handData.remainCount = mResult["remained_count"].ToInt32();
	    AddTransNotify("DrawMJ", handData);

		//for checking, if 13+1 tiles
		if (isSelf && mResult["tile"] != null) {
			// For the same tile value, focus is sent as false and then true, in that order.
			ReFreshMJState stat_unfocus = new ReFreshMJState();
			stat_unfocus.mjV = mResult["tile"].ToInt32();
			stat_unfocus.focus = false;
			AddImmediateNotify("ReFreshFocusState",stat_unfocus);
			ReFreshMJState stat = new ReFreshMJState();
			stat.mjV = mResult["tile"].ToInt32();
			stat.focus = true;
			AddImmediateNotify("ReFreshFocusState",stat);

		    // The standing tiles plus the drawn tile are captured in the closure, so
		    // UpdatePlayerTiles gets this message's hand when the notify runs.
		    if (mResult["standup_tiles"] != null) {
			    var stand_tiles = new System.Collections.Generic.List<int>();
			    for (int i = 0; i < mResult["standup_tiles"].Count; i++) {
				    stand_tiles.Add(mResult["standup_tiles"][i].ToInt32());
			    }
			    stand_tiles.Add(mResult["tile"].ToInt32());
			    // Despite its name, localSeatId holds the raw seatId, not a view position.
			    int localSeatId = mResult["seatId"].ToInt32();
			    AddImmediateNotify(() => {
				    mGameTableProxy.UpdatePlayerTiles(localSeatId, stand_tiles);
			    });
		    }
	    }
    }

	protected virtual void DoChiAction()
	{
	}

	protected virtual void DoPengAction()
	{
	}

	protected virtual void DoTingAction()
	{
	}

	protected virtual void DoGangAction()
	{
		// The gang option appears only when SvrFieldUtility returns data for this message.
		OptionData gang_data = SvrFieldUtility.GetGangActionData(mResult);
        if (gang_data != null)
        {
            AddTransNotify("ShowOption", gang_data);
        }
	}

	protected virtual void DoHuAction()
	{
		// Passes "win_tile" as the field name to use for the hu option.
		OptionData hu_data = SvrFieldUtility.GetHuActionData(mResult,"win_tile");
		if (hu_data != null) {
			AddTransNotify("ShowOption", hu_data);
		}
	}

	protected virtual void DoOperateAction()
    {
		// Options go only to the local seat. For other seats, all five hooks are skipped.
		if (isSelf == false) {
			return;
		}
		DoChiAction();
		DoPengAction();
		DoGangAction();
		DoTingAction();//吃碰杠胡听
		DoHuAction();
	}

	//逻辑先走听牌箭头、点击牌后弹起的听牌箭头、预摸牌的听牌箭头刷新逻辑
    protected virtual void ShowTingArrows()
    {
		// Unlike DoOperateAction, arrows refresh for any seat whenever the helper returns entries.
		int maxFan = mGameTableProxy.GetGameTableData.max_fan;
		var ting_actions = SvrFieldUtility.GetTingActionDatas(mResult, maxFan);
        if (ting_actions != null && ting_actions.Count > 0)
        {
            AddTransNotify("RefreshArrow", ting_actions);
        }
    }

    protected virtual void SetSelfClickStatus()
    {
		// Clicking is allowed only for the local seat with can_not_play unset. Every other case
		// sends false.
		if(isSelf && !can_not_play)
		{
			AddTransNotify("SetCanClickMJ", true);
		}else{
			AddTransNotify("SetCanClickMJ", false);
		}
    }
}

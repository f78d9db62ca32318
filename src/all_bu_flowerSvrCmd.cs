/*
 * Plays out flower-tile replacement (bu hua) sent by the server for all players, either at the
 * opening deal or during play. PareseBuHuaData turns the players array into one
 * StartPlayerBuFlowerData per seat, records the largest round count as the replay depth, and keeps
 * the local player's JSON entry. DoBuHuaAction then replays round by round, each round emitting
 * delete, hand-gesture, reveal and draw notifications for every player that still has a round at
 * that index, with the countdown stopped around the replay. Click state, an opening delay and the
 * gang, hu and ting prompts taken from the local player's entry follow.
 */
using UnityEngine;
using UnityEngine.Events;
using PureMVC.Interfaces;

using System.Collections.Generic;

using DG.Tweening;
using LitJson;
using System;

//定义补花数据
public struct BuFlowerResult
{
	//花牌Mj，j集合
	public List<int> flowers;
    //摸的花牌
	public List<int> tiles;
    //抓的牌空了就是1；其它时候不出现这个字段；
    //摸到补花牌的时候，没有牌了就特殊这一次，摸到最后一张也是补花的时候会出现这个字段noTile=1 
    public bool noTile;
}

/// <summary>
/// buFlowerTimes equals buFlowerList.Count when the player has results and stays 0 otherwise; the
/// replay steps compare it with the round index to skip players whose rounds are used up.
/// </summary>
public class StartPlayerBuFlowerData
{ 
	//玩家的本地座位Id
	public int localSeatId;
	//玩家补花的次数
	public int buFlowerTimes;
	//玩家补花数据
	public List<BuFlowerResult> buFlowerList;
	//是否是自己补花
	public bool isSelf;
}

public class all_bu_flowerSvrCmd : BaseGameSvrCmd
{
	//自己的玩家信息
    protected JsonData m_selfPlayInfo;
	//玩家补花数据
	protected List<StartPlayerBuFlowerData> m_playerBuFlowerData;
	//是否是开局补花
	protected bool m_isBeginBuHua;
	//补花的最大深度
	private int m_buFlowerDepth;
	//是否有自己补花
	protected bool m_hasSelf;

	/// <summary>
	/// Depth and m_hasSelf are only ever raised by PareseBuHuaData, so they depend on this reset to
	/// start at 0 and false.
	/// </summary>
	protected override void ClearData()
	{
		base.ClearData();
        m_selfPlayInfo = null;
		m_playerBuFlowerData = null;
		m_isBeginBuHua = false;
		m_buFlowerDepth = 0;
		m_hasSelf = false;
	}

    /// <summary>
    /// ReconnectExe only logs. SetData must come before the rest because every later step reads the
    /// parsed per-player list, depth or local entry; the countdown is stopped before the
    /// replacement replay and resumed right after it.
    /// </summary>
    protected override void ExecuteStep()
    {
		ReconnectExe();
		SetData();
		SetTableState();
		SetCountDownTimeState(false);
		DoBuHuaAction();//补花动作
		SetCountDownTimeState(true);
		SetSelfClickState();
		DelayWaitTime();
		DoOperateAction();
		ShowTingArrows();
    }

	protected virtual void SetData()
	{
		//是否是开局补花
		m_isBeginBuHua = mResult["isBeginGame"].ToInt32() == 1;
		//解析补花数据
		PareseBuHuaData(mResult);
	}

	protected virtual void ReconnectExe ()
	{
		if (mResult["reconnect"] != null && mResult["reconnect"].ToBool())
		{
			Debug.Log("断线 sentileSvrCmd~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
		}        
	}

	//设置桌面状态
    protected virtual void SetTableState()
	{
		// remained_count and action_id are read without presence checks, so the message is
		// expected to carry both.
		mGameTableProxy.GetGameTableData.remainedCount = mResult["remained_count"].ToInt32();
        mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
	}

	//设置倒计时状态
	protected virtual void SetCountDownTimeState(bool state)
	{
		if(state)
			AddTransNotify("ResumeCountTimeDown");
		else
			AddTransNotify("StopCountTimeDown");
	}

    //进行补花的动作，补花一次
	protected virtual void DoBuHuaAction()
	{
		// Round i covers only players with more than i rounds: with one player at 2 rounds and
		// another at 1, depth is 2, round 0 plays both and round 1 only the first. Within a round
		// the flowers leave the hand and reach the table before the replacements are drawn.
		for (int i = 0; i < m_buFlowerDepth; ++i)
		{
			//当前补花次数
			int curTimes = i;
			//删除手上的补花牌
            DeleteHandHuaMJ(curTimes);
			//补花的手势
			PlayBuHuaHand(curTimes);
			//把手上的花牌显示在台面上
            MakeOpenlyHuaMJ(curTimes);
			//抓新的牌
            DrawNewHandMJ(curTimes);
		}     
	}

	//删除手上的花牌
    protected virtual void DeleteHandHuaMJ(int curTimes)
	{
		// All qualifying players' flowers for this round go out together in a single
		// MutilDeleteOwnHuaCard notification.
		MutilDisCardsOwnData deleteData = new MutilDisCardsOwnData();
		deleteData.discardList = new List<DisCardsOwnData>();
		for (int i = 0; i < m_playerBuFlowerData.Count; ++i)
		{
			if (m_playerBuFlowerData[i].buFlowerTimes > curTimes)
			{
				DisCardsOwnData cardData = new DisCardsOwnData();
				cardData.localSeatId = m_playerBuFlowerData[i].localSeatId;
				cardData.mjIndexList = new List<int>();
				for (int j = 0; j < m_playerBuFlowerData[i].buFlowerList[curTimes].flowers.Count; ++j)
				{
					cardData.mjIndexList.Add(m_playerBuFlowerData[i].buFlowerList[curTimes].flowers[j]);
				}
				deleteData.discardList.Add(cardData);

			}
		}
		AddTransNotify("MutilDeleteOwnHuaCard", deleteData);
	}

	//播放补花手势
    protected virtual void PlayBuHuaHand(int curTimes)
	{
        List<HandGesData> handGesDatas = new List<HandGesData>();
		for (int i = 0; i < m_playerBuFlowerData.Count; ++i)
		{
			if (m_playerBuFlowerData[i].buFlowerTimes > curTimes)
			{
				HandGesData handData = new HandGesData();
				handData.localSeat = m_playerBuFlowerData[i].localSeatId;
				// Only the first flower of the round drives the gesture, so a round is expected to
				// hold at least one flower.
				handData.MjData = m_playerBuFlowerData[i].buFlowerList[curTimes].flowers[0];
                handData.ActionType = HandActionType.BuFlowers;
                handGesDatas.Add(handData);
			}
		}
        AddTransNotify("PlayBuFlowerHand", handGesDatas);
	}

	//把花牌显示出来
    protected virtual void MakeOpenlyHuaMJ(int curTimes)
	{
		// Reveals the same flowers that DeleteHandHuaMJ removed for this round, so the table shows
		// exactly what left the hand.
		List<BuFlowerMjData> mjDatas = new List<BuFlowerMjData>();
		for (int i = 0; i < m_playerBuFlowerData.Count; ++i)
		{
			if (m_playerBuFlowerData[i].buFlowerTimes > curTimes)
			{
				BuFlowerMjData mjData = new BuFlowerMjData();
				mjData.localSeatId = m_playerBuFlowerData[i].localSeatId;
				mjData.mjList = new List<int>();
				for (int j = 0; j < m_playerBuFlowerData[i].buFlowerList[curTimes].flowers.Count; ++j)
				{
					mjData.mjList.Add(m_playerBuFlowerData[i].buFlowerList[curTimes].flowers[j]);
				}
				mjDatas.Add(mjData);
			}
		}
        AddTransNotify("MakeBuFlowerMJ", mjDatas);
	}

	//抓新的手牌
    protected virtual void DrawNewHandMJ(int curTimes)
	{
        List<BuFlowerMjData> mjDatas = new List<BuFlowerMjData>();
		for (int i = 0; i < m_playerBuFlowerData.Count; ++i)
		{
			if (m_playerBuFlowerData[i].buFlowerTimes > curTimes)
			{
				BuFlowerMjData mjData = new BuFlowerMjData();
				mjData.localSeatId = m_playerBuFlowerData[i].localSeatId;
				mjData.mjList = new List<int>();
				// 开局补花的时候不执行动画
                mjData.isOffect = !m_isBeginBuHua;
				// For the local player the drawn tiles are used directly; each tile added also
				// emits one DeleteWallMJ, so the wall shrinks by the number of tiles drawn.
				if (m_playerBuFlowerData[i].isSelf)
				{
					for (int j = 0; j < m_playerBuFlowerData[i].buFlowerList[curTimes].tiles.Count; ++j)
					{
						// A true noTile skips both the wall removal and the added tile, so nothing
						// is drawn for that round.
						if (!m_playerBuFlowerData[i].buFlowerList[curTimes].noTile) {
							AddTransNotify ("DeleteWallMJ");
							mjData.mjList.Add (m_playerBuFlowerData [i].buFlowerList [curTimes].tiles [j]);
						}
					}
				}
				else
				{
					// Other seats use their tiles when the server sent any; otherwise one
					// placeholder value is added per flower, so the drawn count still matches the
					// flowers replaced.
					if (m_playerBuFlowerData[i].buFlowerList[curTimes].tiles!=null && m_playerBuFlowerData[i].buFlowerList[curTimes].tiles.Count>0)
					{
						for (int j = 0; j < m_playerBuFlowerData[i].buFlowerList[curTimes].tiles.Count; ++j)
						{
							if (!m_playerBuFlowerData[i].buFlowerList[curTimes].noTile) {
								AddTransNotify ("DeleteWallMJ");
								mjData.mjList.Add (m_playerBuFlowerData [i].buFlowerList [curTimes].tiles [j]);
							}
						}
					}
					else
					{
						//empty tiles
						for (int j = 0; j < m_playerBuFlowerData[i].buFlowerList[curTimes].flowers.Count; ++j)
						{
							if (!m_playerBuFlowerData[i].buFlowerList[curTimes].noTile) {
								AddTransNotify ("DeleteWallMJ");
								//make the first mjIndexList to be wan of manzu
								mjData.mjList.Add(2);
							}
						}
					}
				}      
				// Each seat's list is sorted before sending, so the server's draw order is not
				// kept.
				mjData.mjList.Sort();
				mjDatas.Add(mjData);
			}
		}
        AddTransNotify("DrawFlowersMJs", mjDatas);
		// During opening replacement a SortMj for the local seat follows the draws on every round
		// call, only if the local player had at least one round; break stops after the first
		// match.
		if (m_isBeginBuHua)
		{
			//开局补花结束：排序所有的牌
            for (int i = 0; i < m_playerBuFlowerData.Count; ++i)
			{
				if (m_playerBuFlowerData[i].isSelf && m_playerBuFlowerData[i].buFlowerTimes > 0)
				{
				    AddTransNotify("SortMj", m_playerBuFlowerData[i].localSeatId);
                    break;
				}
			}
		} 
	}

	protected virtual void DelayWaitTime()
	{
		// Only opening replacement adds a pause, with delayTime 0.6, queued before the gang and hu
		// prompts.
		if (m_isBeginBuHua)
		{
			CommonDelayData delayData = new CommonDelayData();
			delayData.delayTime = 0.6f;
			AddTransNotify("CommonDelayNotify", delayData);
		}
	}

	//设置自己的点击状态
	protected virtual void SetSelfClickState()
	{
        // Clicking is re-enabled only for a mid-game replacement that involved the local player
        // who has not confirmed ting, and then from the delay's onComplete callback instead of
        // straight away; every other case disables clicking.
        if (!m_isBeginBuHua && m_hasSelf && !mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing)
        {
			CommonDelayData delayData = new CommonDelayData();
			delayData.onComplete = delegate
			{
                SendNotification("SetCanClickMJ", true);
			};
			AddTransNotify("CommonDelayNotify", delayData);
        }
        else
        {
            AddTransNotify("SetCanClickMJ", false);
        }	
	}

	//吃的操作
	protected virtual void DoChiAction()
	{
	}
	//碰的操作
	protected virtual void DoPengAction()
	{
	}
	//听的操作
	protected virtual void DoTingAction()
	{
		//听什么时候都不显示
	}
	//杠的操作
	protected virtual void DoGangAction()
	{
		//补花杠只会先补花，所以可以不检查
		if (m_selfPlayInfo == null)
		{
			return;
		}

		// Gang options come from the local player's own entry rather than the whole result, and
		// nothing is offered when no local entry was parsed.
		OptionData data = SvrFieldUtility.GetGangActionData(m_selfPlayInfo);
		if (data != null)
		{
			AddTransNotify("ShowOption", data);
		}
	}
	//胡的操作
	protected virtual void DoHuAction()
	{
		if (m_selfPlayInfo == null)
        {
            return;
        }

        // Hu reads its tile from the "win_tile" field of the local player's entry.
        OptionData data = SvrFieldUtility.GetHuActionData(m_selfPlayInfo, "win_tile");
        if (data != null)
        {
            AddTransNotify("ShowOption", data);
        }
	}
	//吃碰杠胡操作
	public virtual void DoOperateAction()
	{
		DoChiAction();
		DoPengAction();
		DoGangAction();
		DoTingAction();
		DoHuAction();
	}

	//显示听箭头
	protected virtual void ShowTingArrows()
	{
		if (m_selfPlayInfo == null)
        {
            return;
        }
       
        int fanShu = mGameTableProxy.GetGameTableData.max_fan;
        // Ting arrows also come from the local entry, using the table's max_fan.
        List<TingAction> ting_datas = SvrFieldUtility.GetTingActionDatas(m_selfPlayInfo, fanShu);
        if(ting_datas != null && ting_datas.Count > 0)
            AddTransNotify("RefreshArrow", ting_datas);
	}

	//解析补花数据
	private void PareseBuHuaData(JsonData result)
	{
		// Rebuilds the list from scratch; each seat id becomes a view position, and a player
		// counts as local when that position equals SelfViewPos.
		m_playerBuFlowerData = new List<StartPlayerBuFlowerData>();
        for (int i = 0; i < result["players"].Count; ++i)
        {
			StartPlayerBuFlowerData data = new StartPlayerBuFlowerData();
            JsonData playerInfo = result["players"][i];
            data.localSeatId = mGameTableProxy.GetViewPos(playerInfo["seatId"].ToInt32());
			data.buFlowerList = new List<BuFlowerResult>();
			data.isSelf = data.localSeatId == mGameTableProxy.SelfViewPos;
            if (playerInfo["bu_flower_results"] != null)
            {
				// Depth keeps the largest round count across players, for example counts 1, 3 and
				// 0 give 3.
				data.buFlowerTimes = playerInfo["bu_flower_results"].Count;
                if (m_buFlowerDepth < data.buFlowerTimes)
                    m_buFlowerDepth = data.buFlowerTimes;
                for (int j = 0; j < playerInfo["bu_flower_results"].Count; ++j)
                {
					BuFlowerResult flowerResult = new BuFlowerResult();
                    flowerResult.flowers = new List<int>();
					JsonData buResult = playerInfo["bu_flower_results"][j];
                    for (int k = 0; k < buResult["flowers"].Count; ++k)
                    {
                        flowerResult.flowers.Add(buResult["flowers"][k].ToInt32());
                    }
                    if (buResult["tiles"] != null)
                    {
                        // tiles stays null when the field is absent, which the non-local branch of
                        // DrawNewHandMJ checks before falling back to placeholders.
                        flowerResult.tiles = new List<int>();
                        for (int k = 0; k < buResult["tiles"].Count; ++k)
                        {
                            flowerResult.tiles.Add(buResult["tiles"][k].ToInt32());
                        }
                    }
                    if (buResult["noTile"] != null) 
                    {
                        // noTile becomes true only for a value of 1; any other value or a missing
                        // field leaves it false.
                        flowerResult.noTile = buResult ["noTile"].ToInt32 () == 1;
                    }
                    data.buFlowerList.Add(flowerResult);
                }
            }
            m_playerBuFlowerData.Add(data);
			// m_hasSelf needs at least one round, but m_selfPlayInfo is kept even with zero
			// rounds, so the prompts still read the local entry.
			if (data.isSelf && data.buFlowerTimes > 0)
				m_hasSelf = true;
            if (data.isSelf)
            {
                m_selfPlayInfo = playerInfo;
            }
        }
	}
}

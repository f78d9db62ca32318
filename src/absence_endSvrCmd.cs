/*
 * Applies the server message that completes every seat's suit-absence (dingque) choice to the
 * mahjong table. It reads the reconnect flag and finds the local player's seat data, then updates
 * table state, hides a winner's own hand, publishes every seat's chosen color and offers gang, hu
 * and ting prompts. ExecuteStep runs the steps in a fixed order because SetData fills the fields
 * (reconnect flag, proxies, own PlayerData) that every later step reads. Each step is virtual, so
 * a subclass can replace one stage without changing the order.
 */
using UnityEngine;
using UnityEngine.Events;
using PureMVC.Interfaces;

using System.Collections.Generic;

using DG.Tweening;
using LitJson;

public class absence_endSvrCmd : BaseGameSvrCmd
{
	//是否是断线重连
	protected bool m_IsReconned;
	//自己的基本信息
	protected PlayerData selfPlayer;
	//账户代理器
	protected AccountProxy accProxy;
	//换三张代理器
    protected HuanSanZhangProxy huanSanZhangProxy;

    /// <summary>
    /// Resets every field this class adds back to its default, after the base reset.
    /// </summary>
    protected override void ClearData()
    {
        base.ClearData();
		m_IsReconned = false;
		selfPlayer = null;
		accProxy = null;
		huanSanZhangProxy = null;
    }

    protected override void ExecuteStep()
    {
		SetData();

        SetTableState();
        HuGrayOwnCard();
        NotifyDingQueComplete();
		DoOperateAction();
		ShowTingArrows();
    }

	protected virtual void SetData()
	{
		//是否是断线重连
		m_IsReconned = mResult["reconnect"] != null && mResult["reconnect"].ToBool();
		//换三张代理器
        huanSanZhangProxy = Facade.RetrieveProxy(HuanSanZhangProxy.NAME) as HuanSanZhangProxy;
		//账户代理器
        accProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
		//设置自己的信息
        if (mGameTableProxy != null)
        {
            // Scans every seat; if more than one seat held the account's user id the last one
            // visited would be kept, and with no match selfPlayer stays null, which keeps
            // ShowDingQueGrayCard from enabling clicks.
            foreach (KeyValuePair<int, PlayerData> pair in mGameTableProxy.playerSeatDic)
            {
                if (pair.Value.userId == accProxy.GetData.userId)
                {
                    selfPlayer = pair.Value;
                }
            }
        }
	}

    protected virtual void SetTableState()
    {
        AddImmediateNotify("SetIsHuanPaiOverState", true);
        //设置操作ID
        if (mResult["action_id"] != null)
        {
            mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
        }

        if (!m_IsReconned)
        {
            //倒计时通知
            CountDownData countTime = new CountDownData();
            // timeOut is read without a presence check, so a non-reconnect message is expected to
            // carry it.
            countTime.time = mResult["timeOut"].ToInt32();
            AddTransNotify("CountTimeDown", countTime);
        }

        //方向通知
        DirectionInfo directInfo = new DirectionInfo();
        // A fresh round points at ZuanSeatId, while a reconnect points at the seat whose turn the
        // table data already records.
        directInfo.currDirect = mGameTableProxy.ZuanSeatId;
        if (m_IsReconned)
        {
            directInfo.currDirect = mGameTableProxy.GetGameTableData.currentPlayerSeatId;
        }
        AddTransNotify("SetCurDiretion", directInfo);
    }

    //胡牌，隐藏自己手牌
    protected virtual void HuGrayOwnCard()
    {
        if (mGameTableProxy != null)
        {
            foreach (KeyValuePair<int, PlayerData> item in mGameTableProxy.playerSeatDic)
            {
                // Only the local player's seat, and only once its state is "win", triggers the
                // hide; the single seat and the one-element list carry the same view position.
                if (item.Value.userId == accProxy.GetData.userId && item.Value.state == "win")
                {
					HandMJData handData = new HandMJData();
                    handData.localSeat = mGameTableProxy.GetViewPos(item.Value.seatId);
					handData.localSeatList = new List<int>{mGameTableProxy.GetViewPos(item.Value.seatId)};
					AddImmediateNotify("HuHideOwnCard", handData);
                }
            }
        }
    }

    //显示自己定缺的牌
    protected virtual void NotifyDingQueComplete()
    {
        JsonData colorList = mResult["color"];
        DingQueData dingQueData = new DingQueData();
        List<int> list = new List<int>();

        // Rotates the per-seat color array so it starts at mResult["seatId"]: with four colors and
        // seatId 2 this loop adds entries 2 and 3, then the while loop appends entries 0 and 1,
        // giving [c2, c3, c0, c1]. The while loop stops once the list is as long as the source.
        for (int i = mResult["seatId"].ToInt32(); i < colorList.Count; ++i)
        {
            list.Add(colorList[i].ToInt32());
        }
        int index = 0;
        while (list.Count < colorList.Count)
        {
            list.Add(colorList[index].ToInt32());
            ++index;
        }

        dingQueData.color = list;
        // Marked true when either the gang_action or the win_degree field is present, whatever its
        // value.
        dingQueData.isHuAndGang = (mResult["gang_action"] != null || mResult["win_degree"] != null);
        AddImmediateNotify("DingQueComplete", dingQueData);
        ShowDingQueGrayCard(list);
    }
    
	//显示定缺灰色手牌
    protected virtual void ShowDingQueGrayCard(List<int> colorList)
    {
        // The first entry of the rotated list, the color of the seat named by seatId, is stored as
        // the HuanSanZhang data's Color.
        huanSanZhangProxy.GetData.Color = colorList[0];
        
        //显示黑白色的手牌
        DisCardsOwnData cardData = new DisCardsOwnData();
        cardData.localSeatId = 1;
        cardData.mjIndexList = null;
        // Clicking is enabled and a recommended sort requested only on the local seat's turn, with
        // its PlayerData found, not yet won and last_send_tile equal to -1; ArrangeMJ and
        // DingQueGrayCard are sent in every case.
        if (mGameTableProxy.GetGameTableData.currentPlayerSeatId == mGameTableProxy.GetGameTableData.selfSeatId
            && selfPlayer != null
            && selfPlayer.state != "win"
            && selfPlayer.last_send_tile == -1)
        {
            AddImmediateNotify("SetCanClickMJ", true);
            cardData.isRecommendSort = true;
        }
        AddImmediateNotify("ArrangeMJ", cardData);
        AddImmediateNotify("DingQueGrayCard");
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
		//听的操作无
	}
	//杠的操作
	protected virtual void DoGangAction()
	{
		OptionData data = SvrFieldUtility.GetGangActionData(mResult);
		if (data != null)
		{
			AddTransNotify("ShowOption", data);
		}
	}
	//胡的操作
	protected virtual void DoHuAction()
	{
		// Hu data is read from the "tile" field of this message.
		OptionData data = SvrFieldUtility.GetHuActionData(mResult, "tile");
		if (data != null)
		{
			AddTransNotify("ShowOption", data);
		}
	}
	//吃碰杠胡操作
	public virtual void DoOperateAction()
	{
		// Chi, peng and ting are empty hooks here; gang is offered before hu, and each is shown
		// only when SvrFieldUtility returns data.
		DoChiAction();
		DoPengAction();
		DoGangAction();
		DoTingAction();
		DoHuAction();
	}

	//显示听箭头
	protected virtual void ShowTingArrows()
	{
        // The table's max_fan is passed to the ting parser, and arrows are refreshed only when at
        // least one entry comes back.
        int fanShu = mGameTableProxy.GetGameTableData.max_fan;
        List<TingAction> ting_datas = SvrFieldUtility.GetTingActionDatas(mResult, fanShu);
        if(ting_datas != null && ting_datas.Count > 0)
            AddTransNotify("RefreshArrow", ting_datas);
	}
}

/*
 * Processes the banker's first-tile message: it records whether the named seat is the local one,
 * stores the action id, hides any open option, restarts the countdown unless reconnecting and
 * points the direction indicator there. It then offers gang, hu and ting prompts and sets tile
 * clicks from the seat check, which is why SetData runs first.
 */
using UnityEngine;
using UnityEngine.Events;
using PureMVC.Interfaces;

using System.Collections.Generic;

using DG.Tweening;
using LitJson;

public class banker_first_tile_ext_infoSvrCmd : BaseGameSvrCmd
{
	//是否是自己回合
	protected bool isSelf;
	//是否有手牌
	protected bool hasHand;

    protected override void ClearData()
    {
        base.ClearData();
        isSelf = false;
        hasHand = false;
    }

    protected override void ExecuteStep()
	{
		SetData();
		
		SetTableState();
		
		DoOperateAction();
		
		ShowTingArrows();
		
		SetSelfClickStatus();
	}
	
	
	public virtual void SetData()
	{
		// Without a seatId field isSelf keeps its ClearData value of false, so clicking ends up
		// disabled.
		if (mResult["seatId"] != null)
		{
			isSelf = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()) == mGameTableProxy.SelfViewPos;
		}
	}
	public virtual void SetTableState()
	{
		mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
		//操作隐藏
		AddTransNotify("HideOption");
		// The countdown restarts unless reconnect is present and true; this message uses the
		// lowercase key timeout.
		if (mResult["reconnect"]==null || !mResult["reconnect"].ToBool())
        {
		    //倒计时通知
			CountDownData countTime = new CountDownData();
			countTime.time = mResult["timeout"].ToInt32();
			AddTransNotify("CountTimeDown", countTime);
		}
		
		//方向通知
		DirectionInfo directInfo = new DirectionInfo();
		// Direction uses the raw server seat id, not the view position compared in SetData.
		directInfo.currDirect = mResult["seatId"].ToInt32();
		AddTransNotify("SetCurDiretion", directInfo);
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
		// Hu reads the "win_tile" field directly from this message.
		OptionData data = SvrFieldUtility.GetHuActionData(mResult,"win_tile");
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
        int fanShu = mGameTableProxy.GetGameTableData.max_fan;
        List<TingAction> ting_datas = SvrFieldUtility.GetTingActionDatas(mResult, fanShu);
        if(ting_datas != null && ting_datas.Count > 0)
            AddTransNotify("RefreshArrow", ting_datas);
	}

	//设置自己是否可以点击，代表状态
	protected virtual void SetSelfClickStatus()
	{
		if (isSelf)
		{
            //自己摸牌，可以点击
            AddTransNotify("SetCanClickMJ", true);
        }
        else
        {
            AddTransNotify("SetCanClickMJ", false);
        }
	}

}

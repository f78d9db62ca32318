/*
 * Shows a two-button confirmation when the player tries to leave the table. It copies the two
 * recognised quit-check entries from GameConstDataMgr into checkDic. It then picks the prompt text
 * in this priority order: a claimable task red point, a claimable in-match reward, unfinished
 * tasks, and everything finished. The panel's buttons forward to the callbacks carried in the
 * notification body. Afterwards HoverBtnInGameTable is sent with check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using UnityEngine;
using DG.Tweening;

public class QuitTableCheckCmd : SimpleCommand
{
	private GameTableProxy gameTableProxy;
	private GameDataProxy gameDataProxy;
	private TaskProxy taskProxy;
	/// <summary>
	/// Set only in the first two branches of Execute; it is the payload of the final
	/// HoverBtnInGameTable notification.
	/// </summary>
	QuitCheckType check;
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		//因为任务的检查比较后面，这次不判断notify类型
		QuitTableCheckData quitTalbleCheckData = notification.Body as QuitTableCheckData;

		gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
		taskProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>();
		// Flags the back window as shown before the panel is created.
		gameTableProxy.GetGameTableData.isBackWinShow = true;

		// Only the keys "任务" and "对局小任务" are copied; all other config entries are ignored. The
		// lookups below need the matching entry present, or the dictionary indexer throws.
		foreach (var item in GameConstDataMgr.quitGameCheckConfig)
		{
			switch (item.Key)
			{
				case "任务":
					checkDic[QuitCheckType.task] = item.Value;
					break;
				case "对局小任务":
					checkDic[QuitCheckType.littleTaskInTable] = item.Value;
					break;
				default:
					break;
			}
		}
		// Rebuilds checkDic ordered by weight; the branches below still read entries by key.
		checkDic = checkDic.OrderBy(x => x.Value.weight).ToDictionary(x => x.Key, x => x.Value);
		string text = "";

		if (TaskCanReceive)
		{
			text = checkDic[QuitCheckType.task].haveTxt;
			check = QuitCheckType.task;
		}
		else if (gameTableProxy != null && gameTableProxy.GetGameTableData.canReceiveTaskInGameReward)
		{
			text = checkDic[QuitCheckType.littleTaskInTable].haveTxt;
			check = QuitCheckType.littleTaskInTable;
		}
		else if (!IsAllTaskFinish || !IsAllTaskInGameFinish)
		{
			text = checkDic[QuitCheckType.littleTaskInTable].noRewardTxt;
		}
		else
		{
			text = checkDic[QuitCheckType.littleTaskInTable].finishTxt;
		}

		ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", new TwoBtnTipsData()
		{
			text = text,
			sureBtnTxt = "冷酷退出",
			cancelBtnTxt = "再玩玩",
			yesCallBack = () =>
			{
				// The body is read with an as cast, so a missing or differently typed body gives
				// null; the guard then makes the button do nothing.
				if (quitTalbleCheckData != null)
				{
					quitTalbleCheckData.yesCallBack();
				}
			},
			noCallBack = () =>
			{
				if (quitTalbleCheckData != null)
				{
					quitTalbleCheckData.noCallBack();
				}
			}
		}, UIManager.UIOpenAction.DestorySameLayer, false);
		SendNotification("HoverBtnInGameTable", check);
	}

	//任务一键领取按钮是否显示
	public bool TaskCanReceive => Singleton<RedPointManager>.instance.GetRedPointSystemState("RedPointTaskSystem");

	//任务界面是否全部完成
	public bool IsAllTaskFinish
	{
		get
		{
			// Reads taskProxy, which is only assigned inside Execute, so this property is valid
			// only after Execute has started.
			return taskProxy.GetData.IsNormalTaskAllFinish;
		}
	}

	//对局中小任务是否全部完成
	public bool IsAllTaskInGameFinish
	{
		get
		{
			return gameTableProxy.GetGameTableData.isAllTaskInGameComplete;
		}
	}

	/// <summary>
	/// Filled per Execute from config, keyed by the check type chosen for the prompt.
	/// </summary>
	private Dictionary<QuitCheckType, QuitGameCheckConfigData> checkDic = new Dictionary<QuitCheckType, QuitGameCheckConfigData>();
}

public class QuitTableCheckData
{
	public Action yesCallBack;
	public Action noCallBack;
}

/*
 * Drives the ticket task popup. It fills the panel's list from UITicketTaskRefreshTask, routes Go
 * clicks to room selection or a share, and claims rewards through happyBag notifications. Sharing
 * is tracked across calls: ShareGame records the task, and native_share_success claims it when the
 * socket is connected. Otherwise the claim waits for ReconnectSuccess. OnRegister must have
 * fetched AccountProxy before any share starts.
 */
using LGui;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;

public class UITicketTaskMediator : Mediator
{
	public class UITicketTaskNotifitcation
	{
		public const string UITicketTaskRefreshTask = "UITicketTaskRefreshTask";
	}

	private AccountProxy accountProxy;

	private TaskProxy taskProxy;

	private bool isSharingGame;

	private TaskCompleteDetail shareTaskData;

	private string GetShareAwardKey = "share_dahu";

	private bool mNeedGetAwardAfterConnect;

	protected UITicketTaskPanel GetUIPanel
	{
		get
		{
			return base.ViewComponent as UITicketTaskPanel;
		}
	}

	public UITicketTaskMediator(string mediatorName, object viewComponent = null)
		: base(mediatorName, viewComponent)
	{
		GetUIPanel.OnGoBtnCall += delegate(RefreshTaskData Arguments)
		{
			if (Arguments != null)
			{
				RefreshTaskData refreshTaskData = Arguments;
				if (refreshTaskData.kindIdData.buttonState != null && refreshTaskData.kindIdData.buttonState.Count != 0)
				{
					string todo = refreshTaskData.kindIdData.buttonState[0].todo;
					if (todo.Contains("xueliu"))
					{
						GetUIPanel.Show(false);
						UIManager.DestroyUI("UITicketPanel");
						string body = "xueliu";
						ApplicationFacade.Instance.SendNotification("GoToSelectRoom", body);
					}
					else if (todo.Contains("share"))
					{
						ShareGame(refreshTaskData);
					}
				}
			}
		};
		GetUIPanel.OnGetBtnCall += delegate(TaskCompleteDetail data)
		{
			if (data != null)
			{
				// Hides the panel, then requests the reward for that task with the readaddsreward
				// action.
				GetUIPanel.Show(false);
				TaskGetRewardData taskGetRewardData = new TaskGetRewardData();
				taskGetRewardData.taskId = data.taskId;
				taskGetRewardData.kindId = data.kindId;
				taskGetRewardData.action = "readaddsreward";
				SendNotification("happyBag", taskGetRewardData);
			}
		};
	}

	public override string[] ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("UITicketTaskRefreshTask");
		list.Add("native_share_success");
		list.Add("ShowAddPop");
		list.Add("ReconnectSuccess");
		return list.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		if (notification.Name == "native_share_success")
		{
			ShareSuccess();
		}
		else if (notification.Name == "ReconnectSuccess")
		{
			// Retries only when a share succeeded while the connection was down.
			if (mNeedGetAwardAfterConnect)
			{
				ShareSuccess();
			}
		}
		else if (notification.Name == "UITicketTaskRefreshTask")
		{
			List<RefreshTaskData> dataLst = notification.Body as List<RefreshTaskData>;
			GetUIPanel.RefreshTasks(dataLst);
		}
		else if (notification.Name == "ShowAddPop")
		{
			GetUIPanel.Show(true);
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();
		accountProxy = (AccountProxy)ApplicationFacade.Instance.RetrieveProxy("AccountProxy");
		if (accountProxy == null)
		{
			throw new Exception("AccountProxyis null.");
		}
		taskProxy = (TaskProxy)base.Facade.RetrieveProxy(TaskProxy.NAME);
		if (taskProxy == null)
		{
			throw new Exception(TaskProxy.NAME + "is null.");
		}
	}

	/// <summary>
	/// Records the task before opening the share, so ShareSuccess can still find it when the native
	/// callback arrives later.
	/// </summary>
	private void ShareGame(RefreshTaskData data)
	{
		shareTaskData = data.taskCompleteDetail;
		isSharingGame = true;
		string url = GameLocalResConfig.game2v2InviteFriendUrl;
		GameUtility.ShareUrlWithParam(null, url, "好友邀请你来玩麻将啦", accountProxy.GetData.UserName + "等你和TA一起组队来一局，速度来");
	}

	private void ShareSuccess()
	{
		// Success notifications are ignored unless a share is pending with task data.
		if (isSharingGame && shareTaskData != null)
		{
			if (SocketGate.Instance.IsConnected && MonoSingleton<ReconnectHelper>.Instance.IsConnectSuccess)
			{
				GetShareAward();
			}
			else
			{
				mNeedGetAwardAfterConnect = true;
			}
		}
	}

	/// <summary>
	/// Claims with the share_dahu action and then clears all share state. A repeated success or
	/// reconnect notification therefore cannot claim the same task again.
	/// </summary>
	private void GetShareAward()
	{
		TaskGetRewardData taskGetRewardData = new TaskGetRewardData();
		taskGetRewardData.action = GetShareAwardKey;
		taskGetRewardData.taskId = shareTaskData.taskId;
		taskGetRewardData.kindId = shareTaskData.kindId;
		ApplicationFacade.Instance.SendNotification("happyBag", taskGetRewardData);
		shareTaskData = null;
		isSharingGame = false;
		mNeedGetAwardAfterConnect = false;
	}
}

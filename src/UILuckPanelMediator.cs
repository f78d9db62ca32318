/*
 * Connects a roulette panel's events to lottery notifications, analytics reports and a prize
 * popup. The constructor only subscribes handlers. roleProxy is set in OnRegister and lotteryProxy
 * in the show handler, so both must be set before any other handler fires. Starting a spin sends a
 * "receive" lottery request. When the spin stops, a prize popup opens: a super-lottery prize
 * reloads the wheel, and any other prize refreshes money, sends a "query" request and closes the
 * panel. The video variant adds an ad path that ends in OnWatchAdEnd.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using LitJson;
using System;
using System.Collections.Generic;

public class UILuckPanelMediator : Mediator
{
	public static string UILuckMediatorName = "UILuckMediatorName";
	protected UILuckPanel GetUILuckPanel { get { return ViewComponent as UILuckPanel; } }

	RoleProxy roleProxy;
	LotteryProxy lotteryProxy;

	public UILuckPanelMediator(string mediatorName, object viewComponent = null ) : base(mediatorName, viewComponent)
	{
		// Without a view there is nothing to subscribe to, so the mediator keeps no handlers.
		if (viewComponent == null)
		{
			return;
		}
		GetUILuckPanel.OnCloseCommonCall += () =>
		{
			UIManager.DestroyUI("UILuckPanel", true);
			//BI埋点[20022]    领取金币动效关闭按钮点击
			MonoSingleton<TalnotiaSDK>.Instance.BIReport((20022).ToString(),new List<string>
				{
					roleProxy.GetData.isNewUser.ToString(),
				});
			MonoSingleton<PopupManager>.Instance.ClosePanelCall("UILuckPanel");
		};

		// Runs when the spin stops. It reports progress, then opens a prize popup whose confirm
		// callback decides what happens next.
		GetUILuckPanel.OnLuckPanelStopCall += (bool isProgressEnd,ShowRewardData showRewardData)=>{
			SendNotification("isFinishLuckReceive",isProgressEnd);

			//BI埋点[20020]    领取金币动效结束
			MonoSingleton<TalnotiaSDK>.Instance.BIReport((20020).ToString(),new List<string>
				{
					roleProxy.GetData.isNewUser.ToString(),
				});

			PrizeTipsData prizeTipsData = new PrizeTipsData();
			prizeTipsData.prizeTipsType = PrizeTipsType.NormalBtnNeedClick;
			prizeTipsData.showRewardData = showRewardData;
			prizeTipsData.yesCallBack = () => {
				//BI埋点[20021]    领取金币动效领取按钮点击
				MonoSingleton<TalnotiaSDK>.Instance.BIReport((20021).ToString(),new List<string>
					{
						roleProxy.GetData.isNewUser.ToString(),
					});
				GetUILuckPanel.arrow.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0, 0, 0));//停止时箭头变成默认
				bool isSuperLottery = false;
				// A reward with itemId "user:lottery" means the prize is a super-wheel spin. The
				// first match ends the scan.
				for (int i = 0; i < showRewardData.rewardList.Count; i++)
				{
					if (showRewardData.rewardList[i].itemId=="user:lottery")
					{
						isSuperLottery = true;
						break;
					}
				}
				if (isSuperLottery)
				{
					GetUILuckPanel.isSuperLottery = true;//判断是否是超级转盘
					List<LotteryDetail> ld = new List<LotteryDetail>();

					// The wheel config is chosen by the proxy's own flag, not by the reward just
					// found.
					if (lotteryProxy.GetData.isSuperLottery)
					{
						ld = lotteryProxy.GetData.superLotteryConfig;
					}
					else
					{
						ld = lotteryProxy.GetData.normalLotteryConfig;
					}

					GetUILuckPanel.InitLuck(ld, lotteryProxy.GetData.lotteryDaysRewardData);
				}
				else
				{
					// Ordinary prize: refresh money, clear the super flag, send a "query"
					// lotteryCheckin request and close the panel.
					SendNotification("UpdateMoney");
					GetUILuckPanel.isSuperLottery = false;
					//做奖励领取
					LotteryRequestData data = new LotteryRequestData();
					data.action = "query";
					SendNotification("lotteryCheckin", data);
					GetUILuckPanel.CloseCommon();
				}
			};
			ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel",prizeTipsData,UIManager.UIOpenAction.DestorySameLayer);
		};

		// Works like the stop handler but opens the ad version of the popup. The normal button
		// claims the prize directly. The double button plays a reward ad and closes the panel
		// straight away.
		GetUILuckPanel.OnLuckPanelStopWithVideoCall += (bool isProgressEnd, ShowRewardData showRewardData) =>
		{
			MonoSingleton<TalnotiaSDK>.Instance.BIReport((23001).ToString(), null);
			SendNotification("isFinishLuckReceive", isProgressEnd);

			//BI埋点[20020]    领取金币动效结束
			MonoSingleton<TalnotiaSDK>.Instance.BIReport((20020).ToString(), new List<string>
				{
					roleProxy.GetData.isNewUser.ToString(),
				});

			PrizeTipsData prizeTipsData = new PrizeTipsData();
			prizeTipsData.prizeTipsType = PrizeTipsType.AdBtnNeedClick;
			prizeTipsData.showRewardData = showRewardData;
			prizeTipsData.normalCallBack = () => {
				OnLuckTipsGetBtn();
			};
			prizeTipsData.doubleCallBack = () => {
				MonoSingleton<TalnotiaSDK>.Instance.BIReport((23003).ToString(), null);
				// OnWatchAdEnd is passed as the ad callback; it makes the claim and then reports
				// the ad watch.
				MonoSingleton<AdboxManager>.Instance.OpenRewardAd("UILuckPanel",OnWatchAdEnd);
				GetUILuckPanel.CloseCommon();
			};
			ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", prizeTipsData, UIManager.UIOpenAction.DestorySameLayer);
		};

		// Fires when the spin starts. It sends a "receive" lotteryCheckin request, while the stop
		// paths later send "query".
		GetUILuckPanel.OnStartRotateCall += (bool isProgressEnd)=>{
			SendNotification("isFinishLuckReceive",isProgressEnd);
			//BI埋点[20019]    转盘动效出来后
			MonoSingleton<TalnotiaSDK>.Instance.BIReport((20019).ToString(),new List<string>
				{
					roleProxy.GetData.isNewUser.ToString(),
				});
			LotteryRequestData data = new LotteryRequestData();
			data.action = "receive";
			SendNotification("lotteryCheckin", data);
		};

		GetUILuckPanel.OnBtnStartClickCall += ()=>{
			// isDiaplayLottery gates spins. When it is false, only a toast appears and the wheel
			// stays still.
			if (lotteryProxy.GetData.isDiaplayLottery) {
				GetUILuckPanel.StartRotate ();
			} else {
				ApplicationFacade.Instance.CreateUIHandle ("UIToastPanel","今日转盘次数已经用完 ~",UIManager.UIOpenAction.DestorySameLayer);
			}
		};

		GetUILuckPanel.OnShowCall += ()=>{
			// This is the only place lotteryProxy is assigned, so the handlers that read it depend
			// on this one running first.
			lotteryProxy = Facade.RetrieveProxy("LotteryProxy") as LotteryProxy;

			List<LotteryDetail> ld = new List<LotteryDetail>();

			if (lotteryProxy.GetData.isSuperLottery)
			{
				ld = lotteryProxy.GetData.superLotteryConfig;
			}
			else
			{
				ld = lotteryProxy.GetData.normalLotteryConfig;
			}

			GetUILuckPanel.InitLuck(ld, lotteryProxy.GetData.lotteryDaysRewardData);
			//BI埋点[20018]    转盘动效出来时
			MonoSingleton<TalnotiaSDK>.Instance.BIReport((20018).ToString(),new List<string>
				{
					roleProxy.GetData.isNewUser.ToString(),
				});
			SendNotification("HallActivityCliCmd", new DoubleRequestArg("query",1));
		};
	}
	//看到大广告点击了领取按钮时的处理 箭头恢复默认,关闭当前的转盘显示界面,发送网络请求
	private void OnLuckTipsGetBtn() {
		// Shared by the popup's normal button and the ad callback. The null check matters because
		// the double button closes the panel before the ad callback can run.
		MonoSingleton<TalnotiaSDK>.Instance.BIReport((20021).ToString(), new List<string>{
			roleProxy.GetData.isNewUser.ToString(),
		});
		if (GetUILuckPanel != null) {
			GetUILuckPanel.arrow.transform.GetComponent<RectTransform> ().rotation = Quaternion.Euler (new Vector3 (0, 0, 0));//停止时箭头变成默认
			SendNotification("UpdateMoney");
			GetUILuckPanel.isSuperLottery = false;
			LotteryRequestData data = new LotteryRequestData();
			data.action = "query";
			SendNotification("lotteryCheckin", data);
			GetUILuckPanel.CloseCommon();
		}
	}
	//看广告结束后的处理(发送观看广告功能触发的网络请求)
	private void OnWatchAdEnd(object arg) {
		MonoSingleton<TalnotiaSDK>.Instance.BIReport((23005).ToString(), null);
		// Claims first, then sends a "watch_ad" hall-activity request with count 1.
		OnLuckTipsGetBtn();
		DoubleRequestArg dq = new DoubleRequestArg("watch_ad",1);
		SendNotification("HallActivityCliCmd", dq);
	}

	public override void OnRegister()
	{
		base.OnRegister();
		// Every handler reads roleProxy.GetData.isNewUser for reports, so a missing RoleProxy
		// makes registration fail at once.
		roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
		if (roleProxy == null)
			throw new Exception("roleProxy is null");
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	public override string[] ListNotificationInterests()
	{
		return new List<string>()
		{
			"ShowLuckReward"
		}.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "ShowLuckReward":
				GetUILuckPanel.ShowLuckReward(notification.Body as ShowRewardData);
				break;
		}
	}
}

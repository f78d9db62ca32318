/*
 * Mediator for the gift popup: it fills the view's buy, close and dispose delegates and reacts to
 * the buy success and failure notifications. A buy first records the view's chargeType in
 * RoleChargeDataProxy, then starts a cash charge request or a coin purchase notification. Closing
 * or disposing the view clears the charge state. On success, the view's showReason decides which
 * follow-up notification is sent before the popup is destroyed.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;
// StoreCommon的控制类
public class StoreCommonGiftUIMediator : Mediator
{
	public static string NAME = "StoreCommonGiftUIMediator";
    
	private RoleChargeDataProxy roleChargeDataProxy;

	public StoreCommonGiftUIMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
	{
		if (viewComponent != null)
		{
			GetStoreCommonGiftUI.itemBuyCall = (price, proId, displayName, buyType) =>
			{
				// Without a chargeType the purchase is abandoned after logging.
				// roleChargeDataProxy is only set in OnRegister, so a buy needs registration to
				// have happened.
				if (!string.IsNullOrEmpty(GetStoreCommonGiftUI.chargeType))
				{
					roleChargeDataProxy.SetChargeType(GetStoreCommonGiftUI.chargeType);
				}
				else
				{
					Debug.LogError("chargeType is null");
					return;
				}

				// Cash goes through ChargeCmd plus a BI report, and coin sends the store command.
				// Any other type stops after setting the charge type.
				if (buyType == "cash")
				{
					ChargeCmd.ChargeRequest(new ChargeRuestData
					{
						chargeType = ChargeRequestType.Charge,
						productId = proId,
						displayName = displayName,
						price = price
					});
					List<string> param = new List<string>();
					param.Add(proId);
					MonoSingleton<TalnotiaSDK>.Instance.BIReport(22002.ToString(), param);
				}
				else if (buyType == "coin")
				{ 
					// Unlike the store buy window, this spinner has no timer or timeout callback.
					ApplicationFacade.Instance.CreateUIHandle (UITipsLoadingPanel.Name, new LoadingTipsData { loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您购买，请稍候"}, UIManager.UIOpenAction.DestorySameLayer);
					  
					SendNotification (NotificationDefine.store5CliCmd, new Store5CliData { action = "coinbuy",
						prodId = proId,
						prodCount = 1 });
				}
			};

            // Close and dispose both clear the charge state, so the state is reset however the
            // popup goes away.
            GetStoreCommonGiftUI.OnCloseBtnClickCall += () =>
            {
                UIManager.DestroyUI(StoreCommonGiftUI.Name, true);            
                ChargeCmd.ClearChargeState();
            };
            GetStoreCommonGiftUI.OnDisposeCall += () =>
            {
                ChargeCmd.ClearChargeState();
            };
		}
	}

	protected StoreCommonGiftUI GetStoreCommonGiftUI
	{
		get { return ViewComponent as StoreCommonGiftUI; }
	}

	public override void OnRegister()
	{
		base.OnRegister();

		roleChargeDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleChargeDataProxy>();
		if (roleChargeDataProxy == null)
		{
			Debug.LogError("roleChargeDataProxy is null");
		}
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	public override string[] ListNotificationInterests()
	{
		return new string[]{StoreCommomGiftNotification.StoreCommomGiftBuySuccess, 
			StoreCommomGiftNotification.StoreCommomGiftBuyFail};
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case StoreCommomGiftNotification.StoreCommomGiftBuySuccess:
			// forShuangbei sends 1 and forMainPei sends 0 with SendShuangbeiBoapei. Other reasons
			// only close the popup.
			if (GetStoreCommonGiftUI.showReason == StoreCommonGiftUI.ShowReason.forShuangbei)
			{
				SendNotification(NotificationDefine.SendShuangbeiBoapei, 1);
			}
			else if(GetStoreCommonGiftUI.showReason == StoreCommonGiftUI.ShowReason.forMainPei)
			{
				SendNotification(NotificationDefine.SendShuangbeiBoapei, 0);
			}

			UIManager.DestroyUI (StoreCommonGiftUI.Name, true); 
			break;
		case StoreCommomGiftNotification.StoreCommomGiftBuyFail:
			UIManager.DestroyUI (StoreCommonGiftUI.Name, true);

			break;
		}
	}

	public class StoreCommomGiftNotification
	{
		public const string StoreCommomGiftBuySuccess = "StoreCommomGiftBuySuccess";
		public const string StoreCommomGiftBuyFail = "StoreCommomGiftBuyFail";
	}

}

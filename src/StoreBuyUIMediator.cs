/*
 * Mediator between the store purchase window and the rest of the game. Its constructor hooks the
 * window's buy and close callbacks, and OnRegister fetches the role, account and buy-window
 * proxies, then fills the window from any data already stored in the buy-window proxy.
 * HandleNotification shows, destroys or refills the window. A buy click is routed by its currency
 * type: cash goes to the SDK singleton's payBy, coin to a store command notification and diamond
 * to an exchange notification, each behind a loading tip with a timeout. The cash path reads
 * accountProxy, so purchases rely on OnRegister having run first.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

// StoreBuyUI的控制类
public class StoreBuyUIMediator : Mediator
{
	public static string NAME = "StoreBuyUIMediator";

	private RoleProxy roleProxy;

	private AccountProxy accountProxy;

	private StoreBuyWinProxy storeBuyWinProxy;

	private StoreBuyInfo storeBuyInfo;

	public StoreBuyUIMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
	{
		// Callbacks are wired only when a view exists. Within the buy callback, any buyType other
		// than cash, coin or diamond falls through every branch and does nothing, not even the
		// loading tip.
		if (viewComponent != null)
		{
			// 购买物品的回调
			GetStoreBuyUI.OnItemBuyClickCall = (price, proId, displayName, buyType, weartemId) =>
			{
				// 真实货币购买
				if (buyType == "cash")
				{ 
					// The spinner carries a 10-second timer. If nothing closes it first,
					// timerOutCallBack opens a one-second common tip, and both are opened with
					// DestorySameLayer.
					ApplicationFacade.Instance.CreateUIHandle (UITipsLoadingPanel.Name, new LoadingTipsData { isShowBgMask = true, timer = 10, loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您购买，请稍候",
						timerOutCallBack = () => {
							var loadingTipsData = new LoadingTipsData { loadingImageName = "Commond_UI1_113",
								isStopEvent = false,timer = 1f,
								loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips, text = "网络超时，请检查网络设置..." };
							ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, loadingTipsData, UIManager.UIOpenAction.DestorySameLayer);
						}}, UIManager.UIOpenAction.DestorySameLayer); 
					// Price and the account's userId are passed as strings. The user id comes from
					// accountProxy, which is only set in OnRegister.
					MonoSingleton<TalnotiaSDK>.Instance.payBy (price.ToString(), "1", proId, displayName, accountProxy.GetData.userId.ToString(), 9999 + "", "", "");
					System.Collections.Generic.List<string> param = new System.Collections.Generic.List<string>();
					param.Add(proId);
					// After the payment call, a BI event is reported with the product id as its
					// single parameter.
					MonoSingleton<TalnotiaSDK>.Instance.BIReport(22002.ToString(), param);
				}
				else if(buyType == "coin")
				{ 
					ApplicationFacade.Instance.CreateUIHandle (UITipsLoadingPanel.Name, new LoadingTipsData { isShowBgMask = true, timer = 10, loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您购买，请稍候",
						timerOutCallBack = () => {
							var loadingTipsData = new LoadingTipsData { loadingImageName = "Commond_UI1_113", 
								isStopEvent = false,timer = 1f,
								loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips, text = "网络超时，请检查网络设置..." };
							ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, loadingTipsData, UIManager.UIOpenAction.DestorySameLayer);
						}}, UIManager.UIOpenAction.DestorySameLayer);
					SendNotification (NotificationDefine.store5CliCmd, new Store5CliData { action = "coinbuy",
						prodId = proId,
						prodCount = 1 });
				}
				else if (buyType == "diamond")
				{
					ApplicationFacade.Instance.CreateUIHandle (UITipsLoadingPanel.Name, new LoadingTipsData { isShowBgMask = true, timer = 10, 
						loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您兑换，请稍候",
						timerOutCallBack = () => {
							var loadingTipsData = new LoadingTipsData { loadingImageName = "Commond_UI1_113", 
								isStopEvent = false, timer = 1f,
								loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips, text = "网络超时，请检查网络设置..." };
							ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, loadingTipsData, UIManager.UIOpenAction.DestorySameLayer);
					} }, UIManager.UIOpenAction.DestorySameLayer);

					// Diamond exchange passes just the product id as the notification body.
					SendNotification("in_app_diamond_buy", proId);
				}
			};

			// 购买界面的关闭按钮的回调
			GetStoreBuyUI.OnBtnCloseClickCall += () =>
			{
				// Closing destroys the window rather than hiding it. The handler is added with +=,
				// so it joins any handler the view already holds.
				UIManager.DestroyUI(StoreBuyUI.Name, true);
			};
		}
	}

	protected StoreBuyUI GetStoreBuyUI
	{
		get { return ViewComponent as StoreBuyUI; }
	}

	public override void OnRegister()
	{
		base.OnRegister();

		// A missing buy-window proxy is only logged, while missing role or account proxies throw
		// and stop registration.
		storeBuyWinProxy = Facade.RetrieveProxy(StoreBuyWinProxy.NAME) as StoreBuyWinProxy;
		if (storeBuyWinProxy == null)
		{
			Debug.LogError("storeBuyWinProxy is null");
		}

		roleProxy = Facade.RetrieveProxy ("RoleProxy") as RoleProxy;
		if (roleProxy == null) {
			throw new System.Exception ("roleProxy is null");
		}

		accountProxy = Facade.RetrieveProxy ("AccountProxy") as AccountProxy;
		if (accountProxy == null) {
			throw new System.Exception ("accountProxy is null");
		}

		// Data stored in the proxy by an earlier RefreshBuyWindow is applied here, so a window
		// created after the data was set still shows it. Windows already open get it through the
		// RefreshBuyWindow notification instead.
		if(storeBuyWinProxy.GetData.toggleRefreshData != null)
		{
			GetStoreBuyUI.RefreshBuyWindow(storeBuyWinProxy.GetData.toggleRefreshData);
		}
	}

	public override void OnRemove ()
	{
		base.OnRemove ();
		Facade.RemoveProxy ("StoreTableProxy");
	}

	public override string[] ListNotificationInterests()
	{
		return new string[]{StoreBuyUINotification.RefreshBuyWindow, 
			StoreBuyUINotification.RefreshBuyInfo,
			StoreBuyUINotification.ShowStoreBuyUI,
			StoreBuyUINotification.HideStoreBuyUI};
	}

	/// <summary>
	/// The RefreshBuyWindow body must be a StoreBuyUI.ToggleRefreshData or the cast throws.
	/// RefreshBuyInfo is listed as an interest but has no case here.
	/// </summary>
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case StoreBuyUINotification.ShowStoreBuyUI:
			UIManager.ShowUI(StoreBuyUI.Name);
			break;
		case StoreBuyUINotification.HideStoreBuyUI:
			UIManager.DestroyUI(StoreBuyUI.Name, true);
			break;

		case StoreBuyUINotification.RefreshBuyWindow:
			{
				GetStoreBuyUI.RefreshBuyWindow((StoreBuyUI.ToggleRefreshData)notification.Body);
				break;
			}
		}
	}

	/// <summary>
	/// Plain holder for a purchase's price, product id, display name and currency type.
	/// </summary>
	public class StoreBuyInfo
	{
		public int price;
		public string proId;
		public string displayName;
		public string buyType;
	}

	/// <summary>
	/// Notification names are plain strings, so any sender using the same text reaches this
	/// mediator, such as the table mediator's "RefreshBuyWindow".
	/// </summary>
	public class StoreBuyUINotification
	{
		public const string RefreshBuyWindow = "RefreshBuyWindow";
		public const string RefreshBuyInfo = "RefreshBuyInfo";
		public const string RefreshToggleList = "RefreshToggleList";

		public const string ShowStoreBuyUI = "ShowStoreBuyUI";
		public const string HideStoreBuyUI = "HideStoreBuyUI";
	}

}

/*
 * Mediator that drives the table preview screen from StoreTableProxy's storeMallData. The
 * constructor binds the view's exit, buy, use and page callbacks. OnRegister fetches four proxies,
 * throwing if any is missing, then asks for page warm-up with the screen's openFromUI.
 * Notifications then toggle between table and background, reload the table, map an integer state
 * to a button set, or close the screen with a success tip after a charge. Page changes are only
 * forwarded as notifications; this class keeps no page index of its own. Removing the mediator
 * also removes StoreTableProxy.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using PureMVC.Patterns.Observer;

// StoreTableUI的控制类
public class StoreTableUIMediator : Mediator
{
    public static string NAME = "StoreTableUIMediator";

    public const string LOGTAG = "【" + "StoreTableUIMediator" + "】";

    protected StoreTableUI GetStoreTableUI
    {
        // This is a direct cast, so a view component that isn't a StoreTableUI throws here. A null
        // view gives null, and the constructor then skips callback wiring.
        get { return (StoreTableUI)ViewComponent; }
    }
    protected StoreProxy storeProxy;
    protected StoreTableProxy storeTableProxy;
    protected StoreChoseToggleProxy storeChoseToggleProxy;
    protected AccountProxy accountProxy;
    public StoreTableUIMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (GetStoreTableUI != null)
        {
            GetStoreTableUI.OnBtnOutClickCall = () =>
            {
                UIManager.DestroyUI(StoreTableUI.Name, true);
            };

            GetStoreTableUI.OnBtnBuyCall = () =>
            {
                // Diamond items send a userbuy request straight away with no loading tip. Every
                // other currency shows the spinner and sends a coinbuy.
                if (storeTableProxy.GetData.CoinName == "diamond")
                {
                    Log("buy diamond");
                    // anum is 1 and bflag is -1, with the currency type and product id taken from
                    // the current storeMallData.
                    SendNotification(NotificationDefine.store5CliCmd, new Store5CliData
                                                      {
                                                          action = "userbuy",
                                                          anum = 1,
                                                          atype = storeTableProxy.GetData.storeMallData.CurrencyType,
                                                          bflag = -1,
                                                          pid = storeTableProxy.GetData.storeMallData.ProductId,
                                                          ptype = "product.table.tytable",
                                                          tabletype = "table3d_table1",
                                                      });
                }
                else
                {
                     
                    // The spinner has a 10-second timer. On timeout, a one-second common tip is
                    // opened in the same layer.
                    ApplicationFacade.Instance.CreateUIHandle (UITipsLoadingPanel.Name, new LoadingTipsData { isShowBgMask = true, timer = 10, loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您购买，请稍候", 
                        timerOutCallBack = () => {
                            var loadingTipsData = new LoadingTipsData { loadingImageName = UIAtlasName.T_Commond_UI1_113, 
														isStopEvent = false, timer = 1f,
                                loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips, text = "网络超时，请检查网络设置..." };
	                        ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, loadingTipsData, UIManager.UIOpenAction.DestorySameLayer);
                    }}, UIManager.UIOpenAction.DestorySameLayer);

                    Log("buy chip");
                    SendNotification(NotificationDefine.store5CliCmd, new Store5CliData
                                                      {
                                                          action = "coinbuy",
                                                          prodId = storeTableProxy.GetData.storeMallData.ProductId,
                                                          prodCount = 1,
                                                          androidHasPic = true,
                                                          iosHasPic = true,
                                                          useTempIfNoPic = true,
                                                          tabletype = "table3d_table1",
                                                      });
                }
            };

            GetStoreTableUI.OnBtnEquipClickCall = () =>
            {
                // Equipping is handed on as a choseToggle notification carrying the current item.
                SendNotification("choseToggle", storeTableProxy.GetData.storeMallData);
            };

            GetStoreTableUI.OnBtnLeftPageClickCall = () =>
            {
                SendNotification(StoreTableUINotification.CHANGEPERVIOUSPAGE);
            };

            GetStoreTableUI.OnBtnRightPageClickCall = () =>
            {
                SendNotification(StoreTableUINotification.CHANGENEXTPAGE);
            };
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        storeProxy = Facade.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        if (storeProxy == null)
        {
            throw new Exception("storeProxy is null");
        }

        storeTableProxy = Facade.RetrieveProxy("StoreTableProxy") as StoreTableProxy;
        if (storeTableProxy == null)
        {
            throw new System.Exception("storeTableProxy is null");
        }

        storeChoseToggleProxy = Facade.RetrieveProxy("StoreChoseToggleProxy") as StoreChoseToggleProxy;
        if (storeChoseToggleProxy == null)
        {
            throw new System.Exception("storeChoseToggleProxy is null");
        }

        accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
        if (accountProxy == null)
        {
            throw new Exception("accountProxy is null");
        }
		
		// Sent only after every proxy lookup has succeeded, since any failure throws before this
		// line.
		this.SendNotification (StoreTableUINotification.WARMUPPAGES, GetStoreTableUI.openFromUI);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        // StoreTableProxy's lifetime ends with this mediator. It must be registered again before
        // the screen is reopened, or OnRegister throws.
        Facade.RemoveProxy("StoreTableProxy");
    }

    public override string[] ListNotificationInterests()
    {
        return new string[] { 
            StoreTableUINotification.ToggleBgOrTable, 
	        StoreTableUINotification.RefreshTable, 
	        StoreTableUINotification.RefreshBuyButton, 
	        StoreTableUINotification.ShowEquipedImage, 
            StoreTableUINotification.ChargeSuccess };

    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case StoreTableUINotification.ToggleBgOrTable:
                {
                    // The body must be a boxed bool. true reloads the table; false loads the
                    // background named by WearTemplateIdName.
                    bool isLoadTable = (bool)notification.Body;
                    ToggleBGOrTable(isLoadTable);
                    break;
                }
            case StoreTableUINotification.RefreshTable:
                {
                    RefreshTable((StoreMallData)notification.Body);
                    break;
                }
            case StoreTableUINotification.RefreshBuyButton:
                {
	                StoreTableUI.UserState curState;
	                int user = (int)notification.Body;
	                // Maps 0 to buy, 1 to unequip, 2 to equip and 3 to activityGet. Any other
	                // value, say 7, falls back to buy.
	                switch (user)
	                {
		                case 0:
			                curState = StoreTableUI.UserState.buy;
			                break;
		                case 1:
			                curState = StoreTableUI.UserState.unequip;
			                break;
		                case 2:
			                curState = StoreTableUI.UserState.equip;
			                break;
	                    case 3:
	                        curState = StoreTableUI.UserState.activityGet;
	                        break;
                        default:
			                curState = StoreTableUI.UserState.buy;
			                break;
	                }
                    // Price, name and currency always come from the proxy's current item, not from
                    // the notification body.
                    RefreshBuyBtn(storeTableProxy.GetData.storeMallData.CurrencyType, storeTableProxy.GetData.storeMallData.Price.ToString(), storeTableProxy.GetData.storeMallData.DisplayName, curState);
                    break;
                }
            case StoreTableUINotification.ShowEquipedImage:
	            {
                    // ShowEquipedImage is received but has no action.
                    break;
	            }
			case StoreTableUINotification.ChargeSuccess:
				{
                    // The success tip is opened with ShowUI and carries no timer.
                    UIManager.ShowUI(UITipsLoadingPanel.Name, new LoadingTipsData { loadingImageName = "Hall_UI1_mark_succeed", 
	                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips, 
                        text = "兑换成功"});
                    UIManager.DestroyUI(StoreTableUI.Name, true);
                }
				break;
        }
    }

    private   void   ToggleBGOrTable (bool  isLoadTable)
	{
		if(isLoadTable)
		{
            RefreshTable(storeTableProxy.GetData.storeMallData);
		}
		else
		{
            LoadMyBackGround(storeTableProxy.GetData.storeMallData.WearTemplateIdName);
		}
	}

	private   void   RefreshTable (StoreMallData data)
	{
	    
		Log ("StoreTableUIMediator RefreshTable = " + data.ValueName);
		// The equip check runs before the load starts, so the button set reflects the worn state
		// while the table is loading.
		ToggleIfEquip();
		GetStoreTableUI.LoadTable(data.ResIdName);
	}

	private   void   RefreshBuyBtn(string coinType, string count, string name, StoreTableUI.UserState userState)
	{
		GetStoreTableUI.UpdateBuyBtn(coinType, count, name, userState);
	}

    private void LoadMyBackGround(string btnName)
	{
		GetStoreTableUI.LoadBG(btnName);
	}

	private void ToggleIfEquip()
	{
		// Scans every equipped item. A TABLE:BACKGROUND entry whose appId equals the current
		// autoId sets the equip button set; no match leaves the buttons unchanged.
		int autoId = storeTableProxy.GetData.storeMallData.autoId;
	    foreach (var ecitem in storeTableProxy.GetData.equipItems)
	    {
	        if (ecitem.catteType == "TABLE:BACKGROUND" && ecitem.appId == autoId)
	        {
	            RefreshBuyBtn(storeTableProxy.GetData.storeMallData.CurrencyType,
	                storeTableProxy.GetData.storeMallData.Price.ToString(),
	                storeTableProxy.GetData.storeMallData.DisplayName, StoreTableUI.UserState.equip);
	        }
		}
	}
}

/*
 * Connects the store screen's tab handlers to the proxies and notifications of the rest of the
 * game. When built with a view, the constructor resolves the proxies and then subscribes to the
 * screen's callbacks and to those of each tab handler (gift bag, items, suits, tables,
 * backgrounds). Purchase requests become payment calls or server notifications, selections fill
 * the shared buy-window data, and icon clicks open the table/background detail screen. On show it
 * requests fresh data, displays the avatar and background, and refreshes every tab. Later
 * notifications redraw the gift tab, the avatar, the background, all tabs or the selected tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Patterns.Mediator;
using LGui;
using System.Linq;

public class StoreUIMediator : Mediator
{
    public static string NAME = "StoreUIMediator";
    
    private StoreProxy storeProxy;
    private StoreBuyWinProxy storeBuyWinProxy;
    private RoleProxy roleProxy;
    private AccountProxy accountProxy;

    /// <summary>
    /// Name of the blurred background currently applied to the store screen; ChangeBG is called
    /// only when the role's worn background differs from this value.
    /// </summary>
    private string bgName;

    public StoreUIMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // All wiring depends on the view; InitData runs first because the callbacks below read the
        // proxies it resolves.
        if (viewComponent != null)
        {           
            InitData();
            // Hiding the screen only closes the gift state, while disposing it also hides the role
            // avatar that OnShowCall displays.
            GetStoreUI.OnHideCall += () => 
            {
                storeProxy.OnGiftClose();
            };

            GetStoreUI.OnDisposeCallBack += () =>
            {
                storeProxy.OnGiftClose();
                if (roleProxy != null)
                {
                    roleProxy.GetData.HideAvatar();                    
                }
            };
            // Shared purchase entry point for the gift bag and table tabs, taking price, product
            // id, display name and a buy type. "cash", "coin" and "diamond" each first show a
            // 10-second masked loading tip whose timeout swaps it for a 1-second notice; any other
            // buy type does nothing.
            Action<int, string,string, string> itemBuyCall = (price, proId, displayName,buyType) => {
                if (buyType == "cash")
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                    {
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "正在为您购买，请稍候",
                        isShowBgMask = true,
                        timer = 10f,
                        timerOutCallBack = () =>
                        {                            
                            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                            {
                                loadingImageName = "Commond_UI1_113",
                                isStopEvent = false,
                                timer = 1f,
                                loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                                text = "网络超时，请检查网络设置...",
                            }, UIManager.UIOpenAction.DestorySameLayer);

                        }
                    }, UIManager.UIOpenAction.DestorySameLayer);
                    // For gift products, the new-user flag, the current gift phase and the product
                    // id are reported under event code 23351, and the charge type is set to
                    // StoreGiftCharge before payment starts.
                    if (storeProxy.CheckIsGiftByProId(proId))
                    {
                        List<string> dotParams = new List<string>();
                        dotParams.Add(roleProxy.GetData.isNewUser.ToString());
                        dotParams.Add(storeProxy.GetCurStoreGiftPharse());
                        dotParams.Add(proId);

                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(23351.ToString(), dotParams);
                        var chargeProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleChargeDataProxy>();
                        chargeProxy.SetChargeType(ChargeType.StoreGiftCharge);
                    }
                    // Starts the platform payment with the price as a string, a quantity of "1"
                    // and the user id; event code 22002 then records the product id for every cash
                    // purchase, gift or not.
                    MonoSingleton<TalnotiaSDK>.Instance.payBy(price.ToString(), "1", proId, displayName, (accountProxy.GetData.userId + ""), (9999 + ""), "", "");
                    List<string> dotParams2 = new List<string>();
                    dotParams2.Add(proId);

                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(22002.ToString(), dotParams2);
                }
                else if (buyType == "coin")
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                    {
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "正在为您购买，请稍候",
                        isShowBgMask = true,
                        timer = 10f,
                        timerOutCallBack = () =>
                        {
                            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                            {
                                loadingImageName = "Commond_UI1_113",
                                isStopEvent = false,
                                timer = 1f,
                                loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                                text = "网络超时，请检查网络设置...",
                            }, UIManager.UIOpenAction.DestorySameLayer);
                        }
                    }, UIManager.UIOpenAction.DestorySameLayer);
                    // Coin purchases go to the server as a "coinbuy" action for one unit of the
                    // product, not through the payment call.
                    SendNotification("store5CliCmd", new Store5CliData()
                    {
                        action = "coinbuy",
                        prodId = proId,
                        prodCount = 1
                    });
                    

                }
                else if (buyType == "diamond")
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                    {
                        isShowBgMask = true,
                        timer = 10f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "正在为您兑换，请稍候",
                        timerOutCallBack = () =>
                        {
                            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                            {
                                loadingImageName = "Commond_UI1_113",
                                isStopEvent = false,
                                timer = 1f,
                                loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                                text = "网络超时，请检查网络设置...",
                            }, UIManager.UIOpenAction.DestorySameLayer);
                        }
                    }, UIManager.UIOpenAction.DestorySameLayer);
                    // Diamond exchanges only send the product id on the "in_app_diamond_buy"
                    // notification.
                    SendNotification("in_app_diamond_buy", proId);

                }
            };
            // Used by both the gift bag tab and the suit tab, so an avatar click in either one
            // re-renders the displayed avatar.
            Action<string> avatarItemCall = (itemId) =>
            {
                ChangeAvatar(itemId);
            };
            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.HappyBag].uIHandlerBase as StoreUIHappyBagHandler).avatarItemCall += avatarItemCall;
            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.HappyBag].uIHandlerBase as StoreUIHappyBagHandler).itemBuyCall += itemBuyCall;
            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.HappyBag].uIHandlerBase as StoreUIHappyBagHandler).GetGiftPassSecond = () =>
            {
                // Read on each call, so the gift handler always sees the current elapsed time of
                // the limited-time bag.
                var gameData = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                return gameData.GetData.StoreLTBagPassedSecond;
            };

            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.HappyBag].uIHandlerBase as StoreUIHappyBagHandler).LimitTimeGiftBagOver += () =>
            {
                var gameData = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                // Setting the trigger timestamp to -1 and switching the current gift to the daily
                // discount gift lets the refresh below draw the daily discount gift instead of the
                // expired one.
                gameData.GetData.CliStoreLTBagTriTS = -1;
                //基于时效到期，继续显示每日优惠(daily_discount)
                storeProxy.CurDiscStoreGift = storeProxy.GetData.storeGiftProxyDicData.dailyDiscountGift;
                (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.HappyBag].uIHandlerBase as StoreUIHappyBagHandler).RefreshHandler(storeProxy.GetCurStoreGiftData());
            };


            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.Pro].uIHandlerBase as StoreUIProHandler).OnBuyItemClickCall += () =>
            {
                // The buy window is opened with no data; the data comes from the separate refresh
                // callback, which stores it on storeBuyWinProxy and broadcasts it.
                ApplicationFacade.Instance.CreateUIHandle("StoreBuyUI", null, UIManager.UIOpenAction.DestorySameLayer);
            };

            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.Pro].uIHandlerBase as StoreUIProHandler).OnRefreshBuyWindowCall += (StoreItemData storeItemData) =>
            {
                // Builds a single buy option from the first content item, priced in diamonds by
                // default. When a diamond product id exists, the diamond product is used only if
                // the role holds enough diamonds; otherwise it falls back to the regular product,
                // its coin type and the config price. For example, with priceDiamond 100 and 80
                // diamonds held, buyPrice becomes (long)price while presentPrice stays 100.
                List<StoreBuyUI.ToggleDaysData> toggleDaysDatas = new List<StoreBuyUI.ToggleDaysData>();

                StoreItemContentItem storeItemContentItem = storeItemData.storeItemContent.storeItemContentItems[0];
                StoreBuyUI.ToggleDaysData toggleDaysData = new StoreBuyUI.ToggleDaysData();
                toggleDaysData.presentPrice = storeItemContentItem.priceDiamond;
                toggleDaysData.buyPrice = storeItemContentItem.priceDiamond;
                toggleDaysData.productId = storeItemData.productId;
                toggleDaysData.coinType = storeItemContentItem.coinType;
                if (!string.IsNullOrEmpty(storeItemData.diamondProductId))
                {
                    if (roleProxy.GetData.diamond >= storeItemContentItem.priceDiamond)
                    {
                        toggleDaysData.productId = storeItemData.diamondProductId;
                        toggleDaysData.coinType = "diamond";
                    }
                    else
                    {
                        toggleDaysData.productId = storeItemData.productId;
                        toggleDaysData.coinType = storeItemContentItem.coinType;
                        toggleDaysData.buyPrice = (long)storeItemData.price;
                    }
                }


                toggleDaysData.displayName = storeItemData.displayName;

                toggleDaysDatas.Add(toggleDaysData);

                StoreBuyUI.ToggleRefreshData toggleRefreshData = new StoreBuyUI.ToggleRefreshData()
                {
                    isShow = false,
                    pic = storeItemData.pic,
                    tagPicUrl = storeItemData.tagPicUrl,
                    title = storeItemData.storeItemContent.storeItemContentItems[0].name,
                    des = storeItemData.storeItemContent.storeItemContentItems[0].des,
                    toggleDaysData = toggleDaysDatas
                };

                // The data is kept on the proxy as well as broadcast, so whatever reads
                // storeBuyWinProxy later sees the latest selection.
                storeBuyWinProxy.GetData.toggleRefreshData = toggleRefreshData;
                SendNotification("RefreshBuyWindow", toggleRefreshData);
            };

            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.Suit].uIHandlerBase as StoreUISuitHandler).OnChangeAvatarItemClick += avatarItemCall;

            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.Suit].uIHandlerBase as StoreUISuitHandler).OnRefreshBuyWindowCall += (StoreBuyUI.ToggleRefreshData toggleRefreshData) =>
            {
                storeBuyWinProxy.GetData.toggleRefreshData = toggleRefreshData;
                SendNotification("RefreshBuyWindow", toggleRefreshData);
            };


            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.Suit].uIHandlerBase as StoreUISuitHandler).OnBuyItemClickCall += () =>
            {
                ApplicationFacade.Instance.CreateUIHandle("StoreBuyUI", null, UIManager.UIOpenAction.DestorySameLayer);
            };


            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.Table].uIHandlerBase as StoreUITableHandler).OnTableIconClickCall += (string itemId) =>
            {
                // Gives the table detail screen the full table list and the clicked entry's
                // position in it, found by looking the item up by id and then taking IndexOf on
                // the list.
                StoreTableProxy storeTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreTableProxy>();
                storeTableProxy.UpdateStoreTableList(storeProxy.GetData.StoreTableList);
                int index = storeTableProxy.UpdateIndex(storeProxy.GetData.StoreTableList.IndexOf(storeProxy.GetData.storeTableDatas[itemId]));

                // Buyable entries open in the buy state; the rest open in the activity-reward
                // state.
                if (storeProxy.GetData.StoreTableList[index].canBuy)
                {
                    storeTableProxy.UpdateTableUseState(index, StoreTableUI.UserState.buy);
                }
                else
                {
                    storeTableProxy.UpdateTableUseState(index, StoreTableUI.UserState.activityGet);
                }

                storeTableProxy.GetData.enterUIName = "StoreUI";

                // Opens the table detail screen while keeping the other screens on the same layer;
                // the background branch below hides them instead.
                ApplicationFacade.Instance.CreateUIHandle("StoreTableUI", StoreTableUI.OpenFromUI.store, UIManager.UIOpenAction.StayOtherSameLayer);
            };

            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.Table].uIHandlerBase as StoreUITableHandler).OnRefreshBuyWindowCall += (StoreBuyUI.ToggleRefreshData toggleRefreshData) =>
            {
                storeBuyWinProxy.GetData.toggleRefreshData = toggleRefreshData;
                SendNotification("RefreshBuyWindow", toggleRefreshData);
            };

            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.Table].uIHandlerBase as StoreUITableHandler).itemBuyCall += itemBuyCall;


            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.Table].uIHandlerBase as StoreUITableHandler).OnBuyItemClickCall += () =>
            {
                ApplicationFacade.Instance.CreateUIHandle("StoreBuyUI", null, UIManager.UIOpenAction.DestorySameLayer);
            };


            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.BG].uIHandlerBase as StoreUIBGHandler).OnRefreshBuyWindowCall += (StoreBuyUI.ToggleRefreshData toggleRefreshData) =>
            {
                storeBuyWinProxy.GetData.toggleRefreshData = toggleRefreshData;
                SendNotification("RefreshBuyWindow", toggleRefreshData);
            };

            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.BG].uIHandlerBase as StoreUIBGHandler).OnBuyItemClickCall += () =>
            {
                ApplicationFacade.Instance.CreateUIHandle("StoreBuyUI", null, UIManager.UIOpenAction.DestorySameLayer);
            };


            (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.BG].uIHandlerBase as StoreUIBGHandler).OnBGIconClickCall += (string itemId) =>
            {
                StoreTableProxy storeTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreTableProxy>();
                storeTableProxy.UpdateStoreBGList(storeProxy.GetData.StoreBGList);
                // Same flow as the table click, but it uses the background list, the background
                // dictionary and UpdateBGUseState.
                int index = storeTableProxy.UpdateIndex(storeProxy.GetData.StoreBGList.IndexOf(storeProxy.GetData.storeBGDatas[itemId]));

                if (storeProxy.GetData.StoreBGList[index].canBuy)
                {
                    storeTableProxy.UpdateBGUseState(index, StoreTableUI.UserState.buy);
                }
                else
                {
                    storeTableProxy.UpdateBGUseState(index, StoreTableUI.UserState.activityGet);
                }

                storeTableProxy.GetData.enterUIName = "StoreUI";

                ApplicationFacade.Instance.CreateUIHandle("StoreTableUI", StoreTableUI.OpenFromUI.store, UIManager.UIOpenAction.HideSameLayer);

            };


            GetStoreUI.OnBackBtnClickCall += () => 
            {
                // The anim type is set before MainUI is created, so the avatar plays the
                // transition from another screen back to the main screen.
                roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
                ApplicationFacade.Instance.CreateUIHandle("MainUI", null, UIManager.UIOpenAction.DestorySameLayer);
            };

            GetStoreUI.OnBagBtnClickCall += () =>
            {
                roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.NULL;
                ApplicationFacade.Instance.CreateUIHandle("UIBagPanel", null, UIManager.UIOpenAction.HideSameLayer);
                // Opening the bag also requests the item list, with -1 as the item id.
                BagRequestData bagReqData = new BagRequestData();
                bagReqData.action = "list";
                bagReqData.itemId = -1;
                SendNotification("item5List", bagReqData);
            };

            // Assigned with "=" rather than "+=", so it replaces any earlier show callback. It
            // asks for game data and store UI data, then shows the avatar with the pending anim
            // type.
            GetStoreUI.OnShowCall = () => 
            {
                SendNotification("game_dataCliCmd");
                SendNotification("store5CliCmd", new Store5CliData() {action= "ui" });
                if (roleProxy != null)
                {
                    roleProxy.WearTypeProperty = RoleProxy.WearType.shop;
                    roleProxy.GetData.ShowAvatar(new ShowAavatarInfo()
                    {
                        parentNode = GetStoreUI.CenterRoot.transform,
                        rotateController = GetStoreUI.roleRotate.gameObject,
                        avatarAnimType = roleProxy.GetData.wearingAvatarData.avatarAnimType,
                        shadowName = "Avatar/Effects/Fx_Role_Shadow_Shop",
                        sortLayerName = GetStoreUI.SortingLayerName
                    });
                    // The anim type is cleared after the avatar is shown, so a value set by
                    // another screen is played only once.
                    roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.NULL;
                }
                if (bgName != roleProxy.GetData.wearingBGData.blurBGName)
                {
                    bgName = roleProxy.GetData.wearingBGData.blurBGName;
                    GetStoreUI.ChangeBG(bgName);
                }
                // Refreshes every tab, passing in the current gift, suits, items, tables and
                // backgrounds.
                GetStoreUI.RefreshAllHandler(storeProxy.GetCurStoreGiftData(),storeProxy.GetData.storeSuitDatas, storeProxy.GetData.storeItemDatas, storeProxy.GetData.StoreTableList, storeProxy.GetData.StoreBGList);
            };
            


        }
    }

    protected StoreUI GetStoreUI { get { return ViewComponent as StoreUI; } }

    public override void OnRegister()
    {
        base.OnRegister();
    }


    private void InitData()
    {
        // A missing store or buy-window proxy is only logged, while missing role or account
        // proxies throw, which stops the constructor before any callback is wired.
        storeBuyWinProxy = Facade.RetrieveProxy(StoreBuyWinProxy.NAME) as StoreBuyWinProxy;
        
        if (storeBuyWinProxy == null)
        {
            Debug.LogError("storeBuyWinProxy is null");                    
        }

        storeProxy = Facade.RetrieveProxy(StoreProxy.NAME) as StoreProxy;

        if (storeProxy == null)
        {
            Debug.LogError("storeProxy is null");
        }


        roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;

        if (roleProxy == null)
        {
            throw new Exception("roleProxy is null");
        }


        accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;

        if (accountProxy == null)
        {
            throw new Exception("accountProxy is null");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// Notification names this mediator subscribes to; HandleNotification switches on the same
    /// strings.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> notificationInterests = new List<string>();
        notificationInterests.Add("RefreshStoreAvatar");
        notificationInterests.Add("RefreshStoreSelectState");
        notificationInterests.Add("RefreshAllStoreHandler");
        notificationInterests.Add("WearChangeBG");
        notificationInterests.Add("WearStoreAvatar");
        notificationInterests.Add("RefreshStoreGift");
        return notificationInterests.ToArray();
    }



    /// <summary>
    /// The item id is used both as the avatar config key and, after its first five characters, as
    /// the integer passed to ChangeAvatarPrefabAndShow. An id without a config entry is logged and
    /// ignored; a suffix that is not an integer makes int.Parse throw.
    /// </summary>
    private void ChangeAvatar(string itemId)
    {
        var avatarName = itemId;
        AvatarConfig avatarDetail = null;
        if (GameConstDataMgr.avatarConfig.ContainsKey(avatarName))
        {
            avatarDetail = GameConstDataMgr.avatarConfig[avatarName];
        }
        if (avatarDetail == null)
        {
            Debug.LogError("avatarDetail null");
            return;
        }
        roleProxy.GetData.ChangeAvatarPrefabAndShow(int.Parse(avatarName.Substring(5)), new AavatarBasicInfo(){
                localEulerAngles = new Vector3(0f, 180f, 0f)
            }, new ShowAavatarInfo()
            {
                parentNode = GetStoreUI.CenterRoot.transform,
                rotateController = GetStoreUI.roleRotate.gameObject,
                avatarAnimType = roleProxy.GetData.wearingAvatarData.avatarAnimType,
                shadowName = "Avatar/Effects/Fx_Role_Shadow_Shop",
                sortLayerName = GetStoreUI.SortingLayerName
            });
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "RefreshStoreGift":
                (GetStoreUI.handlerDic[StoreUI.StoreHandlerTpye.HappyBag].uIHandlerBase as StoreUIHappyBagHandler).RefreshHandler(storeProxy.GetCurStoreGiftData());
                break;
            case "WearStoreAvatar":
                // Avatar and background changes are applied only while the store screen is active;
                // otherwise the background is picked up by the bgName check in OnShowCall.
                if (GetStoreUI.IsActive)
                {
                    ChangeAvatar((string)notification.Body);
                }
                break;
            case "WearChangeBG":
                if (GetStoreUI.IsActive)
                {
                    if (bgName != roleProxy.GetData.wearingBGData.blurBGName)
                    {
                        bgName = roleProxy.GetData.wearingBGData.blurBGName;
                        GetStoreUI.ChangeBG(roleProxy.GetData.wearingBGData.blurBGName);
                    }
                }
                break;
            case "RefreshAllStoreHandler":
                GetStoreUI.RefreshAllHandler(storeProxy.GetCurStoreGiftData(), storeProxy.GetData.storeSuitDatas, storeProxy.GetData.storeItemDatas, storeProxy.GetData.StoreTableList, storeProxy.GetData.StoreBGList);
                break;
            case "RefreshStoreSelectState":
                // The body must be a StoreHandlerTpye value, since the cast fails for any other
                // type.
                GetStoreUI.RefreshSelect((StoreUI.StoreHandlerTpye)notification.Body);
                break;
        }
    }
    
}

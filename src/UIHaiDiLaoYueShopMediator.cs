/*
 * Connects the shop panel to purchasing. Each item click is turned into a price, a product id and
 * a payment route, and a shared callback starts the matching purchase behind a rotating loading
 * tip. Cash buys go through the SDK's payBy and a BI report, coin buys through the "store5CliCmd"
 * notification, and diamond buys through "in_app_diamond_buy". OnRegister must run before any
 * click, because it sets the account and role proxies the callbacks read and loads the items and
 * diamond total into the panel. Showing and hiding the panel pauses and resumes a countdown by
 * notification.
 */
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIHaiDiLaoYueShopMediator : PureMVC.Patterns.Mediator.Mediator
{
    public UIHaiDiLaoYueShopMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Routes a purchase by buyType, and any value other than "cash", "coin" or "diamond"
            // does nothing. Only the cash route uses the price string.
            Action<string, string, string, string> buyCallBack = (price, proId, displayName, buyType) =>
            {
                if (buyType == "cash")
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                    {
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "正在为您购买，请稍候"
                    });
                    // The user id comes from accountProxy, which is set only in OnRegister.
                    TalnotiaSDK.Instance.payBy(price, "1", proId, displayName, accountProxy.GetData.userId + "", 9999 + "", "", "");
                    List<string> list = new List<string>();
                    list.Add(proId);
                    TalnotiaSDK.Instance.BIReport(22002.ToString(), list);
                }
                else if (buyType == "coin")
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                    {
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "正在为您购买，请稍候"
                    });
                    SendNotification("store5CliCmd",
                        new Store5CliData
                        {
                            action = "coinbuy",
                            prodId = proId,
                            prodCount = 1
                        });
                }
                else if (buyType == "diamond")
                {
                    // Unlike the other routes, this tip does not block input and runs a 10-second
                    // timer. On timeout it is replaced by a 1-second network-timeout tip.
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                    {
                        isStopEvent = false,
                        timer = 10f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "正在为您兑换，请稍候",
                        timerOutCallBack = () =>
                        {
                            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                            {
                                loadingImageName = "Commond_UI1_113",
                                isStopEvent = false,
                                timer = 1f,
                                loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                                text = "网络超时，请检查网络设置...",
                            });
                        }
                    });
                    SendNotification("in_app_diamond_buy", proId);
                }
            };
            GetUIHaiDiLaoYueShop.OnBuyItemClickCall += (storeItemData) =>
            {
                // Only the first content item is read, and an empty list makes this index throw.
                StoreItemContentItem storeItemContentItem = storeItemData.storeItemContent.storeItemContentItems[0];
                long price = storeItemContentItem.priceDiamond;
                string proId = storeItemData.productId;
                string buyType = storeItemContentItem.coinType;
                // When the item has a diamond product id, the player's diamonds decide the route.
                // With at least priceDiamond diamonds, the diamond product and route are used at
                // the diamond price. Otherwise the item's own price replaces it and buyType stays
                // coinType. Example: with priceDiamond 30 and 50 diamonds the result is ("30",
                // diamondProductId, "diamond"); with 20 diamonds and price 6 it is ("6",
                // productId, coinType).
                if (!string.IsNullOrEmpty(storeItemData.diamondProductId))
                {
                    if (roleProxy.GetData.diamond >= storeItemContentItem.priceDiamond)
                    {
                        proId = storeItemData.diamondProductId;
                        buyType = "diamond";
                    }
                    else
                    {
                        // The cast to long drops any fractional part of the price.
                        price = (long)storeItemData.price;
                    }
                }
                buyCallBack?.Invoke(price.ToString(), proId, storeItemData.displayName, buyType);
            };

            // Pauses the countdown while the shop is open, and the hide callback below resumes it.
            GetUIHaiDiLaoYueShop.OnShowCall = () =>
            {
                SendNotification("SetCountdownPause", true);
            };
            GetUIHaiDiLaoYueShop.OnHideCall = () =>
            {
                SendNotification("SetCountdownPause", false);
            };
        }
    }

    protected UIHaiDiLaoYueShop GetUIHaiDiLaoYueShop
    {
        get { return (ViewComponent as UIHaiDiLaoYueShop); }
    }

    public override string[] ListNotificationInterests()
    {
        List<string> messageList = new List<string>();
        messageList.Add("ShowHaiDiLaoYueShop");
        messageList.Add("UpdateMoney");
        return messageList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch(notification.Name)
        {
            case "ShowHaiDiLaoYueShop":
                GetUIHaiDiLaoYueShop.Show(true);
                break;
            case "UpdateMoney":
                // Redraws the shown diamond total from the role proxy on every money update.
                GetUIHaiDiLaoYueShop.UpdateZuanshi(roleProxy.GetData.GetDiamondTx);
                break;
        }
    }

    private StoreProxy storeProxy;
    private AccountProxy accountProxy;
    private RoleProxy roleProxy;
    public override void OnRegister()
    {
        base.OnRegister();
        storeProxy = Facade.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        if (storeProxy == null)
        {
            Debug.LogError("storeProxy is null");
        }

        accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        if (accountProxy == null)
        {
            Debug.LogError("accountProxy is null");
        }

        roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;

        // Items are loaded once, at registration, and "ShowHaiDiLaoYueShop" only makes the panel
        // visible.
        GetUIHaiDiLaoYueShop.ShowItems(storeProxy.GetData.storeItemDatas);
        GetUIHaiDiLaoYueShop.UpdateZuanshi(roleProxy.GetData.GetDiamondTx);
    }
}

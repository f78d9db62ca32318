/*
 * Connects the UIDoubleCardResult pop-up to PureMVC notifications. The constructor subscribes to
 * the view's callbacks and turns visibility changes, close clicks, buy clicks and charge clicks
 * into notifications, a diamond purchase or a platform payment call. Incoming notifications show
 * the pop-up from a ShowArgu, forward a consumed-card value as "SendShuangbeiBoapei", or repeat
 * the purchase for the card kind stored in the view's last ShowArgu.
 */
using UnityEngine;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using DG.Tweening;
using System.Collections.Generic;
public class UIDoubleCardResultMediator : Mediator
{
    public static string NAME = "UIShuangbeiMediator";

    RoleProxy roleProxy;

    public UIDoubleCardResultMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // UIDoublePanelMediator handles "SetDoublePanelActive" by toggling the main panel, so the
        // pop-up and the main panel alternate.
        GetUIDoubleCardResult.onActiveSetCall += (bool isActive) =>
        {
            SendNotification("SetDoublePanelActive", isActive);
        };
        GetUIDoubleCardResult.btnCloseClickCall += () =>
        {
            // The double panel is destroyed first, and the settlement panel is requested after it.
            SendNotification("DestroyDoublePanel");
            SendNotification("ShowJieSuanPanel");
        };
        GetUIDoubleCardResult.btnBuyCardClickCall += (bool isDouble) =>
            {
                //购买双倍卡
                BuyDoubleCard(isDouble);
            };
        GetUIDoubleCardResult.btnChargeClickCall += (bool isDouble) =>
        {
            //充值。
            AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
            // The product comes from the config key "Charge", whatever isDouble is.
            ShopItemConstData itemD = GameConstDataMgr.shopItem[GameConstDataMgr.doublePanelShopItemConfig["Charge"]];

            var data = new LoadingTipsData();
            data.loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate;
            data.text = "正在为您购买，请稍候";
            // The loading tip is opened before payBy is called.
            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", data, UIManager.UIOpenAction.DestorySameLayer);

            // The price is cast to int before it becomes a string, so any fractional part is
            // dropped, e.g. 6.5 becomes "6".
            string itemPrice = ((int)itemD.price) + "";
            MonoSingleton<TalnotiaSDK>.Instance.payBy(itemPrice,
            "1", itemD.productId, itemD.displayName, accountProxy.GetData.userId + "", 9999 + "", "", "");
        };
    }
    /// <summary>
    /// true maps to config key "DoubleCard" and false to "MianPeiCard"; the resulting item id is
    /// sent as "in_app_diamond_buy".
    /// </summary>
    void BuyDoubleCard(bool isDouble)
    {
        string itemId = "";
        if (isDouble)
        {
            itemId = GameConstDataMgr.doublePanelShopItemConfig["DoubleCard"];
        }
        else
        {
            itemId = GameConstDataMgr.doublePanelShopItemConfig["MianPeiCard"];
        }
        SendNotification("in_app_diamond_buy", itemId);
    }
    /// <summary>
    /// Yields null when the view component is not a UIDoubleCardResult.
    /// </summary>
    protected UIDoubleCardResult GetUIDoubleCardResult
    {
        get { return ViewComponent as UIDoubleCardResult; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // Throws when the proxy cannot be obtained, which stops registration.
        roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        if (roleProxy == null)
        {
            throw new System.Exception("RoleProxyis null.");
        }
    }

    public override string[] ListNotificationInterests()
    {
        List<string> ret = new List<string>();
        ret.Add("ShowShuangbeiBoapei");
        ret.Add(UIDoubleNotificationDef.ConsumeDoubleCard);
        ret.Add(UIDoubleNotificationDef.BuyDoubleCard);
        return ret.ToArray();
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowShuangbeiBoapei":
                {
                    UIDoubleCardResult.ShowArgu arg = (UIDoubleCardResult.ShowArgu)notification.Body;
                    GetUIDoubleCardResult.ShowLogic(arg);
                }
                break;
            // The body must be a boxed int, passed on unchanged. UIDoublePanelMediator sends the
            // same "SendShuangbeiBoapei" with 1 or 0 for card use.
            case UIDoubleNotificationDef.ConsumeDoubleCard:
                {
                    SendNotification("SendShuangbeiBoapei", (int)notification.Body);
                }
                break;
            case UIDoubleNotificationDef.BuyDoubleCard:
                {
                    // Reads the last ShowArgu. Before any ShowLogic the struct is default with
                    // isDouble 0, so the mianpei card is bought.
                    BuyDoubleCard(GetUIDoubleCardResult.showArgument.isDouble == 1 ? true : false);
                }
                break;
        }
    }
}

/*
 * Prepares the first-charge gift panel for the player. The constructor calls InitData before
 * registration because it already reads the game proxy. Reward labels are filled at construction
 * from the shop item matching firstPayProductId, with the first two content items as diamonds and
 * coins. Each show saves the pop through SaveClientFirstChargePop and sends a BI report. When
 * firstPay is 0 and the product is known, the show also binds the buy button to start SDK payment
 * with the product's integer price.
 */
using System;
using System.Collections.Generic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIFirstChargeGiftPanelMediator : Mediator
{
    public static string UIFirstChargeGiftPanelMediatorName = "UIFirstChargeGiftPanelMediatorName";
    GameDataProxy gameProxy;
    AccountProxy accProxy;

    #region 注册⑥持有引用和实例化处理函数


    public UIFirstChargeGiftPanelMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        InitData();
        if (viewComponent != null)
        {
            var productId = gameProxy.GetData.firstPayProductId;
            // product is null when the id is empty or not in shopItem; in that case the labels
            // keep their layout text.
            var product = string.IsNullOrEmpty(productId) || !GameConstDataMgr.shopItem.ContainsKey(productId)
                ? null
                : GameConstDataMgr.shopItem[productId];
            GetUIFirstChargeGiftPanel.OnShowCall += () =>
            {
                gameProxy.SaveClientFirstChargePop(true);
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(20070.ToString());
                if (!string.IsNullOrEmpty(gameProxy.GetData.firstPayProductId) && gameProxy.GetData.firstPay == 0)
                {
                    var accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
                    if (!GameConstDataMgr.shopItem.ContainsKey(gameProxy.GetData.firstPayProductId))
                    {
                        Debug.LogError("item not ContainsKey :" + gameProxy.GetData.firstPayProductId);
                        return;
                    }
                    // Reread on each show so payment uses the current firstPayProductId, not the
                    // one captured at construction.
                    product = GameConstDataMgr.shopItem[gameProxy.GetData.firstPayProductId];
                    // Assigned with = so repeated shows replace the handler rather than stacking
                    // purchases.
                    GetUIFirstChargeGiftPanel.OnBuyClickCall = () =>
                    {
                        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                        {
                            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                            text = "正在为您购买，请稍候",
                        });
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(20071.ToString());
                        // The cast drops any fraction, e.g. a price of 6.9 is sent as "6".
                        var price = ((int)product.price).ToString();
                        MonoSingleton<TalnotiaSDK>.Instance.payBy(
                            price, "1", product.productId, product.displayName, accountProxy.GetData.userId + "",
                            "9999", "", "");
                    };
                }
            };
            if (product != null)
                GetUIFirstChargeGiftPanel.RefreshContent($"{product.content.items[0].count}钻石", $"{product.content.items[1].count}金币");
        }
    }

    protected UIFirstChargeGiftPanel GetUIFirstChargeGiftPanel
    {
        get { return (ViewComponent as UIFirstChargeGiftPanel); }
    }

    #endregion


    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "RefreshFirstChargePanel":
                break;
            case "HideFirstChargePanel":
                // Hides the panel rather than destroying it, so its Hide override still reports to
                // PopupManager.
                UIManager.HideUI(UIFirstChargeGiftPanel.Name);
                break;
        }
    }

    public override string[] ListNotificationInterests()
    {
        List<string> attentions = new List<string>();
        attentions.Add("HideFirstChargePanel");
        attentions.Add("RefreshFirstChargePanel");
        return attentions.ToArray();
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// Throws if either proxy is missing; it must run before the constructor reads gameProxy.
    /// </summary>
    private void InitData()
    {
        gameProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameProxy == null)
            throw new Exception(GameDataProxy.NAME + "is null.");
        accProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        if (accProxy == null)
            throw new Exception("AccountProxy" + "is null.");
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}

/*
 * Connects UIRuYiPanel to the gift proxy and to charging by setting the panel's three callbacks in
 * the constructor, and listens to no notifications. On show, it fetches the RuYi gift config from
 * GiftBagProxy and hands it to RefreshUI. A buy click sends a "ChargeCommand" notification built
 * from the item's productId, price and displayName. The help click opens UIRuleDesPanel with the
 * config's ruleDes text.
 */
using System.Collections.Generic;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

/// <summary>
/// 纪祥如意番外牛逼逻辑
/// </summary>
public class UIRuYiPanelMediator : Mediator
{
    public static string UIRuYiPanelMediatorName = "UIRuYiPanelMediatorName";
    private GiftBagProxy giftProxy;

    public UIRuYiPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // The callbacks are set only when a view is given. They use =, so they replace any
        // delegates already assigned on the panel.
        if (viewComponent != null)
        {
            GetUIRuYiPanel.OnShowCall = () =>
            {
                // The proxy is fetched when the panel shows rather than in the constructor, and
                // its config is passed straight to RefreshUI.
                giftProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GiftBagProxy>();
                GetUIRuYiPanel.RefreshUI(giftProxy.GetRuYiGiftBagConfig());
            };
            GetUIRuYiPanel.OnBuyClickCall = (config) =>
              {
                  // The notification's body is the charge request, and "ChargeWithCallBack" is
                  // passed as both its chargeName and its type.
                  SendNotification("ChargeCommand",
                      new ChargeRuestData()
                      {
                          chargeType = ChargeRequestType.Charge,
                          chargeName =
                              "ChargeWithCallBack",
                          productId = config["productId"].ToString(),
                          price = config["price"].ToFloat(),
                          displayName = config["displayName"].ToString(),
                          successCallBack = proId =>
                          {
                              // Both the success and failure callbacks only log whether the
                              // returned product id equals this item's productId.
                              UnityEngine.Debug.LogError("charge success :" + (proId == config["productId"].ToString()));
                          },
                          failCallBack = proId =>
                          {
                              UnityEngine.Debug.LogError("charge faile :" + (proId == config["productId"].ToString()));
                          }
                      }
                      ,"ChargeWithCallBack");
              };
            GetUIRuYiPanel.OnWenHaoCloseClickCall = () =>
            {
                giftProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GiftBagProxy>();
                string ruleDes = giftProxy.GetRuYiGiftBagConfig()["ruleDes"].ToString();
                // Opens the rule panel with the ruleDes text as its show argument, using the
                // DestorySameLayer open action.
                ApplicationFacade.Instance.CreateUIHandle(UIRuleDesPanel.Name, ruleDes, UIManager.UIOpenAction.DestorySameLayer, false);
            };
        }
    }

    protected UIRuYiPanel GetUIRuYiPanel
    {
        get { return ViewComponent as UIRuYiPanel; }
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
        }
    }

    public override string[] ListNotificationInterests()
    {
        // The empty list means HandleNotification is never called for this mediator.
        List<string> list = new List<string>();
        return list.ToArray();
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}

/*
 * Connects the get-more popup's buttons to game actions and shows, hides or refreshes the popup on
 * notification. The close button hides it. A gift button hides it and forwards its argument in a
 * ShowJuBaoPenBuyPanel notification. Each of the two ad buttons opens a rewarded ad; in the ad
 * callback it sends AddPeakJubaopenMessage or AddSaveJubaopenMessage with true and then hides the
 * popup. OnRegister throws when the room or jubaopen proxy is missing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using UnityEngine;
using UnityEngine.UI;
using Facade = PureMVC.Patterns.Facade;

/// <summary>
/// 聚宝盆免费领取更多界面通知处理
/// </summary>
public class UIJubaopenGetMoreMediator : Mediator
{
    public static string UIJubaopenGetMoreMediatorName = "UIJubaopenGetMoreMediator";

    private RoomProxy roomProxy;
    private JuBaoPenProxy jubaopenProxy;


    public UIJubaopenGetMoreMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIPanel.OnBtnCloseCall += () =>
            {
                GetUIPanel.Show(false);
            };
            // The param is passed through unchanged as the notification body, so its type is
            // whatever the panel supplies.
            GetUIPanel.OnGiftBtnCall += (param) =>
            {
                GetUIPanel.Show(false);
                SendNotification(NotificationName.ShowJuBaoPenBuyPanel, param);
                TalnotiaSDK.Instance.BIReport(23305.ToString());
            };
            //广告置换聚宝盆领取上限
            GetUIPanel.OnAddPeakBtnCall += () =>
            {
                // Nothing here runs unless AdboxManager invokes the callback, and the callback's
                // obj argument is ignored. The popup is hidden through HideJuBaoPenGetMorePanel,
                // which this mediator handles itself.
                MonoSingleton<AdboxManager>.Instance.OpenRewardAd(ModuleName.UIJubaopenGetMorePanel, (obj) =>
                {
                    TalnotiaSDK.Instance.BIReport(23304.ToString());
                    SendNotification(NotificationName.AddPeakJubaopenMessage, true);
                    SendNotification(NotificationName.HideJuBaoPenGetMorePanel);
                });
            };
            //广告置换存储金
            GetUIPanel.OnAddSaveBtnCall += () =>
            {
                MonoSingleton<AdboxManager>.Instance.OpenRewardAd(ModuleName.UIJubaopenGetMorePanel, (obj) =>
                {
                    TalnotiaSDK.Instance.BIReport(23304.ToString());
                    SendNotification(NotificationName.AddSaveJubaopenMessage, true);
                    SendNotification(NotificationName.HideJuBaoPenGetMorePanel);
                });
            };
        }
    }

    protected UIJubaopenGetMorePanel GetUIPanel
    {
        get { return ViewComponent as UIJubaopenGetMorePanel; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
            throw new Exception(RoomProxy.NAME + "is null.");
        jubaopenProxy = Facade.RetrieveProxy(JuBaoPenProxy.NAME) as JuBaoPenProxy;
        if (jubaopenProxy == null)
            throw new Exception(JuBaoPenProxy.NAME + "is null.");
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var notifyList = new System.Collections.Generic.List<string>
            {
               NotificationName.ShowJuBaoPenGetMorePanel,
                NotificationName.HideJuBaoPenGetMorePanel,
                NotificationName.RefreshJuBaoPen
            };
        return notifyList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            // Renders from the notification body, which is expected to be JuBaoPenData; a body of
            // any other type arrives as null and only logs an error.
            case NotificationName.RefreshJuBaoPen:
                {
                    var data = notification.Body as JuBaoPenData;
                    RefreshUI(data);
                }
                break;
            case NotificationName.ShowJuBaoPenGetMorePanel:
                {
                    // The popup is shown first and then filled from the proxy's current data; if
                    // that data is null, the popup stays visible with its previous content and an
                    // error is logged.
                    GetUIPanel.Show(true);
                    if (jubaopenProxy != null)
                    {
                        var data = jubaopenProxy.GetData;
                        RefreshUI(data);
                    }
                }
                break;
            case NotificationName.HideJuBaoPenGetMorePanel:
                {
                    GetUIPanel.Show(false);
                }
                break;
            default:
                break;
        }
    }

    void RefreshUI(JuBaoPenData data)
    {
        if (data == null)
        {
            Debug.LogError("jubaopen get more data = null");
            return;
        }
        GetUIPanel.RefreshUI(data);
    }

}

public class JubaopenGetMoreItemInfo
{
    public string productId;
    public string content;
}

/*
 * Mediator that destroys the network loading tip by name when the panel's timer runs out or when a
 * "HideSystemNetworkTips" notification is received.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;

public class UITipsSystemNetLoadingPanelMediator : Mediator
{
    public static string UITipsSystemNetLoadingPanelMediatorName = "UITipsSystemNetLoadingPanelMediatorName";
    public UITipsSystemNetLoadingPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Without a view component no timeout hook is attached, so only the notification can close
        // the panel.
        if (viewComponent != null)
        {
            GetUITipsSystemNetLoadingPanel.countTimerOutCallBack += () =>
            {
                UIManager.DestroyUI(UITipsSystemNetLoadingPanel.Name);
            };
        }
    }

    protected UITipsSystemNetLoadingPanel GetUITipsSystemNetLoadingPanel { get { return (ViewComponent as UITipsSystemNetLoadingPanel); } }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }


    public override string[] ListNotificationInterests()
    {
        List<string> result = new List<string>();

        result.Add("HideSystemNetworkTips");

        return result.ToArray();

    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {

            case "HideSystemNetworkTips":
                {
                    // The notification body is ignored.
                    UIManager.DestroyUI(UITipsSystemNetLoadingPanel.Name);
                }
                break;
        }
    }
}

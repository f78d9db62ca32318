/*
 * Mediator that destroys the toast by name when its 2-second timer raises countTimerOutCall or
 * when a "HideToastTips" notification arrives.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;

public class UIToastPanelMediator : Mediator
{
    public static string UIToastMediatorName = "UIToastMediatorName";
    public UIToastPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // The timeout hook needs a view component; without one, only the notification closes the
        // toast.
        if (viewComponent != null)
        {

            GetUIToastPanel.countTimerOutCall += () =>
            {
                UIManager.DestroyUI(UIToastPanel.Name);
            };
        }
    }

    protected UIToastPanel GetUIToastPanel { get { return (ViewComponent as UIToastPanel); } }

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

        result.Add("HideToastTips");

        return result.ToArray();

    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "HideToastTips":
                UIManager.DestroyUI(UIToastPanel.Name);
                break;

        }

    }
}

/*
 * Mediator that closes the loading tip. It destroys the panel when the panel's timeout fires or
 * when a "HideTipsLoading" notification arrives. When the panel disposes while its mask is up, it
 * sends "PopUpOpenEvent" with popTips priority to release the input block.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;

public class UITipsLoadingPanelMediator : Mediator
{

    public static string UITipsLoadingMediatorName = "UITipsLoadingMediatorName";
    /// <summary>
    /// Hooks are attached only when a view component is given; both read the panel through the cast
    /// property at call time.
    /// </summary>
    public UITipsLoadingPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUITipsLoadingPanel.OnCountTimerOutCall += () =>
            {
                UIManager.DestroyUI(UITipsLoadingPanel.Name);
            };
            GetUITipsLoadingPanel.OnDisposeCall += () =>
            {
                // Sent only while isStopEvent is still true, so an unmasked tip releases nothing.
                if (GetUITipsLoadingPanel.isStopEvent)
                {
                    SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.popTips);
                }
            };
        }
    }

    protected UITipsLoadingPanel GetUITipsLoadingPanel { get { return (ViewComponent as UITipsLoadingPanel); } }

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

        result.Add("HideTipsLoading");

        return result.ToArray();

    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {

            case "HideTipsLoading":
                // The panel is destroyed by name; the notification body is ignored.
                UIManager.DestroyUI(UITipsLoadingPanel.Name);
                break;
        }
    }
}

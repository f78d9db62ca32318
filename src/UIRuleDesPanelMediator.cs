/*
 * Wires UIRuleDesPanel's close callback to destroy the panel by name through UIManager, and
 * subscribes to no notifications.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;
using LGui;

/// <summary>
/// 规则描述解释中介者
/// </summary>
public class UIRuleDesPanelMediator : Mediator
{
    public static string UIRuleDesPanelMediatorName = "UIRuleDesPanelMediatorName";

    public UIRuleDesPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Dereferences the view without a null check, so the mediator must be built with a
        // UIRuleDesPanel, as the panel's RegisterMediator does. Using += keeps any other close
        // handlers that are already attached.
        GetUIRuleDesPanel.OnBtnCloseClickCallBack += () =>
          {
              UIManager.DestroyUI(UIRuleDesPanel.Name, true);
          };
    }

    protected UIRuleDesPanel GetUIRuleDesPanel
    {
        get { return ViewComponent as UIRuleDesPanel; }
    }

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
        // The empty list means the switch in HandleNotification is never reached.
        List<string> list = new List<string>();
        return list.ToArray();
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            default:
                break;
        }
    }
}

/*
 * Mediator that destroys the system dialog by name whenever the panel raises OnBtnClickCall from
 * either of its buttons. It registers no notification interests, so HandleNotification has no
 * cases.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;

public class UITipsSystemPanelMediator : Mediator
{
    public static string UITipsSystemMediatorName = "UITipsSystemMediatorName";
    public UITipsSystemPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUITipsSystemPanel.OnBtnClickCall += () =>
            {
                UIManager.DestroyUI(UITipsSystemPanel.Name);

            };
        }
    }

    protected UITipsSystemPanel GetUITipsSystemPanel { get { return (ViewComponent as UITipsSystemPanel); } }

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


        return result.ToArray();

    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {


        }

    }


}

/*
 * Mediator that destroys the reward popup by name in several cases: a claim through any of the
 * panel's three buttons, the end of the countdown, or a "HidePrizeTips" notification. It also
 * lists "ShowPrizeTips" as an interest, which HandleNotification passes over without action.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;

public class UITipsPrizePanelMediator : Mediator
{
    public static string UITipsPrizeMediatorName = "UITipsPrizeMediatorName";
    public UITipsPrizePanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // All four hooks are attached only when a view component is given. The panel raises each
        // event before running its own stored callback, so destruction is requested first.
        if (viewComponent != null)
        {
            GetUITipsPrizePanel.OnBtnDoubleGetClickCall += () =>
            {
                UIManager.DestroyUI(UITipsPrizePanel.Name);
            };
            GetUITipsPrizePanel.OnBtnGetClickCall += () =>
            {
                UIManager.DestroyUI(UITipsPrizePanel.Name);
            };
            GetUITipsPrizePanel.OnBtnNormalGetClickCall += () =>
            {
                UIManager.DestroyUI(UITipsPrizePanel.Name);
            };
            GetUITipsPrizePanel.OnCountTimerOutCall += () =>
            {
                UIManager.DestroyUI(UITipsPrizePanel.Name);
            };
        }
    }

    protected UITipsPrizePanel GetUITipsPrizePanel { get { return (ViewComponent as UITipsPrizePanel); } }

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

        result.Add("ShowPrizeTips");
        result.Add("HidePrizeTips");

        return result.ToArray();

    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "HidePrizeTips":
                // The body is ignored; the panel is found by its name.
                UIManager.DestroyUI(UITipsPrizePanel.Name);

                break;

        }

    }
}

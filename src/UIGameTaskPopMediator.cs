/*
 * Routes popup notifications to the task popup panel. ShowGameTaskPop and ChangeGameTaskPop carry
 * a ShowGameTaskArg, HideGameTaskPop closes the popup, and a reward claim made in the popup is
 * sent on as a happyBag notification. ShowGameTaskArg bundles the complete flag with the task's
 * detail and kind data, and the task panel builds it each time it opens or updates the popup.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIGameTaskPopMediator : Mediator
{
    public UIGameTaskPopMediator(string mediatorName, System.Object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // The claim data from the popup is passed on unchanged, with no BI report and no hiding of
        // the tips panel, unlike a claim from the task panel.
        this.GetUIGameTaskPopPanel.OnBtnGetCall += (TaskGetRewardData taskGetRewardData) =>
        {
            ApplicationFacade.Instance.SendNotification("happyBag", taskGetRewardData);
        };
    }
    protected UIGameTaskPopPanel GetUIGameTaskPopPanel
    {
        get { return (ViewComponent as UIGameTaskPopPanel); }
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
        List<string> interestNotifications = new List<string>();
        interestNotifications.Add("ShowGameTaskPop");
        interestNotifications.Add("HideGameTaskPop");
        interestNotifications.Add("ChangeGameTaskPop");

        return interestNotifications.ToArray();
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowGameTaskPop":
                // A body of any other type reaches the panel as null.
                GetUIGameTaskPopPanel.ShowPop(notification.Body as ShowGameTaskArg);
                break;

            case "HideGameTaskPop":
                GetUIGameTaskPopPanel.ClosePop();
                break;
            case "ChangeGameTaskPop":
                GetUIGameTaskPopPanel.ChangePop(notification.Body as ShowGameTaskArg);
                break;
        }
    }
}
/// <summary>
/// isComplete is fixed when the arg is built from status 1, so a later status change needs a new
/// arg, sent through ChangeGameTaskPop.
/// </summary>
public class ShowGameTaskArg
{
    public bool isComplete;
    public TaskCompleteDetail taskDetail;
    public KindIdData kindIdData;
    public ShowGameTaskArg(bool aIsComplete, TaskCompleteDetail aTaskDetail, KindIdData aKindIdData)
    {
        isComplete = aIsComplete;
        taskDetail = aTaskDetail;
        kindIdData = aKindIdData;
    }
}

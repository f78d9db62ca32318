/*
 * Registers the settlement panel's mediator for "RoundResult" and for a notification literally
 * named "null". Neither case changes the panel.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;

/// <summary>
/// 结算
/// </summary>
public class UIJieSuanMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string NAME = "UIJieSuanMediator";

    public UIJieSuanMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    { }

    protected UIJieSuanPanel GetUIJieSuanPanel
    {
        get { return (ViewComponent as UIJieSuanPanel); }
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
        List<string> messageList = new List<string>();

        // This is the string "null", not a null reference.
        messageList.Add("null");
        messageList.Add("RoundResult");

        return messageList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "null":
                break;
            case "RoundResult":
                break;
        }
    }
}

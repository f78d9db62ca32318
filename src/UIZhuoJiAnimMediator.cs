/*
 * Drives UIZhuoJiAnimPanel from two notifications: "EndTableGame" hides it, and MSG_ShowZhuoJiAnim
 * hands the body, cast to ZhuoJiResultData, to StartShowZhuoJi. When a panel is given, the
 * constructor assigns it an empty OnHideCall.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using PureMVC.Patterns.Proxy;
using UnityEngine;
public class UIZhuoJiAnimMediator : Mediator {
    public static string NAME = "UIZhuoJiAnimMediator";

    public UIZhuoJiAnimMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIPanel.OnHideCall =() =>
            {
            };
        }
    }

    protected UIZhuoJiAnimPanel GetUIPanel
    {
        get { return ViewComponent as UIZhuoJiAnimPanel; }
    }

    public override void OnRegister() {
        base.OnRegister();
    }
    public override void OnRemove() {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests() {
        List<string> list = new List<string>();
        list.Add("EndTableGame");
        list.Add(NotificationConst.MSG_ShowZhuoJiAnim);
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification) {
        string msgName = notification.Name;
        switch (msgName) {
            case "EndTableGame":
                // Hide() with its default argument also reports MSG_ShowZhuoJiAnim as completed to
                // TransMgr.
                GetUIPanel.Hide();
                break;

            case NotificationConst.MSG_ShowZhuoJiAnim:
                // A body that is not a ZhuoJiResultData arrives as null.
                GetUIPanel.StartShowZhuoJi(notification.Body as ZhuoJiResultData);
                break;


            default:
                break;
        }
    }


}

/*
 * Connects UIZaJinZhuPanel to notifications. ShowZaJinZhuPanel sets the panel's coin text from a
 * string body and makes the panel visible. The panel's OnClickEndCall is turned into a ZaJinZhuEnd
 * notification.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIZaJinZhuMediator : Mediator
{
    public UIZaJinZhuMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIZaJinZhuPanel.OnClickEndCall += () =>
            {
                SendNotification("ZaJinZhuEnd");
            };
        }
    }
    
    protected UIZaJinZhuPanel GetUIZaJinZhuPanel
    {
        get { return ViewComponent as UIZaJinZhuPanel; }
    }

    public override string[] ListNotificationInterests()
    {
        List<string> notiList = new List<string>();
        notiList.Add("ShowZaJinZhuPanel");
        return notiList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string nName = notification.Name;
        switch (nName)
        {
            case "ShowZaJinZhuPanel":
                // The body must be a numeric string; anything else, including a non-string body
                // that becomes null, keeps the previous coin value and logs an error in
                // UpdateCoin.
                GetUIZaJinZhuPanel.UpdateCoin(notification.Body as string);
                GetUIZaJinZhuPanel.Show(true);
                break;
            default:
                break;
        }
    }
}

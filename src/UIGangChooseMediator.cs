/*
 * Connects the gang/chi choice panel to notifications. Show requests reveal the panel and fill it
 * with the gang list or chi options from the notification body. Hide requests hide it, and
 * RoundResult resets it. The panel is the view component passed to the constructor and is cast
 * again on every access.
 */
using System.Collections.Generic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIGangChooseMediator : Mediator
{
    public static string NAME = "UIGangChooseMediator";

    public UIGangChooseMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {

    }

    protected UIGangChoosePanel GetUIGangChoosePanel
    {
        get { return this.ViewComponent as UIGangChoosePanel; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// Command 抛出的对应 的消息
    /// </summary>
    /// <returns></returns>
    public override string[] ListNotificationInterests()
    {
        List<string> listData = new List<string>();
        listData.Add(nameof(NotificationConst.ShowGangChoose));
        listData.Add(nameof(NotificationConst.HideGangChoose));
        listData.Add(nameof(NotificationConst.ShowChiChoose));
        listData.Add(nameof(NotificationConst.HideChiChoose));
        listData.Add(nameof(NotificationConst.RoundResult));
        return listData.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string notificationName = notification.Name;
        switch (notificationName)
        {
            case nameof(NotificationConst.ShowGangChoose):
                // The panel is shown before it is filled. The body is cast with as, so a body of
                // any other type reaches InitGangData as null.
                GetUIGangChoosePanel.Show(true);
                GetUIGangChoosePanel.InitGangData(notification.Body as List<SendTileGangData>);
                break;
            case nameof(NotificationConst.HideGangChoose):
                GetUIGangChoosePanel.Show(false);
                break;
            case nameof(NotificationConst.ShowChiChoose):
                GetUIGangChoosePanel.Show(true);
                // For chi the body must be an OptionChiData; InitChiData then switches the panel
                // into chi mode.
                GetUIGangChoosePanel.InitChiData(notification.Body as OptionChiData);
                break;
            case nameof(NotificationConst.HideChiChoose):
                GetUIGangChoosePanel.Show(false);
                break;
            case nameof(NotificationConst.RoundResult):
                GetUIGangChoosePanel.OnReset();
                break;
        }
    }
}

/*
 * Routes tip notifications to UITipsPanel. ShowTips hands the data to InitTips, which shows the
 * panel and schedules its own hide. ShowClientTips shows the panel and then fills it through
 * InitClientTips. Both hide notifications only hide the panel, and RoundResult resets it.
 */
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 提示(操作后服务器通知消息)
/// </summary>
public class UITipsMediator : Mediator
{
    public static string UITipsMediatorName = "UITipsMediatorName";
    public UITipsMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
    }

    protected UITipsPanel GetUITipsPanel
    {
        get { return base.ViewComponent as UITipsPanel; }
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
        return new List<string>
        {
            NotificationName.ShowTips,
            NotificationName.HideTips,
            NotificationName.ShowClientTips,
            NotificationName.HideClientTips,
            NotificationName.RoundResult
        }.ToArray();
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case NotificationName.RoundResult:
                GetUITipsPanel.OnReset();
                break;
            case NotificationName.ShowTips:
                GetUITipsPanel.InitTips(notification.Body as GameTipsData);
                break;
            // Both hide notifications share one handler, so either one hides a tip of any kind.
            case NotificationName.HideTips:
            case NotificationName.HideClientTips:
                GetUITipsPanel.Show(false);
                break;
            case NotificationName.ShowClientTips:
                // Showing happens before the data is checked, so a null body leaves the panel
                // visible with its previous text.
                GetUITipsPanel.Show(true);
                GetUITipsPanel.InitClientTips(notification.Body as GameTipsData);
                break;
 
        }
    }
}

/*
 * Mediator that shows or hides the tiles panel in response to two notifications, and then tells
 * TransMgr that the matching transition has completed.
 */
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns.Mediator;

public class UITilesMediator : Mediator
{
    public static string NAME = "UITilesMediator";
    public UITilesMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
    }

    /// <summary>
    /// Casts ViewComponent on each access, so it returns null if the mediator was built without a
    /// UITilesPanel view.
    /// </summary>
    protected UITilesPanel GetUI
    {
        get { return base.ViewComponent as UITilesPanel; }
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
        return new List<string>()
        {
            NotificationName.ShowUITilesPanel,
            NotificationName.HideUITilesPanel
        }.ToArray();
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            // Show runs before TransCompleted, so the panel is already visible or hidden when the
            // transition is reported as finished.
            case  NotificationName.ShowUITilesPanel:
                GetUI.Show(true);
                TransMgr.Instance.TransCompleted(NotificationName.ShowUITilesPanel);
                break;
            case NotificationName.HideUITilesPanel:
                GetUI.Show(false);
                TransMgr.Instance.TransCompleted(NotificationName.HideUITilesPanel);
                break;
        }
    }
}

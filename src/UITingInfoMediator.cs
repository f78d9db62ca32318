/*
 * Mediator for the ting info panel. ShowTingInfo shows the panel and fills it from the TingTips
 * list in the notification body plus the play mode stored in GameTableProxy. HideTingInfo hides
 * the panel, and RoundResult resets it. The proxy is resolved once in OnRegister, which throws if
 * it is missing, so HandleNotification can use it without checking.
 */
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns.Mediator;

public class UITingInfoMediator : Mediator
{
    public static string NAME = "UITingInfoMediator";
    /// <summary>
    /// Set in OnRegister. HandleNotification reads it only for the ShowTingInfo case.
    /// </summary>
    GameTableProxy gameTableProxy;
    public UITingInfoMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
    }

    protected UITingInfoPanel GetUITingInfoPanel
    {
        get { return base.ViewComponent as UITingInfoPanel; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null)
        {
            throw new System.Exception(GameTableProxy.NAME + "is null");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        return new List<string>()
        {
            NotificationName.ShowTingInfo,
            NotificationName.HideTingInfo,
            NotificationName.RoundResult
        }.ToArray();
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            // A round result clears the panel through OnReset, which hides it.
            case NotificationName.RoundResult:
                GetUITingInfoPanel.OnReset();
                break;
            case NotificationName.ShowTingInfo:
                GetUITingInfoPanel.Show(true);
                // The panel is shown before it is filled. A body that is not a List<TingTips>
                // casts to null, and InitTingInfo then returns early, leaving the previous entries
                // visible.
                GetUITingInfoPanel.InitTingInfo(notification.Body as List<TingTips>, gameTableProxy.GetGameTableData.playMode);
                break;
            case NotificationName.HideTingInfo:
                GetUITingInfoPanel.Show(false);
                break;
  
        }
    }
}

/*
 * Routes table notifications to the LiuShui panel. It shows and refreshes the panel with the
 * LiuShuiData body, hides it, and resets it when the next game starts. The panel is also hidden
 * when the horse result is shown. EndTableGame is listed as an interest but has no case, so it
 * changes nothing here.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
public class UILiuShuiMediator : Mediator
{
    public static string NAME = "UILiuShuiMediator";
    protected UILiuShuiPanel GetUILiuShuiPanel => base.ViewComponent as UILiuShuiPanel;
    public UILiuShuiMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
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
        List<string> list = new List<string>();
        list.Add("ShowLiuShui");
        list.Add("HideLiuShui");
        list.Add("RefreshLiuShui");
        list.Add("EndTableGame");
        list.Add("NextGame");
        list.Add("ShowBuyHorseResult");
        return list.ToArray();
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "NextGame":
                GetUILiuShuiPanel.OnReset();
                break;
            case "ShowLiuShui":
                GetUILiuShuiPanel.Show(isShow: true);
                GetUILiuShuiPanel.RefreshLiuShui(notification.Body as LiuShuiData);
                break;
            case "HideLiuShui":
                GetUILiuShuiPanel.Show(isShow: false);
                break;
            case "ShowBuyHorseResult":
                GetUILiuShuiPanel.Show(isShow: false);
                break;
            case "RefreshLiuShui":
                // Refreshes only apply to a visible panel; a hidden one keeps its old data until
                // the next ShowLiuShui brings new data.
                if (GetUILiuShuiPanel.IsActive)
                {
                    GetUILiuShuiPanel.RefreshLiuShui(notification.Body as LiuShuiData);
                }
                break;
        }
    }
}

/*
 * Mediator for the main festival activity panel. Each show requests game data and sends a happyBag
 * request with action sign. HandleNotification forwards activity creation, activity refresh, show
 * and gift-refresh notifications to the panel. The gift refresh reads the festival gift list from
 * the game-data proxy, which OnRegister resolves or throws for. The sign-in refresh is subscribed
 * to but takes no action.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using LGui;
using System.Collections.Generic;

public class UIDoubleEggActivityMediator : Mediator
{
    private GameDataProxy gameDataProxy;
    /// <summary>
    /// The show callback is attached in the constructor without a check, so the view must be a
    /// UIDoubleEggActivityPanel.
    /// </summary>
    public UIDoubleEggActivityMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        GetUIPanel.OnShowCall += () =>
        {
            SendNotification("game_dataCliCmd");
            TaskGetRewardData data = new TaskGetRewardData();
            data.action = "sign";
            SendNotification("happyBag", data);
        };
    }
    protected UIDoubleEggActivityPanel GetUIPanel
    {
        get { return (ViewComponent as UIDoubleEggActivityPanel); }
    }
    override public void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case Commands.CreateActivityPanel:
                // Bodies are cast with as, so a body of another type reaches the panel as null.
                GetUIPanel.CreateActivityPanels(notification.Body as List<ActivityData>);
                break;
            case Commands.RefreshActivityPanel:
                GetUIPanel.RefreshPanels(notification.Body as List<TaskCompleteDetail>);
                break;
            case Commands.ShowDoubleEggActPanel:
		        GetUIPanel.ShowPanel();
                break;
            case Commands.RefreshDoubleEggSignInPanel:
                break;
            case Commands.RefreshDoubleEggGiftPanel:
		        List<StoreGiftData> data = gameDataProxy.GetData.FestivalGiftsInfoList;
		        GetUIPanel.RefreshActGifts(data);
                break;
        }
    }
    override public string[] ListNotificationInterests()
    {
        List<string> s = new List<string>();
        s.Add(Commands.RefreshActivityPanel);
        s.Add(Commands.CreateActivityPanel);
        s.Add(Commands.ShowDoubleEggActPanel);
        s.Add(Commands.RefreshDoubleEggSignInPanel);
        s.Add(Commands.RefreshDoubleEggGiftPanel);
        return s.ToArray();
    }

    override public void OnRegister()
    {
        base.OnRegister();
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            throw new System.Exception(GameDataProxy.NAME + "is null");
        }
    }
    override public void OnRemove()
    {
        base.OnRemove();
    }
}

/*
 * Shows and hides the tile-exchange panel from game notifications and resets it at each round
 * result. OnRegister requires the game table proxy and throws if it is absent, so registration
 * fails instead of going on without it.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;

/// <summary>
/// 换三张，界面逻辑
/// </summary>
public class UIHuanSanZhangMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string NAME = "UIHuanSanZhangMediator";

    public UIHuanSanZhangMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
    }

    protected UIHuanSanZhangPanel GetUIHuanSanZhangPanel
    {
        get { return (ViewComponent as UIHuanSanZhangPanel); }
    }

    private GameTableProxy gameTableProxy;
    public override void OnRegister()
    {
        base.OnRegister();
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null)
        {
            throw new System.Exception("gameTableProxy is null");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> messageList = new List<string>();
        messageList.Add("ShowHuanSanZhang");
        messageList.Add("HideHuanSanZhang");
        messageList.Add("RoundResult");
        messageList.Add("EndTableGame");
        return messageList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowHuanSanZhang":
                GetUIHuanSanZhangPanel.Show(true);
                // The body is cast with as, and PlayAnimation reads its type directly, so the body
                // must be an ExchangeTypeData.
                GetUIHuanSanZhangPanel.PlayAnimation(notification.Body as ExchangeTypeData);
                break;

            case "HideHuanSanZhang":
                GetUIHuanSanZhangPanel.Show(false);
                break;
            case "RoundResult":
                // OnReset hides the panel and cancels its held timer.
                GetUIHuanSanZhangPanel.OnReset();
                break;
        }
    }
}

/*
 * Relays table events to the horse-buying result panel, and sends the table's coin totals out when
 * that panel closes. The constructor wires the hide callback only when a view is given.
 * HandleNotification passes "ShowBuyHorseResult" bodies to the panel and hides the panel on
 * "EndTableGame".
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏开始开马
/// </summary>
public class UIGameKaiMaMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string NAME = "UIGameKaiMaMediator";

    public UIGameKaiMaMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Each time the panel hides, the proxy is looked up again, and the money refresh is
            // sent only when both the proxy and its tableCoins exist.
            GetUIGameKaiMaPanel.OnHideCall = () =>
            {
                GameTableProxy gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
                if (gameTableProxy != null)
                {
                    if (gameTableProxy.GetGameTableData.tableCoins != null)
                    {
                        SendNotification("RefreshTextMoney", new TxMoneyData { moneys = gameTableProxy.GetGameTableData.tableCoins });
                    }
                    
                }
            };
        }
    }

    protected UIGameKaiMaPanel GetUIGameKaiMaPanel
    {
        get { return (ViewComponent as UIGameKaiMaPanel); }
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
        messageList.Add("ShowBuyHorseResult");
        messageList.Add("EndTableGame");

        return messageList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowBuyHorseResult":
                // The body is cast with as, so a body of any other type reaches ShowKaiMaResult as
                // null.
                GetUIGameKaiMaPanel.ShowKaiMaResult(notification.Body as WinData);
                break;
            case "EndTableGame":
                GetUIGameKaiMaPanel.Hide();
                break;
        }
    }
}

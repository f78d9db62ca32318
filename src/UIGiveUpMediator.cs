/*
 * Routes charge notifications to the give-up panel. ChargingInTable shows the charge marker for a
 * seat and then reports the ChargingInTable transaction as completed. ChargeSucc hides that
 * marker, ChargeFail hides it and shows the seat's give-up marker, and RoundResult resets every
 * marker. Each charge body is cast directly to ChargeData, so a body of any other type throws
 * InvalidCastException.
 */
using System.Collections.Generic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIGiveUpMediator : Mediator
{
    public static string UIGiveUpMediatorName = "UIGiveUpMediatorName";

    public UIGiveUpMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {

    }

    protected UIGiveUpPanel GetUIGiveUpPanel
    {
        get { return this.ViewComponent as UIGiveUpPanel; }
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
        listData.Add(nameof(NotificationConst.ChargeSucc));
        listData.Add(nameof(NotificationConst.ChargeFail));

        listData.Add(nameof(NotificationConst.RoundResult));
        listData.Add(nameof(NotificationConst.EndTableGame));
        listData.Add(nameof(NotificationConst.ChargingInTable));
        return listData.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        // Names without a case in the switch pass through with no effect.
        string notificationName = notification.Name;
        switch (notificationName)
        {
            case nameof(NotificationConst.ChargeSucc):
                GetUIGiveUpPanel.ChargeSuccess((ChargeData)notification.Body);
                break;
            case nameof(NotificationConst.ChargingInTable):
                GetUIGiveUpPanel.ShowCharge((ChargeData)notification.Body);
                // The transaction is marked complete only after ShowCharge returns, so an
                // exception in ShowCharge skips this call.
                Singleton<TransMgr>.instance.TransCompleted("ChargingInTable");
                break;
            case nameof(NotificationConst.RoundResult):
                GetUIGiveUpPanel.OnReset();
                break;
            case nameof(NotificationConst.ChargeFail):
                GetUIGiveUpPanel.ChargeFail((ChargeData)notification.Body);
                break;
        }
    }
}

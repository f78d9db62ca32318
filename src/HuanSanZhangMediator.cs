/*
 * Forwards five PureMVC notifications to HuanSanZhangPanel. They cover the own tile choice, the
 * put gestures, the tile build-up, the exchange run and a full reset on EndTableGame. Bodies are
 * cast with as, so a body of the wrong type arrives as null.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
public class HuanSanZhangMediator : Mediator
{
    /// <summary>
    /// Same string that HuanSanZhangPanel uses when it registers this mediator.
    /// </summary>
    public static string NAME = "HuanSanZhangPanelMediator";
    public HuanSanZhangMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {

    }

    protected HuanSanZhangPanel GetHuanSanZhangPanel
    {
        get { return (ViewComponent as HuanSanZhangPanel); }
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
        List<string> lst = new List<string>();

        lst.Add("DisCardExchange");
        lst.Add("AddCardExchange");
        lst.Add("EndTableGame");
        lst.Add("OwnSureHSZHand");
        lst.Add("DisCardHSZHand");
        return lst.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch(notification.Name)
        {
            // DisCardExchange starts the exchange sequence through HSZ.
            case "DisCardExchange":
                GetHuanSanZhangPanel.HSZ(notification.Body as HSZDataNotify);
                break;
            case "AddCardExchange":
                GetHuanSanZhangPanel.AddCardExchange(notification.Body as HSZDataNotify);
                break;
            // The reset also returns the panel to zero rotation.
            case "EndTableGame":
                GetHuanSanZhangPanel.OnReset();
                break;
            case "OwnSureHSZHand":
                GetHuanSanZhangPanel.OwnPutCard(notification.Body as HSZData);
                break;
            case "DisCardHSZHand":
                GetHuanSanZhangPanel.HSZHand(notification.Body as HSZHandData);
                break;
        }
    }
}

/*
 * Connects PureMVC notifications to the HuPanel view component. ListNotificationInterests
 * registers eleven names, and HandleNotification forwards each body to the HuPanel method of the
 * same purpose. Bodies are cast with as, so a body of any other type reaches the panel as null.
 */
#region using
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
#endregion

public class HuMediator : Mediator
{
    /// <summary>
    /// Same string as HuPanel.HuPanelMediatorName, which HuPanel passes when it registers this
    /// mediator.
    /// </summary>
    public static string NAME = "HuPanelMediator";


    public HuMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {

    }

    /// <summary>
    /// Null when the view component is not a HuPanel.
    /// </summary>
    protected HuPanel GetHuPanel
    {
        get { return (ViewComponent as HuPanel); }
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
    /// Each name here needs a matching case label below. A name left out of this list never reaches
    /// HandleNotification.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> lst = new List<string>();

        lst.Add("HuPos");
        lst.Add("PlayHandHuPos");
        lst.Add("ReFreshFocusState");
        lst.Add("PlayHandMultiHuPos");
        lst.Add("MakeBuFlowerMJ");
        lst.Add("PlayBuFlowerHand");

        //麦麻
        lst.Add("PlayMaiMaHand");
        lst.Add("MakeMaiMaMJs");
        lst.Add("FanHorseMJs");

        lst.Add("ResetHuMj");

        lst.Add("RefreshAllChickenMjs");
        return lst.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        // HuPos, PlayHandHuPos, PlayHandMultiHuPos and ReFreshFocusState carry one object. The
        // flower and maima bodies are lists handled per entry. FanHorseMJs carries a dictionary
        // keyed by local seat.
        switch (notification.Name)
        {
            // Clears the win area of every seat.
            case "ResetHuMj":
                GetHuPanel.OnReset();
                break;
            case "HuPos":
                GetHuPanel.HuPos(notification.Body as HandMJData);
                break;
            case "PlayHandHuPos":
                GetHuPanel.PlayHuHand(notification.Body as HandGesData);
                break;
            case "PlayHandMultiHuPos":
                GetHuPanel.PlayHuMultiHand(notification.Body as HandGesData);
                break;
            case "ReFreshFocusState":
                GetHuPanel.ReFreshFocusState(notification.Body as ReFreshMJState);
                break;
            case "PlayBuFlowerHand":
                GetHuPanel.PlayBuFlowerHand(notification.Body as List<HandGesData>);
                break;
            case "MakeBuFlowerMJ":
                GetHuPanel.MakeBuFlowerMJ(notification.Body as List<BuFlowerMjData>);
                break;

            //麦麻
            case "PlayMaiMaHand":
                GetHuPanel.PlayMaiMaHand(notification.Body as List<HandGesData>);
                break;
            case "MakeMaiMaMJs":
                GetHuPanel.MakeMaiMaMJs(notification.Body as List<MaiMaData>);
                break;
            case "FanHorseMJs":
                GetHuPanel.FanHorseMJs(notification.Body as Dictionary<int, List<int>>);
                break;

            case "RefreshAllChickenMjs":
                GetHuPanel.RefreshAllChickenMjs(notification.Body as List<int>);
                break;
        }
    }
}

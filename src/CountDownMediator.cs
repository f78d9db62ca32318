/*
 * Forwards five notifications to the CountDownPanel it wraps: start, pause, resume, reset and
 * round result. A round result only zeroes the counter, so the next tick shows 0 and then stops.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;
public class CountDownMediator : Mediator {

    public static string NAME = "CountDownPanelMediator";
    public CountDownMediator(string mediatorName, System.Object viewComponent = null)
         : base(mediatorName, viewComponent) {

    }

    /// <summary>
    /// Returns null when the registered view component is not a CountDownPanel.
    /// </summary>
    protected CountDownPanel GetCountDownPanel {
        get {
            return ViewComponent as CountDownPanel;
        }
    }
    public override void OnRegister() {
        base.OnRegister();
    }

    public override void OnRemove() {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests() {
        List<string> strs = new List<string>();
        strs.Add("CountTimeDown");
        strs.Add("StopCountTimeDown");
        strs.Add("ResumeCountTimeDown");
        strs.Add("RoundResult");
        strs.Add("ResetCountDown");
        return strs.ToArray();
    }

    public override void HandleNotification(INotification notification) {
        switch (notification.Name) {
            case "CountTimeDown":
                // The body is cast with as, so a body of another type reaches StartTimedown as
                // null.
                GetCountDownPanel.StartTimedown(notification.Body as CountDownData);
                break;
            case "StopCountTimeDown":
                GetCountDownPanel.StopTime();
                break;
            case "ResumeCountTimeDown":
                GetCountDownPanel.ResumeTime();
                break;
            case "ResetCountDown":
                GetCountDownPanel.OnReset();
                break;
            case "RoundResult":
                GetCountDownPanel.OnGameOver();
                break;
        }
    }
}

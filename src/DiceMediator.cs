/*
 * Passes the DiceData body of each "Diceing" notification to its DicePanel.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;
public class DiceMediator : Mediator {

    public static string NAME = "DicePanelMediator";
    public DiceMediator(string mediatorName, System.Object viewComponent = null)
         : base(mediatorName, viewComponent) {

    }

    /// <summary>
    /// Returns null when the registered view component is not a DicePanel.
    /// </summary>
    protected DicePanel GetDicePanel {
        get {
            return ViewComponent as DicePanel;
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
        strs.Add("Diceing");
        return strs.ToArray();
    }

    public override void HandleNotification(INotification notification) {
        switch(notification.Name) {
            case "Diceing":
                GetDicePanel.StartDice(notification.Body as DiceData);
                break;
        }
    }
}

/*
 * Maps three notifications onto its DirectionPanel. SetDiretion rotates the compass,
 * SetCurDiretion highlights the current seat, and HideSetDiretion shows the glass overlay again.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;
public class DirectionMediator : Mediator {

    public static string NAME = "DirectionPanelMediator";
    public DirectionMediator(string mediatorName, System.Object viewComponent = null)
         : base(mediatorName, viewComponent) {

    }

    protected DirectionPanel GetDirectionPanel {
        get {
            return ViewComponent as DirectionPanel;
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
        strs.Add("SetDiretion");
        strs.Add("SetCurDiretion");
        strs.Add("HideSetDiretion");
        return strs.ToArray();
    }

    public override void HandleNotification(INotification notification) {
        switch (notification.Name) {
            case "SetDiretion":
                // The body is cast with as, so a body of another type arrives as null.
                GetDirectionPanel.SetDiretion(notification.Body as DirectionInfo);
                break;
            case "SetCurDiretion":
                GetDirectionPanel.SetCurDiretion (notification.Body as DirectionInfo);
                break;
            case "HideSetDiretion":
                GetDirectionPanel.HideSetDiretion();
                break;
        }
    }
}

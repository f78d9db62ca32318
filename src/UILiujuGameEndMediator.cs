/*
 * Mediator for the draw-game settlement view. Its close callback clears table icons, restores the
 * game panel, destroys UILiujuGameEndUI and then announces the close. Of its two notifications,
 * one plays the saving animation and the other closes the view through that same callback.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UILiujuGameEndMediator : Mediator
{
    public new const string NAME = "UILiujuGameEndMediator";

    public UILiujuGameEndMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Set only when a view is given, since GetUI is null otherwise.
            GetUI.onBtnCloseClickCall = () =>
            {
                Singleton<GameTableMgr>.instance.RemoveOtherIcons();
                SendNotification("ShowGameUIPanel");
                UIManager.DestroyUI("UILiujuGameEndUI");
                SendNotification("EndGameUICloseClick");
            };
        }
    }

    protected UILiujuGameEndUI GetUI => ViewComponent as UILiujuGameEndUI;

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
        var listenList = new List<string>();
        listenList.Add("ShowSaveAnimInEndUI");
        listenList.Add("ShowJuBaoPenPanelBefore");
        return listenList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowSaveAnimInEndUI":
                GetUI.ShowIncreaseAnim(() =>
                {
                    SendNotification("ShowEnterBtnIncreaseAnim");
                });
                Debug.LogError("ShowSaveAnimInEndUI");
                break;
            case "ShowJuBaoPenPanelBefore":
                Debug.LogError("ShowJuBaoPenPanelBefore");
                // Reuses the close callback, so this notification runs the full close sequence.
                GetUI.onBtnCloseClickCall?.Invoke();
                break;
        }
    }
}

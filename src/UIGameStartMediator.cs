/*
 * Connects the game-start panel to PureMVC. The panel's OnKaiJuStart event is sent on as a
 * KaiJuEffectStart notification. TableGameStartUp runs the start animation with the room data and
 * the table proxy. HideStartGameUI hides the panel and blanks its seat names and portraits. Both
 * proxies are fetched on registration, so RoomProxy and GameTableProxy must be registered before
 * this mediator.
 */
using System;
using System.Collections.Generic;
using pb;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIGameStartMediator : Mediator {
    public static string NAME = "UIGameStartMediator";
    private RoomProxy roomProxy;
    private GameTableProxy gameTableProxy;

    public UIGameStartMediator(string mediatorName, System.Object viewComponent = null) : base(mediatorName, viewComponent) {
        // The panel must already be the view component here, because its event is subscribed in
        // the constructor, before OnRegister runs.
        GetUIGameStartPanel.OnKaiJuStart += () =>
        {
            SendNotification("KaiJuEffectStart");
        };
    }
    protected UIGameStartPanel GetUIGameStartPanel {
        get { return (ViewComponent as UIGameStartPanel); }
    }
    public override void OnRegister() {
        base.OnRegister();
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        // Throwing here stops registration, so no later notification reaches a mediator whose
        // proxy is null.
        if (roomProxy == null) {
            throw new Exception("roomProxy is null");
        }
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null) {
            throw new Exception("gameTableProxy is null");
        }
    }
    public override void OnRemove() {
        base.OnRemove();
    }
    public override string[] ListNotificationInterests() {
        List<string> interestNotifications = new List<string>();
        interestNotifications.Add(UIGameStartNotification.TableGameStartUp);
        interestNotifications.Add(UIGameStartNotification.HideStartGameUI);
        return interestNotifications.ToArray();
    }
    public override void HandleNotification(PureMVC.Interfaces.INotification notification) {
        switch (notification.Name) {
            case UIGameStartNotification.TableGameStartUp:
                // A body that is not a List<PlayerData> arrives as null; the panel logs it and
                // still completes the TableGameStartUp transition.
                this.ShowStart(notification.Body as List<PlayerData>);
                break;
            case UIGameStartNotification.HideStartGameUI:
                this.HideSelf();
                break;
        }
    }
    private void ShowStart(List<PlayerData> data) {
        GetUIGameStartPanel.ShowStart(data, gameTableProxy, roomProxy.GetData);
    }
    //隐藏面板
    void HideSelf() {
        // The proxy is fetched again here rather than read from the field set in OnRegister.
        GameTableProxy gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null) {
            throw new Exception(GameTableProxy.NAME + "is null");
        }
        GetUIGameStartPanel.Show(false);
        // With no players in the table proxy there are no seats to blank, so only the show flag is
        // turned off.
        if (gameTableProxy.playerDatasList.Count > 0) {
            GetUIGameStartPanel.ClearPlayerInfo(gameTableProxy.playerDatasList.Count, gameTableProxy);
        }
    }
}

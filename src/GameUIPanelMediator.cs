/*
 * Connects a GameUIPanel view to PureMVC notifications for the game table screen. Each time the
 * panel is shown it sends two data queries. On registration the mediator loads room data from
 * RoomProxy, initializes the panel with the game type, and then sends the room list, quick-start
 * and loading notifications in that order. Later table, round and end-of-game notifications become
 * calls on the panel, on UIManager or on GameEndManager.
 */
using System.Collections.Generic;
using DG.Tweening;
using LGame.Structures;
using UnityEngine;

public class GameUIPanelMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string GameUIPanelMediatorName = "GameUIPanelMediatorName";

    private RoomProxy roomProxy;
    private GameTableProxy gametableProxy;
    /// <summary>
    /// Null whenever the view component is not a GameUIPanel, so the constructor needs one to be
    /// passed in, since it subscribes to the panel directly.
    /// </summary>
    protected GameUIPanel GetGameUIPanel
    {
        get
        {
            return ViewComponent as GameUIPanel;
        }
    }
    public GameUIPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Subscribed once in the constructor, so every later show of the panel sends the happyBag
        // query with action ui again, plus a Jubaopen query with getNewbeeCard false.
        GetGameUIPanel.OnShowCall += () =>
        {
            var gameData = new TaskGetRewardData();
            gameData.action = "ui";
            ApplicationFacade.Instance.SendNotification("happyBag", gameData);
            
            var param = new QueryJubaopenParam();
            param.getNewbeeCard = false;
            SendNotification("QueryJubaopenMessage", param);
        };
    }

    public override void OnRegister()
    {
        base.OnRegister();
        roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        if (roomProxy == null) throw new System.Exception(RoomProxy.NAME + "is null.");

		gametableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();

        // Initialization runs before the commands are registered and before the quick-start and
        // loading notifications, and every step reads the same gameTypeData. The throw above stops
        // this from running without room data.
        GetGameUIPanel.InitModule(roomProxy.GetData.gameTypeData);

        SendNotification("room_listCliCmd", roomProxy.GetData.gameTypeData);
        GetGameUIPanel.RegisterCommond(roomProxy.GetData.gameTypeData);
        SendNotification("QuickStartCliSend");
        SendNotification("ShowLoading");
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        return new List<string>()
        {
            "GameUIPanelDestroy",
            "KaiJuEffectStart",
            "KaiJuEffectEnd",
            "InitFinishAddCmd",
            "OnInitTableFinish",
            "RoundResult",
            "EndTableGame",
            "ShowGameUIPanel",
            "HideGameUIPanel",
            "ShowJieSuanPanel",
        }.ToArray();
                
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowGameUIPanel":
                UIManager.ShowUI("GameUIPanel");
                break;
            case "HideGameUIPanel":
                UIManager.HideUI("GameUIPanel");
                break;
            case "OnInitTableFinish":
                GetGameUIPanel.OnTableFinishAddCmd();
                break;
            case "InitFinishAddCmd":
                // Reads roomProxy, which is set only in OnRegister, so this notification must
                // arrive after registration.
                GetGameUIPanel.TableInfoSvrFinish(roomProxy.GetData.gameTypeData);
                break;
            case "EndTableGame":
                GetGameUIPanel.EndGameUnRegisterCmd();
                break;
            case "RoundResult":
                GetGameUIPanel.OnReset();
                break;
            case "ShowJieSuanPanel":
                GameEndManager.ShowPanel();
                break;
        }
    }

}

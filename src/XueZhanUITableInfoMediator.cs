/*
 * Mediator for the XueZhan table info panel. It handles the exit button and forwards game events
 * to the panel. An exit click reports a BI event. A friend room then returns through
 * BackInFriendRoom. Confirmation through QuitTableCheck is asked only while the table is playing
 * and the player's own state is Playing. Otherwise the player leaves directly, to the hall room
 * once the MainUI guide is finished and to the Hall scene's MainUI before that. Notifications
 * reset the panel after a round, hide the change button on game over, and show win markers when
 * XueZhanWin arrives.
 */
using System;
using System.Collections.Generic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class XueZhanUITableInfoMediator : Mediator
{
    public static string NAME = "XueZhanUITableInfoMediatorName";
    GameTableProxy gameTableProxy;
    TeachGuideProxy teachProxy;
    RoomProxy roomProxy;

    /// <summary>
    /// The click handler uses proxies that are assigned only in OnRegister, so a click before
    /// registration would find them null.
    /// </summary>
    public XueZhanUITableInfoMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {

            GetXueZhanUITableInfoPanel.OnBtnOutClickCall += () =>
            {
                //当前为friend room
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(21014.ToString(), null);
                if (roomProxy.GetData.IsFriendRoomType())
                {
                    SendNotification(NotificationName.BackInFriendRoom);
                    return;
                }

                // A player who has already won or finished is not in the Playing state, so they
                // leave without a dialog.
                if (gameTableProxy.GetGameTableData.tableState == TableState.Playing && gameTableProxy.GetSelfPlayerState == PlayerState.Playing)
                {
                    SendNotification(NotificationName.QuitTableCheck, new QuitTableCheckData()
                    {
                        yesCallBack = () =>
                        {
                            // After confirmation, an unfinished guide goes through OutToMainUI,
                            // which does not transfer scenes if role or avatar data is missing.
                            if(teachProxy.CheackTeachFinish(TeachGuideViewType.MainUI))
                            {
                                SendNotification(NotificationName.TransferToHallRoom, RoomUI.RoomType.RoomRight);
                            }
                            else
                            {
                                OutToMainUI();
                            }
                            MonoSingleton<TalnotiaSDK>.Instance.BIReport(21024.ToString(), null);
                        },
                        noCallBack = () =>
                        {
                            MonoSingleton<TalnotiaSDK>.Instance.BIReport(21025.ToString(), null);
                        }
                    });
                    return;
                }
                // This is the direct exit path. A finished guide goes to the hall room and returns
                // at once.
                if (teachProxy.CheackTeachFinish(TeachGuideViewType.MainUI))
                {
                    ApplicationFacade.Instance.SendNotification(NotificationName.TransferToHallRoom, RoomUI.RoomType.RoomRight);
                    return;
                }
                else
                {
                    // This path requests the scene transfer before setting the avatar flag, the
                    // reverse of the order in OutToMainUI.
                    Singleton<GameTableMgr>.instance.RemoveOtherIcons();
                    SceneMgr.Instance.TransferToScene(SceneName.Hall, "MainUI");

                    (Facade.RetrieveProxy("RoleProxy") as RoleProxy).GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
                }
            };
        }
    }

    /// <summary>
    /// Sets the avatar's other2Main animation and then switches to the Hall scene's MainUI. If
    /// RoleProxy or the avatar data is missing, it logs and returns before the scene transfer.
    /// </summary>
    void OutToMainUI()
    {
        Singleton<GameTableMgr>.instance.RemoveOtherIcons();
        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;

        if (roleProxy == null)
        {
            UnityEngine.Debug.LogError("roleProxy is null");
            return;
        }

        if (roleProxy.GetData.wearingAvatarData == null)
        {
            UnityEngine.Debug.LogError("wearingAvatarData is null");
            return;
        }
        else
        {
            roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
        }
        SceneMgr.Instance.TransferToScene(SceneName.Hall, "MainUI");
    }

    protected XueZhanUITableInfoPanel GetXueZhanUITableInfoPanel
    {
        get { return base.ViewComponent as XueZhanUITableInfoPanel; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null)
        {
            throw new Exception(GameTableProxy.NAME + "is null,please check it!");
        }
        teachProxy = Facade.RetrieveProxy(TeachGuideProxy.NAME) as TeachGuideProxy;
        if (teachProxy == null)
        {
            throw new Exception(TeachGuideProxy.NAME + "is null,please check it!");
        }

        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null,please check it!");
        }

        // Read once at registration. The panel uses it to decide whether the change-opponent
        // button may appear.
        GetXueZhanUITableInfoPanel.isFriendRoom= roomProxy.GetData.IsFriendRoomType();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        return new List<string>
        {
            NotificationName.RoundResult,
            NotificationName.XueZhanWin,
            NotificationName.EndTableGame,
            NotificationName.GameOver,
            NotificationName.OutToMainUI
        }.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case NotificationName.OutToMainUI:
                OutToMainUI();
                break;
            case NotificationName.GameOver:
                GetXueZhanUITableInfoPanel.OnGameOver();
                break;
            case NotificationName.RoundResult:
                GetXueZhanUITableInfoPanel.OnReset();
                break;
            case NotificationName.XueZhanWin:
                // The body is expected to hold 1-based seat ids of the players who won.
                GetXueZhanUITableInfoPanel.RefreshWinInfo(notification.Body as List<int>);
                break;
        }
    }
}

/*
 * Mediator behind the XueLiu table's exit button. The constructor subscribes to the panel's
 * OnBtnOutClickCall, but the handler reads gameTableProxy, roomProxy and teachProxy, which are
 * assigned only in OnRegister, so registration must happen before any click. A click reports a BI
 * event and then leaves in one of three ways. In a friend room it sends BackInFriendRoom. While
 * the table is playing and the player has not given up, it asks for confirmation through
 * QuitTableCheck. Otherwise it leaves at once, going to the hall room once the MainUI teaching
 * guide is finished and to the Hall scene's MainUI before that. The OutToMainUI notification takes
 * the main-UI path directly.
 */
using System;
using LGui;
using PureMVC.Patterns.Mediator;

public class XueLiuUITableInfoMediator : Mediator
{
    public static string NAME = "XueLiuUITableInfoMediatorName";
    GameTableProxy gameTableProxy;
    RoomProxy roomProxy;
    TeachGuideProxy teachProxy;

    public XueLiuUITableInfoMediator(string mediatorName, object viewComponent = null) : base(mediatorName,
        viewComponent)
    {
        // Subscription happens only when a view is passed, and it relies on ViewComponent being an
        // XueLiuUITableInfoPanel.
        if (viewComponent != null)
        {
            GetXueLiuUITableInfoPanel.OnBtnOutClickCall += () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(21014.ToString(), null);
                if (gameTableProxy == null)
                {
                    UnityEngine.Debug.LogError("gameTableProxy is null");
                }
                // The friend-room check comes first, so friend rooms skip both the confirmation
                // dialog and the teaching-guide routing.
                if (roomProxy.GetData.IsFriendRoomType())
                {
                    SendNotification(NotificationName.BackInFriendRoom);
                    return;
                }

                // A player who has given up leaves without confirmation even while the game is
                // still in progress.
                if (gameTableProxy.GetGameTableData.tableState == TableState.Playing && gameTableProxy.GetSelfPlayerState!=PlayerState.GiveUp)
                {
                    SendNotification(NotificationName.QuitTableCheck, new QuitTableCheckData()
                    {
                        yesCallBack = () =>
                        {
                            if (teachProxy == null)
                            {
                                UnityEngine.Debug.LogError("teachProxy is null");
                                return;
                            }
                            if (teachProxy.CheackTeachFinish(TeachGuideViewType.MainUI))
                            {
                                ApplicationFacade.Instance.SendNotification(NotificationName.TransferToHallRoom, RoomUI.RoomType.RoomRight);
                            }
                            else
                            {
                                // This branch requests the scene transfer before setting the
                                // avatar flag, which is the reverse of the order used in
                                // OutToMainUI.
                                Singleton<GameTableMgr>.instance.RemoveOtherIcons();
                                SceneMgr.Instance.TransferToScene(SceneName.Hall, "MainUI");

                                RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;

                                if (roleProxy == null)
                                {
                                    UnityEngine.Debug.LogError("roleProxy is null");
                                    return;
                                }

                                if (roleProxy.GetData.wearingAvatarData == null)
                                {
                                    UnityEngine.Debug.LogError("roleProxy.GetData.wearingAvatarData is null");
                                    return;
                                }
                                else
                                {
                                    roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
                                }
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

                // This is reached when the table is not in Playing state or the player has given
                // up. The player leaves without a dialog.
                if (teachProxy.CheackTeachFinish(TeachGuideViewType.MainUI))
                {
                    // The scene name is only logged. The transfer to the hall room still follows.
                    if (SceneMgr.Instance.CurrentSceneName != SceneName.Game)
                    {
                        UnityEngine.Debug.LogError(SceneMgr.Instance.CurrentSceneName);
                    }
                    ApplicationFacade.Instance.SendNotification(NotificationName.TransferToHallRoom, RoomUI.RoomType.RoomRight);
                }
                else
                {
                    OutToMainUI();
                }
            };
        }
    }

    /// <summary>
    /// Clears the other icons, marks the avatar to play the other2Main animation, and switches to
    /// the Hall scene's MainUI. A missing RoleProxy or missing avatar data is only logged, so the
    /// scene transfer happens on every path.
    /// </summary>
    void OutToMainUI()
    {
        Singleton<GameTableMgr>.instance.RemoveOtherIcons();
        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;

        if (roleProxy == null)
        {
            UnityEngine.Debug.LogError("roleProxy is null");
        }
        else
        {
            if (roleProxy.GetData.wearingAvatarData == null)
            {
                UnityEngine.Debug.LogError("wearingAvatarData is null");
            }
            else
            {
                roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
            }
        }
        SceneMgr.Instance.TransferToScene(SceneName.Hall, "MainUI");
    }

    protected XueLiuUITableInfoPanel GetXueLiuUITableInfoPanel
    {
        get { return base.ViewComponent as XueLiuUITableInfoPanel; }
    }

    /// <summary>
    /// All three proxies are required. A missing one throws here, which stops registration instead
    /// of failing later on a click.
    /// </summary>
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
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        return new System.Collections.Generic.List<string>
        {
            NotificationName.OutToMainUI,
            NotificationName.EndTableGame
        }.ToArray();
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        string name = notification.Name;
        if (name == NotificationName.OutToMainUI)
        {
            // This takes the same main-UI route as an exit click with an unfinished guide, but
            // without a BI report or confirmation.
            OutToMainUI();
        }
    }
}

/*
 * Connects the friend-room info panel to game notifications. The constructor subscribes to the
 * panel's invite, ready and show callbacks. OnRegister fetches the room, table and account proxies
 * that those callbacks and the notification handlers read, so the invite callback works only after
 * registration. Incoming notifications refresh the panel, hide it, or hide its ready button when
 * the local seat is ready.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using System;
using UnityEngine;

public class UIFriendRoomInfoMediator : PureMVC.Patterns.Mediator.Mediator
{
    private RoomProxy roomProxy;
    private GameTableProxy gameTableProxy;
    private AccountProxy accountProxy;
    public UIFriendRoomInfoMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // ShowSomeButton with false is sent on construction and again each time the panel
            // shows.
            ApplicationFacade.Instance.SendNotification("ShowSomeButton", false);
            GetUIFriendRoomInfoPanel.onInviteClickCall += () =>
            {
                // The share link carries two key-value pairs, [ftId, room id] and [applyUid, local
                // user id]. When there is no room id, nothing is shared and an error is logged.
                if (!string.IsNullOrEmpty(roomProxy.GetData.friendRoomData.ftId))
                {
                    //点击按钮的时候分享的连接
                    string link = GameLocalResConfig.game2v2InviteFriendUrl;
                    var item = new List<string>();
                    item.Add("ftId");
                    item.Add(roomProxy.GetData.friendRoomData.ftId);
                    var item2 = new List<string>();
                    item2.Add("applyUid");
                    item2.Add(accountProxy.GetData.userId.ToString());
                    List<List<string>> param = new List<List<string>>();
                    param.Add(item);
                    param.Add(item2);
                    string gameName = roomProxy.GetData.gameTypeData.chinaName;
                    GameUtility.ShareUrlWithParam(null, link, "好友邀请你来玩" + gameName, "正在房间里等你和TA一起组队来一局，速度来！（玩法:" + gameName + "）", "", param);
                }
                else
                {
                    Debug.LogError("ftId IsNullOrEmpty");
                }

            };

            GetUIFriendRoomInfoPanel.onReadyClickCall += () =>
            {
                // Ready only sends a request; the ready button is hidden later, when a UserReady
                // notification names this seat.
                ApplicationFacade.Instance.SendNotification("ReadyRequest");
            };

            GetUIFriendRoomInfoPanel.onShowCall += () =>
            {
                ApplicationFacade.Instance.SendNotification("ShowSomeButton", false);
            };
        }
    }

    public UIFriendRoomInfoPanel GetUIFriendRoomInfoPanel
    {
        get
        {
            return ViewComponent as UIFriendRoomInfoPanel;
        }
    }

    /// <summary>
    ///Mediator初始化时执行 
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        // A missing proxy aborts registration with an exception.
        roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null");
        }
        gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        if (gameTableProxy == null)
        {
            throw new Exception(GameTableProxy.NAME + "is null");
        }

        accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
        if (accountProxy == null)
        {
            throw new Exception("AccountProxyis null.");
        }
    }

    /// <summary>
    /// 监听的的通知
    /// </summary>
    /// <returns></returns>
    public override string[] ListNotificationInterests()
    {
        List<string> Interests = new List<string>();
        Interests.Add("RefreshFriendRoomInfoPanel");
        Interests.Add("HideFriendRoomInfoPanel");
        Interests.Add("UserReady");
        Interests.Add("RefreshFriendRoomRoundState");
        return Interests.ToArray();
    }

    /// <summary>
    /// 处理监听的的通知
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "RefreshFriendRoomInfoPanel":
                {
                    GetUIFriendRoomInfoPanel.RefreshPanel(notification.Body as FriendRoomInfo);
                }
                break;
            case "HideFriendRoomInfoPanel":
                {
                    GetUIFriendRoomInfoPanel.Show(false);
                }
                break;
            case "UserReady":
                {
                    // The body is the ready player's view position, unboxed as int; ready events
                    // for other seats are ignored.
                    int viewPos = (int)notification.Body;
                    if (gameTableProxy.SelfViewPos == viewPos)
                    {
                        GetUIFriendRoomInfoPanel.zhunbei.gameObject.SetActive(false);
                    }
                }
                break;
            case "RefreshFriendRoomRoundState": {
                    // The body must be a FriendRoomrRoundState value, or the cast throws.
                    FriendRoomrRoundState state = (FriendRoomrRoundState)notification.Body;
                    // Any state other than NO_START (still inviting) hides the panel.
                    if (state != FriendRoomrRoundState.NO_START)
                    {
                        GetUIFriendRoomInfoPanel.Show(false);
                    }
                    break;
                }
        }
    }

}

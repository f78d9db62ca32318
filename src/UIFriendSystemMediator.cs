/*
 * Connects the friend-system panel to PureMVC notifications. The constructor wires the panel's
 * close and mask callbacks. OnRegister looks up the proxies, registers the panel's child modules
 * and sends three friend queries, and HandleNotification routes each list reply to the matching
 * tab through RefreshList with a FriendViewType. A mask click sends ClickFriendStopEvent, which
 * this mediator also listens for, so the click comes back here and closes any open extra-options
 * panel in the friend list.
 */
using System;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class UIFriendSystemMediator : Mediator
{
    protected UIFriendSystemPanel GetUIPanel => ViewComponent as UIFriendSystemPanel;
    private GameDataProxy gameDataProxy = null;
    private FriendSystemProxy friendSystemProxy = null;
    public UIFriendSystemMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Without a view component the callbacks are not wired, and GetUIPanel is null.
        if (viewComponent != null)
        {
            GetUIPanel.OnBtnCloseClickCall = () =>
            {
                UIManager.DestroyUI(UIFriendSystemPanel.Name, true);
            };
            GetUIPanel.OnBtnMaskClickCall = (pos) =>
            {
                SendNotification("ClickFriendStopEvent");
            };
        }
    }
    public override void OnRegister()
    {
        base.OnRegister();
        // A missing proxy throws, so registration stops before any query is sent.
        gameDataProxy = this.Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
            throw new Exception(GameDataProxy.NAME + "is null");
        //好友的代理
        friendSystemProxy = this.Facade.RetrieveProxy(FriendSystemProxy.NAME) as FriendSystemProxy;
        if (friendSystemProxy == null)
            throw new Exception(FriendSystemProxy.NAME + "is null");
        GetUIPanel.RegisterChildModule();
        // All three requests use the same notification name and differ only in their body string.
        SendNotification("SendQueryFriendInfo", "query");
        SendNotification("SendQueryFriendInfo", "add_interface_query");
        SendNotification("SendQueryFriendInfo", "apply_interface_query");
    }

    public override string[] ListNotificationInterests()
    {
        var messageArray = new System.Collections.Generic.List<string>();
        messageArray.Add("RefreshQueryFriendList");
        messageArray.Add("RefreshGameRecentlyList");
        messageArray.Add("RefreshApplyFriendsList");
        messageArray.Add("NotifyDeleteFriend");
        messageArray.Add("NotifyApplyAddFriendState");
        messageArray.Add("NotifyAgreeApplyFriend");
        messageArray.Add("NotifyRefuseApplyFriend");
        messageArray.Add("RefreshSearchInfo");
        messageArray.Add("NotifyRoom2v2GroupIdSuccess");
        messageArray.Add("ClickFriendStopEvent");
        messageArray.Add("NotifyApplyAddFriendSuccess");
        return messageArray.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            // Each list reply maps to one tab. A body of another type becomes null, which
            // RefreshList logs as an error.
            case "RefreshQueryFriendList":
                GetUIPanel.RefreshList(notification.Body as System.Collections.Generic.List<FriendInfoData>, FriendViewType.FriendList);
                break;
            case "RefreshGameRecentlyList":
                GetUIPanel.RefreshList(notification.Body as System.Collections.Generic.List<FriendInfoData>, FriendViewType.AddFriend);
                break;
            case "RefreshApplyFriendsList":
                GetUIPanel.RefreshList(notification.Body as System.Collections.Generic.List<FriendInfoData>, FriendViewType.ApplyFriend);
                break;
            case "ClickFriendStopEvent":
                GetUIPanel.HideFriendListMoreDetail();
                break;
            // Entering a 2v2 group closes the whole friend system panel.
            case "NotifyRoom2v2GroupIdSuccess":
                UIManager.DestroyUI(UIFriendSystemPanel.Name, true);
                break;
            // Only a FriendInfoData body is passed on to the proxy; anything else is ignored.
            case "NotifyApplyAddFriendSuccess":
                FriendInfoData friendInfoData = notification.Body as FriendInfoData;
                if (friendInfoData != null && friendSystemProxy != null)
                {
                    friendSystemProxy.ResetRefreshGameRecentlyUser(friendInfoData);
                }
                break;
        }
    }
}

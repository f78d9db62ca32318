/*
 * Mediates the friend-invite popup, which works through a queue of FriendChannelData held in
 * FriendSystemProxy: it shows the queue head, and close or cancel drops that entry and shows the
 * next one, or destroys the panel when none remain. Confirm sends RequestEnter2v2Room with the
 * entry's groupId and destroys the panel. The constructor wires the panel callbacks; the proxies
 * are fetched later in OnRegister.
 */
using PureMVC.Patterns;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;

public class UIFriendInviteMediator : Mediator
{
    public static string NAME = "UIFriendInviteMediator";
    AccountProxy accountProxy;
    RoleProxy roleProxy;
    FriendSystemProxy friendSystemProxy;

    public UIFriendInviteMediator(string mediatorName, System.Object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Callbacks are wired only when a view is given. They read friendSystemProxy when fired,
        // so they see the proxy set in OnRegister; before that, the null checks make hide skip the
        // proxy and the queue step go straight to destroying the panel.
        if (viewComponent != null)
        {
            GetUIPanel.OnShowCall = delegate () { MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BIReportMessages.BI_TEAM_INVITE_SHOW).ToString()); };

            GetUIPanel.OnHideCall = delegate ()
            {
                if (friendSystemProxy != null)
                {
                    // Hiding passes a null entry and true, unlike JumpToNext, which passes the
                    // current entry and false.
                    friendSystemProxy.ClearFriendChannel(null, true);
                }
            };

            GetUIPanel.OnBtnCloseClickCall = delegate ()
            {
                JumpToNext();
            };

            GetUIPanel.OnBtnCancelClickCall = delegate ()
            {
                JumpToNext();
            };

            GetUIPanel.OnBtnConfirmClickCall = delegate ()
            {
                // Without channel data or extInfo no room request is sent, but the panel is
                // destroyed anyway.
                if (GetUIPanel.CurFriendChannelData != null)
                {
                    if (GetUIPanel.CurFriendChannelData.extInfo != null)
                    {
                        SendNotification("RequestEnter2v2Room", GetUIPanel.CurFriendChannelData.extInfo.groupId);
                    }
                }
                UIManager.DestroyUI("UIFriendInvitePanel");
            };
        }
    }

    protected UIFriendInvitePanel GetUIPanel { get { return ViewComponent as UIFriendInvitePanel; } }

    public override void OnRegister()
    {
        base.OnRegister();
        // Each missing proxy throws, so registration stops before RefreshUI runs.
        accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        if (accountProxy == null)
        {
            throw new Exception("accountProxy is null");
        }
        roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            throw new Exception("roleProxy is null");
        }
        friendSystemProxy = Facade.RetrieveProxy(FriendSystemProxy.NAME) as FriendSystemProxy;
        if (friendSystemProxy == null)
        {
            throw new Exception("FriendSystemProxy is null");
        }
        RefreshUI();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> lst = new List<string>();
        lst.Add("NotifyRoom2v2GroupIdSuccess");
        return lst.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string cmd = notification.Name;
        switch (cmd)
        {
            case "NotifyRoom2v2GroupIdSuccess":
                break;
        }
    }

    private void RefreshUI()
    {
        if (friendSystemProxy != null)
        {
            // With an empty queue the panel gets no data.
            if (friendSystemProxy.GetData.CurFriendChannelDatas.Count > 0)
            {
                GetUIPanel.CurFriendChannelData = friendSystemProxy.GetData.CurFriendChannelDatas[0];
                GetUIPanel.RefreshUI(friendSystemProxy.GetData.CurFriendChannelDatas[0]);
            }
        }
    }

    /// <summary>
    /// 当前消息处理完毕，处理下一条
    /// </summary>
    void JumpToNext()
    {
        // The current entry is cleared first, then the queue head is shown as the next invite;
        // when the queue is empty, or there is no proxy, the panel is destroyed.
        if (friendSystemProxy != null)
        {
            if (GetUIPanel.CurFriendChannelData != null)
            {
                friendSystemProxy.ClearFriendChannel(GetUIPanel.CurFriendChannelData, false);
            }
            if (friendSystemProxy.GetData.CurFriendChannelDatas.Count > 0)
            {
                GetUIPanel.CurFriendChannelData = friendSystemProxy.GetData.CurFriendChannelDatas[0];
                GetUIPanel.RefreshUI(friendSystemProxy.GetData.CurFriendChannelDatas[0]);
                return;
            }
        }
        UIManager.DestroyUI("UIFriendInvitePanel");
    }
}

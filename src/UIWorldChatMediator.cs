/*
 * Connects the world chat panel to the PureMVC facade. The constructor wires the panel's
 * callbacks, OnRegister fetches the game data and room proxies those callbacks use, and
 * HandleNotification feeds new group-channel messages and group status replies into the panel. A
 * join click stores the requested group id on the room proxy and asks for a 2v2 room. Hiding the
 * panel resets the mediator's request fields, and a group-id error clears the id on the room
 * proxy. The panel callbacks read the proxies, so they only work once OnRegister has run.
 */
using System;
using System.Collections.Generic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIWorldChatMediator : Mediator
{
    private GameDataProxy gameDataProxy;
    private RoomProxy roomProxy;

    public class WorldChatNotification
    {
        /// <summary>
        ///查询状态返回
        /// </summary>
        public const string RefreshByGroupId = "RefreshByGroupId";
    }

    /// <summary>
    /// 记录被请求groupId
    /// </summary>
    private string reqGroupId = "";
    /// <summary>
    /// 正在等候一个1v1的房间返回
    /// </summary>
    private bool waitForResult = false;

    /// <summary>
    /// Body of a RefreshByGroupId notification; HandleNotification may rewrite errorCode before the
    /// panel sees it.
    /// </summary>
    public class RefreshByGroupIdData
    {
        public bool isFull;
        public bool InGame;
        public string groupId;
        public int errorCode;
    }

    public UIWorldChatMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Plain assignment replaces any join handler set earlier; a null or empty group id is
            // ignored.
            GetUIPanel.OnTeamUpJoinBtnCallback = (string arg) =>
            {
                if (!string.IsNullOrEmpty(arg))
                {
                    waitForResult = true;
                    reqGroupId = arg;
                    // Stored on the room proxy before the request is sent; ClearRoomData empties
                    // it again when a group-id error arrives.
                    roomProxy.GetData.ReqGroupIdFromWorldChat = reqGroupId;
                    this.SendNotification("RequestEnter2v2Room", reqGroupId);
                }
            };

            GetUIPanel.OnHideCallback = () =>
            {
                waitForResult = false;
                reqGroupId = "";
            };
            
            // Uses += so handlers accumulate. Each show replays every stored message into the
            // panel and asks for each message's group state, whose answer comes back as
            // RefreshByGroupId. The panel keeps only 15, so replaying 20 messages leaves the last
            // 15.
            GetUIPanel.OnShowCall += () =>
            {
                foreach (var item in gameDataProxy.GetData.chatDatas)
                {
                    GetUIPanel.EnterNewChatMsg(item);
                    this.SendNotification("RequestCheckGroupId", item.groupId);
                }
            };
            GetUIPanel.OnBgClickCloseClickClose+= () =>
            {
                UIManager.DestroyUI("UIWorldChatPanel", true);
            };

        }
    }

    protected UIWorldChatPanel GetUIPanel
    {
        get { return ViewComponent as UIWorldChatPanel; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // Both proxies must already be registered; a missing one throws here rather than later
        // inside a panel callback.
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            throw new Exception(GameDataProxy.NAME + "is null");
        }

        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }
    }

    public override string[] ListNotificationInterests()
    {
        var interests = new List<string>();
        interests.Add("EnQueueGroupChannelMsg");
        interests.Add("HideWorldChatPanel");
        interests.Add("GetLockReturn");
        interests.Add(WorldChatNotification.RefreshByGroupId);
        interests.Add("NotifyRoom2v2GroupIdError");
        return interests.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            // Only the stored request id is cleared; the panel rows are left as they are.
            case "NotifyRoom2v2GroupIdError":
                {
                    ClearRoomData();
                    break;
                }
            case WorldChatNotification.RefreshByGroupId:
                {
                    var packet = notification.Body as RefreshByGroupIdData;
                    // Codes other than 0 pass through unchanged. For a 0 reply InGame wins over
                    // isFull: InGame and isFull both true give -11, and isFull alone gives -1. The
                    // packet is changed in place, so anything else holding this body sees the new
                    // code.
                    if (packet.errorCode == 0)
                    {
                        if (packet.InGame)
                        {
                            packet.errorCode = -11;
                        }
                        else if (packet.isFull)
                        {
                            packet.errorCode = -1;
                        }
                    }
                    // The panel updates every row with this groupId; it greys out the button for
                    // -11 and keeps 0 and -1 joinable.
                    GetUIPanel.RefreshGroupState(packet.groupId, packet.errorCode, packet.isFull); 
                    break;
                }
            case "EnQueueGroupChannelMsg":
                {
                    var enqueueData = notification.Body as WorldChatData;
                    GetUIPanel.EnterNewChatMsg(enqueueData);
                    // Each new message triggers a status check so its row's join button can be set
                    // from the reply.
                    this.SendNotification("RequestCheckGroupId", enqueueData.groupId);
                    break;
                }
            case "HideWorldChatPanel":
                {
                    UIManager.DestroyUI("UIWorldChatPanel", true);
                    break;
                }
            case "GetLockReturn":
                {
                    break;
                }

            default:
                break;
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }


    /// <summary>
    /// 清除房间中的数据
    /// </summary>
    private void ClearRoomData()
    {
        // Does nothing if OnRegister has not yet set roomProxy.
        if(roomProxy != null)
        {
            roomProxy.GetData.ReqGroupIdFromWorldChat = string.Empty;
        }
    }


}

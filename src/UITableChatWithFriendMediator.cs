/*
 * Connects the four-player chat panel to the notification system. The constructor subscribes to
 * the panel's callbacks for quick tile requests, typed text, the tile-request button and the
 * request timeout, and turns them into RequestTableChatData sent as sendTableChat. A tile request
 * takes two steps: the button sets the panel's beginZhiDingTileFlag, and the next SelectOneTile
 * notification consumes it to send a request naming that tile. OnRegister fetches the room and
 * game table proxies, and ShowTableChat fills the friend tab from the room's local chat history.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

/// <summary>
/// 牌桌聊天操作
/// </summary>

public class UITableChatWithFriendMediator : Mediator
{
    //名称常量
    public new static string UITableChatWithFriendMediatorName = "UITableChatWithFriendMediatorName";

    private RoomProxy roomProxy;
    private GameTableProxy gameTableProxy;

    /// <summary>
    /// The index matches the argument of the panel's quick buttons, 0–3. The first three indexes
    /// map to the special chatType values set below.
    /// </summary>
    string[] quickZhidingStr = new string[]
        {
            "请给我筒！",
            "请给我万！",
            "请给我条！",
            "胜利属于我们！",
        };

    public UITableChatWithFriendMediator(string mediatorName,
        object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUITableChatPanel.OnQuickZhidingBtnClickCall += (index) =>
            {
                // Indexes beyond the four entries are ignored.
                if (index < quickZhidingStr.Length)
                {
                    SendNotification("HideTableChat");

                    RequestTableChatData quditData = new RequestTableChatData();
                    quditData.type = "friend_chat";
                    quditData.isFace = false;
                    quditData.content = quickZhidingStr[index];

                    int chatTy = 0;
                    // Example: index 0 sends chatType -2, index 1 sends -1, index 2 sends -3, and
                    // index 3 keeps 0, like ordinary text.
                    if (index == 0)
                    {
                        chatTy = -2;
                    }
                    else if (index == 1)
                    {
                        chatTy = -1;
                    }
                    else if (index == 2)
                    {
                        chatTy = -3;
                    }

                    quditData.chatType = chatTy;
                    quditData.sendLocalSeatId = 1;
                    // Tile requests send ShowFriendContent before sendTableChat, while the typed
                    // text below sends only sendTableChat.
                    SendNotification("ShowFriendContent", quditData);
                    SendNotification("sendTableChat", quditData);
                }
            };

            GetUITableChatPanel.OnSendInputEditTextCallBack += (contentText) =>
            {
                SendNotification("HideTableChat");
                RequestTableChatData quditData = new RequestTableChatData();
                quditData.type = "friend_chat";
                quditData.isFace = false;
                quditData.content = contentText;
                quditData.chatType = 0;
                quditData.sendLocalSeatId = 1;
                SendNotification("sendTableChat", quditData);
            };

            GetUITableChatPanel.OnZhiDingTileBtnClick += () =>
            {
                // While a result is awaited the button does nothing, so a second request cannot be
                // armed on top of a pending one.
                if (GetUITableChatPanel.waitForResult)
                {
                    return;
                }
                else
                {
                    GetUITableChatPanel.beginZhiDingTileFlag = true;
                }
            };

            GetUITableChatPanel.OnOperateTimerOutCallback += () =>
            {
                // Both flags are cleared so that a timed-out request leaves the panel ready for a
                // new one.
                GetUITableChatPanel.beginZhiDingTileFlag = false;
                GetUITableChatPanel.waitForResult = false;
            };
        }
    }

    protected UITableChatWithFriendPanel GetUITableChatPanel
    {
        get { return ViewComponent as UITableChatWithFriendPanel; }
    }

    #region 重写

    public override void OnRegister()
    {
        base.OnRegister();
        // Both proxies must already be registered with the facade; if this mediator is registered
        // first, this throws.
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null)
        {
            throw new Exception(GameTableProxy.NAME + "is null.");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> ret = new List<string>();
        ret.Add("ShowTableChat");
        ret.Add("HideTableChat");
        ret.Add("SelectOneTile");
        return ret.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowTableChat":
                GetUITableChatPanel.Show(true);
                GetUITableChatPanel.InitTableChat();

                {
                    // The history is read through roomProxy, which OnRegister has set.
                    var chatData = roomProxy.GetData.chatLocalHistory.chatList;
                    GetUITableChatPanel.InitFriendChatHistory(chatData);
                }

                break;
            case "HideTableChat":
                GetUITableChatPanel.Show(false);
                break;
            case "SelectOneTile":
                var tileData = notification.Body as ClickMJItemEventData;
                SelectZhiDingTile(tileData);
                break;
        }
    }

    private void SelectZhiDingTile(ClickMJItemEventData data)
    {
        // Tile clicks are ignored unless a request is armed. Because of this early return, a Body
        // that is not a ClickMJItemEventData is only dereferenced when a request is armed.
        if (!GetUITableChatPanel.beginZhiDingTileFlag)
        {
            return;
        }
        // The flag is cleared before sending, so each arming produces at most one request.
        GetUITableChatPanel.beginZhiDingTileFlag = false;
        var str = StringUtils.GetPathString("请给我", SvrFieldUtility.GetColorNumber(data.value));

        SendNotification("HideTableChat");

        RequestTableChatData quditData = new RequestTableChatData();
        quditData.type = "friend_chat";
        quditData.isFace = false;
        quditData.content = str;
        // The raw tile value is sent as chatType, unlike the fixed codes used by the quick
        // buttons.
        quditData.chatType = data.value;
        quditData.sendLocalSeatId = 1;
        SendNotification("ShowFriendContent", quditData);
        SendNotification("sendTableChat", quditData);
    }

    #endregion

}

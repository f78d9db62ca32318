/*
 * Controls the invite-friend module. ShowInviteFriendView, sent when a friend entry's invite
 * button is clicked, stores that friend and shows the module, and HideInviteFriendView hides it.
 * The module's close callback only hides it. Its invite callback also hides it, picks a
 * recommended 2v2 room and asks EnterTableManager to enter. In the completion callback it stores
 * the friend in the room proxy, closes the friend system panel and opens Room2v2UI.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;

public class UIInviteFriendMediator : Mediator
{
    public static string NAME = "UIInviteFriendMediator";
    protected UIInviteFriendModule GetUIPanel => ViewComponent as UIInviteFriendModule;
    private RoomProxy roomProxy;
    /// <summary>
    /// Friend from the last ShowInviteFriendView. A body that is not a FriendInfoData sets this to
    /// null, and the invite callback then only hides the module.
    /// </summary>
    private FriendInfoData _curFriendData;

    public UIInviteFriendMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIPanel.OnBtnCloseClickCallback = () =>
            {
                GetUIPanel.Show(false);
            };
            GetUIPanel.OnInvitePlay2V2Callback = () =>
            {
                GetUIPanel.Show(false);
                if(_curFriendData != null)
                {
                    EnterTableManager.SelectRoomData tempRoomData = null;
                    // Takes the first recommended room under the "xueliu" key. If the key is
                    // missing or no room is recommended, tempRoomData stays null and is still
                    // passed to RequestEnterTable.
                    if (roomProxy.GetData.roomDics.ContainsKey("xueliu"))
                    {
                        foreach (var room in roomProxy.GetData.roomDics["xueliu"].room2v2Items)
                        {
                            if (room.isRecommend)
                            {
                                tempRoomData = new EnterTableManager.SelectRoomData() { selectRoomId = room.roomId, modeName = room.modeName };
                                break;
                            }
                        }
                    }
                    MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(tempRoomData, tempRoomData, () =>
                    {
                        // Both values are set before the friend system panel is destroyed and
                        // Room2v2UI is created, so the invite data is already in the proxy when
                        // the room UI opens.
                        roomProxy.GetData.IsNeedSendInivteFriend = true;
                        roomProxy.GetData.Room2v2ReqInivteFriendData = _curFriendData;
                        UIManager.DestroyUI(UIFriendSystemPanel.Name, true);
                        ApplicationFacade.Instance.CreateUIHandle("Room2v2UI", null, UIManager.UIOpenAction.DestorySameLayer, false);
                    });
                }
            };
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // roomProxy is only assigned here, so the invite callback depends on registration having
        // happened first.
        roomProxy = this.Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
            throw new Exception(RoomProxy.NAME + "is null.");
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var messageArray = new List<string>();
        messageArray.Add("ShowInviteFriendView");
        messageArray.Add("HideInviteFriendView");
        return messageArray.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowInviteFriendView":
                FriendInfoData friendInfoData = notification.Body as FriendInfoData;
                _curFriendData = friendInfoData;
                GetUIPanel.Show(true);
                break;
            case "HideInviteFriendView":
                GetUIPanel.Show(false);
                break;
        }
    }
}

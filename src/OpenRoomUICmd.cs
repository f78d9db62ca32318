/*
 * Opens the room screen that matches the RoomUI.RoomType in the notification body and replaces any
 * UI on the same layer.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class OpenRoomUICmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        // The body must be a boxed RoomType. Values other than RoomRight and RoomMore open
        // nothing.
        RoomUI.RoomType roomType = (RoomUI.RoomType)notification.Body;

        if (roomType == RoomUI.RoomType.RoomRight)//默认模式
        {
            RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
            RoomData roomData = roomProxy.GetData;
            string modeName = roomData.gameTypeData.modeName;
            // Only these two mode names of the current room get RoomXlhzUI, opened without an
            // argument. Every other mode gets RoomUI in RoomRight mode.
            if (modeName == "xueliuhongzhong" ||
                modeName == "xueliuhongzhong6")
            {
                ApplicationFacade.Instance.CreateUIHandle(RoomXlhzUI.Name, null, UIManager.UIOpenAction.DestorySameLayer);
            }
            else
            {
                ApplicationFacade.Instance.CreateUIHandle(RoomUI.Name, RoomUI.RoomType.RoomRight, UIManager.UIOpenAction.DestorySameLayer);
            }
        }
        else if (roomType == RoomUI.RoomType.RoomMore)//选择房间
        {
            ApplicationFacade.Instance.CreateUIHandle(RoomUI.Name, RoomUI.RoomType.RoomMore, UIManager.UIOpenAction.DestorySameLayer);
        }
    }
}

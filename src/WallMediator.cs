/*
 * Forwards wall notifications to its WallPanel view. On registration it looks up the game table
 * and room proxies, and it throws if either is missing. HandleNotification reads these proxies for
 * the deal notifications, so the mediator must be registered before any notification arrives.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

public class WallMediator : PureMVC.Patterns.Mediator.Mediator
{
    /// <summary>
    /// The new keyword hides the base mediator's NAME with this wall-specific key.
    /// </summary>
    public static new string NAME = "WallPanelMediatorName";
    private GameTableProxy gameTableProxy;
    private RoomProxy roomProxy;
    public WallMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent) { }

    /// <summary>
    /// Yields null if the view component is not a WallPanel.
    /// </summary>
    protected WallPanel GetWallPanel { get { return ViewComponent as WallPanel; } }
    public override void OnRegister()
    {
        base.OnRegister();
        gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        if (gameTableProxy == null)
        {
            throw new Exception(GameTableProxy.NAME + "is null,please check it!");
        }
        roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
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
        List<string> list = new List<string>();
        list.Add("CreateWall");   //创建牌墙
        list.Add("RebuildWall");
        list.Add("FaPaiWall");
        list.Add("FastFaPaiWall");
        list.Add("DeleteWallMJ");  //删除牌墙
        list.Add("SetWallMJToAlpha");
        list.Add("WallFanMaPai");
        list.Add("NotifyChangeToNearCamera");
        list.Add("ResetWallMj");
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ResetWallMj":
                GetWallPanel.OnReset();
                break;
            case "CreateWall":
                GetWallPanel.CreateWall(notification.Body as WallData);
                break;
            case "RebuildWall":
                WallData walldata = notification.Body as WallData;
                GetWallPanel.RebuildWall(walldata);
                break;
            case "FaPaiWall":
                FaPaiData fPData = notification.Body as FaPaiData;
                // A normal deal passes the room's mode name and the table's reconnect flag to the
                // panel.
                string modeName = roomProxy.GetData.gameTypeData.modeName;
                bool isReconnect = gameTableProxy.GetGameTableData.isReconnect;
                GetWallPanel.FaPaiWall(fPData, modeName, isReconnect);
                break;
            case "FastFaPaiWall":
                FaPaiData fast_wallData = notification.Body as FaPaiData;
                string fastModeName = roomProxy.GetData.gameTypeData.modeName;
                // A fast deal always passes false for the reconnect flag.
                GetWallPanel.FastFaPaiWall(fast_wallData, fastModeName, false);
                break;
            case "DeleteWallMJ":
                GetWallPanel.DeleteWallMJ();
                break;
            case "SetWallMJToAlpha":
                // A direct unboxing cast, so the notification body must be a boxed int. A null or
                // other type throws.
                GetWallPanel.SetWallMJToAlpha((int)notification.Body);
                break;
            case "WallFanMaPai":
                GetWallPanel.WallFanMaPai((int)notification.Body);
                break;
            case "NotifyChangeToNearCamera":
                GetWallPanel.NotifyChangeToNearCamera();
                break;
            default:
                break;
        }
    }
}

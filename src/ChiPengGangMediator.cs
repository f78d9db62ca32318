/*
 * Routes PureMVC notifications about chi, peng and kong melds to the ChiPengGangPanel view
 * component, adding per-seat data the panel needs. The constructor hooks the first handle's
 * RefreshRightRatio so each reported ratio is written into GameTableProxy's table data and a
 * CenterOwnMjPosi notification carries the haveRecom flag. OnRegister fetches that proxy, which
 * the hook and every handler read, so it must run before any ratio or notification arrives. ChiMJ,
 * PengMJ and GangMJ bodies get isBoy from the player at their local seat before being drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;

public class ChiPengGangMediator : Mediator
{
    public static string NAME = "ChiPengGangPanelMediator";
    protected ChiPengGangPanel GetChiPengGangPanel
    {
        get { return (ViewComponent as ChiPengGangPanel); }
    }

    private GameTableProxy gameTableProxy;

    /// <summary>
    /// Without a view component no hook is attached, so ratios from the handles are not forwarded.
    /// </summary>
    public ChiPengGangMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // gameTableProxy is read when the callback runs, not when it is attached, so the proxy
            // only needs to be set by the time the first ratio arrives.
            GetChiPengGangPanel.mjChiPengGangHandleList[0].RefreshRightRatio +=  delegate (float rightRatio,bool haveRecom)
            {
                //传递数据
                gameTableProxy.GetGameTableData.rightAnchorRatio = rightRatio;
                SendNotification("CenterOwnMjPosi", haveRecom);
            };
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        //依赖 player
        gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        // A missing proxy stops registration with an exception, since every handler below reads
        // it.
        if (gameTableProxy == null)
        {
            throw new Exception(GameTableProxy.NAME + "is Null");
        }
    }
    public override void OnRemove()
    {
        base.OnRemove();
    }
    public override string[] ListNotificationInterests()
    {
        // Each of these fifteen names has a case in HandleNotification.
        List<string> notiList = new List<string>();
        notiList.Add("ChiMJ");
        notiList.Add("PengMJ");
        notiList.Add("GangMJ");
        notiList.Add("ShowUnGangMJ");
        notiList.Add("AllShowUnGangMJ");
        notiList.Add("PlayHandCPG");
        notiList.Add("ReFreshFocusState");
        notiList.Add("GrabDeleteGang");
        notiList.Add("ResetFriendHandlerTiles");
        notiList.Add("InitTwoVsTwoHandler");
        notiList.Add("CountRightRatio");
        notiList.Add("ResetChiPengGangMj");
        notiList.Add("RefreshChiPenGangChickenTile");
        notiList.Add("RefreshAllChickenMjs");
        notiList.Add("RefreshOpenlyChickenTile");
        return notiList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case "CountRightRatio":
                // Recomputes the ratio on request and writes the same field the RefreshRightRatio
                // hook writes.
                gameTableProxy.GetGameTableData.rightAnchorRatio = GetChiPengGangPanel.GetOwnRightAnchorRatio();
                break;
            case "GrabDeleteGang":
                GetChiPengGangPanel.DeleteBuGangMJ(notification.Body as BuGangMJData);
                break;
            case "ResetChiPengGangMj":
                GetChiPengGangPanel.OnReset();
                break;
            case "ChiMJ":
                {
                    var data = notification.Body as ChiMJData;
                    // isBoy picks the voice for the meld sound; the seat must be present in
                    // PlayerLocalSeatDic.
                    data.isBoy = gameTableProxy.PlayerLocalSeatDic[data.localSeatId].IsAvatarBoy;
                    GetChiPengGangPanel.ChiMJ(data);
                    break;
                }
            case "PengMJ":
                {
                    var data = notification.Body as PengMJData;
                    data.isBoy = gameTableProxy.PlayerLocalSeatDic[data.localSeatId].IsAvatarBoy;
                    GetChiPengGangPanel.PengMJ(data);
                    break;
                }
            case "GangMJ":
                {
                    var data = notification.Body as GangMJData;
                    data.isBoy = gameTableProxy.PlayerLocalSeatDic[data.localSeatId].IsAvatarBoy;
                    GetChiPengGangPanel.GangMJ(data);
                    break;
                }
            case "ShowUnGangMJ":
                // The body must be a boxed int.
                GetChiPengGangPanel.ShowUnGangMJ((int)notification.Body);
                break;
            case "AllShowUnGangMJ":
                GetChiPengGangPanel.AllShowUnGangMJ();
                break;
            case "PlayHandCPG":
                GetChiPengGangPanel.PlayHandCPG(notification.Body as HandGesData);
                break;
            case "ReFreshFocusState":
                GetChiPengGangPanel.ReFreshFocusState(notification.Body as ReFreshMJState);
                break;
            case "ResetFriendHandlerTiles":
                GetChiPengGangPanel.ResetFriendHandlerTiles();
                break;
            case "InitTwoVsTwoHandler":
                GetChiPengGangPanel.InitTwoVsTwoHandler();
                break;
            // Both chicken-tile notifications go to the same panel method.
            case "RefreshChiPenGangChickenTile":
                GetChiPengGangPanel.RefreshChickenTile(notification.Body as ChickenAnimData);
                break;
            case "RefreshAllChickenMjs":
                GetChiPengGangPanel.RefreshAllChickenMjs(notification.Body as List<int>);
                break;
            case "RefreshOpenlyChickenTile":
                GetChiPengGangPanel.RefreshChickenTile(notification.Body as ChickenAnimData);
                break;
            default:
                break;
        }
    }
}

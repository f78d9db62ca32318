/*
 * Bridges the pop-up panel and PureMVC notifications. Show notifications push a pop-up name onto
 * the panel's open list and turn on its click-blocking mask. Hide and CannelTuoGuan notifications
 * pop that name off the list, and the mask is dropped once the list is empty. EndGameAnimate and
 * EndTableGame clear the whole stack. A click on the mask becomes the Hide notification for the
 * pop-up the panel recorded in openType, so mask clicks and explicit hides share one close path.
 * OnRegister must find both proxies before the panel builds its child modules.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

/// <summary>
/// Description: UIGamePop mediator 
/// </summary>
public class UIGamePopMediator : Mediator
{
    public static string NAME = "UIGamePopMediator";


    /// <summary>
    /// Assigned in OnRegister. The mask callback reads the table's liuShuiData through it, so mask
    /// clicks only work after registration.
    /// </summary>
    private GameTableProxy gameTableProxy;
    private RoomProxy roomProxy;
    public UIGamePopMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {

        // The mask callback is wired only when a view is passed in; GetUIGamePopPanel then casts
        // that view back to UIGamePopPanel.
        if (viewComponent != null)
        {
            this.GetUIGamePopPanel.OnBtnMaskClickCall += (backArg) =>
            {
                
                // Hit test around a fixed point with strict bounds. A click at (1250, 330) is off
                // by 10 and 15, so check is true. A click at (1275, 345) is off by 35, which fails
                // the strict less-than.
                int huX = 1240; int huY = 345;
                var mouseUpPos = backArg;
                bool check = false;
                if( Math.Abs(mouseUpPos.x-huX)<35&& Math.Abs(mouseUpPos.y - huY) < 35)//牌错位了就那第一按钮的位置点击算了
                {
                    check = true;
                }

                // The name is captured before any notification is sent, because sending
                // ShowLiuShui below makes ShowPop overwrite openType with "ShowLiuShui".
                // HandleList must still target the pop-up that was clicked away.
                var closingType = this.GetUIGamePopPanel.openType;
                // An empty openType means no whitelisted pop-up has been shown yet, so the click
                // does nothing.
                if (this.GetUIGamePopPanel.openType != "")
                {

                    if (this.GetUIGamePopPanel.openType == "ShowHuInfo")
                    {
                        SendNotification("HideHuInfo");
                        if (check)
                        {
                            // Only the hu info pop-up can chain to another. When the hit test
                            // passes, it is hidden and the flow display is opened with the table's
                            // liuShuiData.
                            var data = this.gameTableProxy.GetGameTableData.liuShuiData;
                            SendNotification("ShowLiuShui", data);
                        }
                    }
                    else if (this.GetUIGamePopPanel.openType == "ShowLiuShui")
                    {
                        SendNotification("HideLiuShui");
                    }
                    else if (this.GetUIGamePopPanel.openType == "ShowTableChat")
                    {
                        SendNotification("HideTableChat");
                    }
                    else if (this.GetUIGamePopPanel.openType == "ShowMenu")
                    {
                        SendNotification("HideMenu");
                    }
                    else if (this.GetUIGamePopPanel.openType == "ShowGameTaskPop")
                    {
                        SendNotification("HideGameTaskPop");
                    }
                    // HandleList removes at most the first match and does nothing when the name is
                    // absent, so calling it after the Hide notification has already removed the
                    // entry is harmless.
                    this.GetUIGamePopPanel.HandleList(closingType);
                }
            };

        }

    }


    protected UIGamePopPanel GetUIGamePopPanel
    {
        // Returns null when the view is missing or is not a UIGamePopPanel.
        get { return ViewComponent as UIGamePopPanel; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // The order matters. Both proxies are fetched and checked before InitModule, which needs
        // roomProxy to pick the chat module. A missing proxy throws and stops registration.
        this.gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null)
        {
            throw new Exception(GameTableProxy.NAME + "is null ");
        }
        this.roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null ");
        }
        GetUIGamePopPanel.InitModule(this.roomProxy);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// Every name routed in HandleNotification must be listed here, or PureMVC never delivers it to
    /// this mediator.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> NotificationList = new List<string>();
        NotificationList.Add("ShowTuoGuan");
        NotificationList.Add("ShowGangChoose");
        NotificationList.Add("ShowChiChoose");
        NotificationList.Add("ShowHuInfo");
        NotificationList.Add("ShowLiuShui");
        NotificationList.Add("ShowTableChat");
        NotificationList.Add("ShowMenu");
        NotificationList.Add("ShowGameTaskPop");
        NotificationList.Add("CannelTuoGuan");
        NotificationList.Add("HideGangChoose");
        NotificationList.Add("HideChiChoose");
        NotificationList.Add("HideHuInfo");
        NotificationList.Add("HideLiuShui");
        NotificationList.Add("HideTableChat");
        NotificationList.Add("HideMenu");
        NotificationList.Add("HideGameTaskPop");
        NotificationList.Add("EndGameAnimate");
        NotificationList.Add("EndTableGame");
        return NotificationList.ToArray();
    }


    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            // All Show names go to ShowPop, which returns early for ShowTuoGuan without touching
            // the mask or the list.
            case "ShowTuoGuan":
            case "ShowGangChoose":
            case "ShowChiChoose":
            case "ShowHuInfo":
            case "ShowLiuShui":
            case "ShowTableChat":
            case "ShowMenu":
            case "ShowGameTaskPop":

                GetUIGamePopPanel.ShowPop(notification.Name);
                break;
            // EndGameAnimate only clears the stack, while EndTableGame also broadcasts every Hide
            // name through HideAllPop.
            case "EndGameAnimate":
                GetUIGamePopPanel.ClearPopList();
                break;
            case "EndTableGame":
                GetUIGamePopPanel.HideAllPop();
                break;
            // Each of these names is a key of the panel's mNewsOneToOne map, which ClosePop
            // requires.
            case "CannelTuoGuan":
            case "HideGangChoose":
            case "HideChiChoose":
            case "HideHuInfo":
            case "HideLiuShui":
            case "HideTableChat":
            case "HideMenu":
            case "HideGameTaskPop":
                GetUIGamePopPanel.ClosePop(notification.Name);
                break;
        }
    }


}

/*
 * Connects the UIShuangbei pop-up to the game: the ShowShuangbeiBoapei notification carries a
 * ShowArgu body that is passed to ShowLogic, and the three button callbacks are turned into
 * notifications and scene changes. Play-again sends NextGame, LeaveTable, EndTableGame,
 * EndGameUIDestory and QuickStartCliSend in that order. Go-to-get moves to the hall and opens the
 * store.
 */
using System;
using System.Collections.Generic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIShuangbeiMediator : Mediator
{
    public static string NAME = "UIShuangbeiMediator";

    private RoleProxy roleProxy;

    public UIShuangbeiMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        // Subscribed in the constructor, so the view component must already be a UIShuangbei, or
        // GetUIShuangbei is null and this throws.
        this.GetUIShuangbei.btnCloseClickCall += () =>
        {
            SendNotification("UIEndGameResetHand");
        };
        this.GetUIShuangbei.btnGoToGetClickCall += () =>
        {
            Singleton<GameTableMgr>.instance.RemoveOtherIcons();
            ApplicationFacade.Instance.SendNotification("EndGameUIDestory");
            ApplicationFacade.Instance.SendNotification("EndGameUICloseClick");
            SceneMgr.Instance.TransferToScene(SceneName.Hall, "MainUI");
            // roleProxy is assigned in OnRegister, so this callback needs the mediator to be
            // registered first.
            roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.main2Other;
            ApplicationFacade.Instance.CreateUIHandle("StoreUI",null,UIManager.UIOpenAction.DestorySameLayer);
        };
        this.GetUIShuangbei.btnPlayAgainClickCall += () =>
        {
            Singleton<GameTableMgr>.instance.RemoveOtherIcons();
            ApplicationFacade.Instance.SendNotification("NextGame");
            ApplicationFacade.Instance.SendNotification("LeaveTable");
            ApplicationFacade.Instance.SendNotification("EndTableGame");
            ApplicationFacade.Instance.SendNotification("EndGameUIDestory");
            ApplicationFacade.Instance.SendNotification("QuickStartCliSend");

        };
    }


    protected UIShuangbei GetUIShuangbei
    {
        get { return ViewComponent as UIShuangbei; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        this.roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            throw new Exception("RoleProxyis null.");
        }


    }



    public override string[] ListNotificationInterests()
    {
        List<string> NotificationList = new List<string>();
        NotificationList.Add("ShowShuangbeiBoapei");                          // 显示双倍的弹出框     
        return NotificationList.ToArray();
    }


    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowShuangbeiBoapei":
                // Unboxing requires the body to be exactly UIShuangbei.ShowArgu; anything else
                // throws InvalidCastException.
                GetUIShuangbei.ShowLogic((UIShuangbei.ShowArgu)notification.Body);
                break;
        }
    }

}

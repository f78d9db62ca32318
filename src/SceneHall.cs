/*
 * Scene command for the lobby. Entering requires the role proxy; only when arriving from login
 * does it save the login type and send BI reports. It then clears GUI modules and cached images,
 * opens the panel named by the session's ToUIName, and adds FixTopRightUI. Exiting destroys the
 * lobby UI layers, hides the role avatar, closes windows and frees hall-scoped avatar and audio
 * resources.
 */
using LGui;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneHall : SceneBase
{
    public override SceneName Name
    {
        get
        {
            return SceneName.Hall;
        }
    }

    public override string ResName
    {
        get {  return "HallScenes";  }
    }

    public override void EnterScene(SceneSession session)
    {
        base.EnterScene(session);
        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        // A missing RoleProxy stops entry with an exception, because the reports below and
        // ExitScene both read its data.
        if (roleProxy == null)
            throw new Exception("roleProxy is Null");

        if (session.CurrentSceneName == SceneName.Login)
        {
            AccountData acData = Facade.RetrieveProxy("AccountProxy").Data as AccountData;
            // The login type is written and saved at once, so it is kept in player preferences.
            PlayerPrefs.SetString("loginType", acData.loginType);
            PlayerPrefs.Save();
            Singleton<RedPointManager>.instance.RestartSystem();

            // Each of the three recognised login types sends its own report, with isNewUser as a
            // string. An unrecognised type sends none of these, while the report after the switch
            // goes out on every arrival from login.
            switch (acData.loginType)
            {
                case "Guest":
                    {
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport("" + 20362, new List<string>
                        {
                            (roleProxy.GetData.isNewUser)+""
                        });
                        break;
                    }
                case "AppleId":
                    {
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport("" + 20364, new List<string>
                        {
                            (roleProxy.GetData.isNewUser)+""
                        });
                        break;
                    }
                case "weixin":
                    {
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport("" + 20363, new List<string>
                        {
                            (roleProxy.GetData.isNewUser)+""
                        });
                        break;
                    }
            }
            MonoSingleton<TalnotiaSDK>.Instance.BIReport("" + 20367, new List<string>
            {
                (roleProxy.GetData.isNewUser)+""
            });
        }
        LGuiGlobal.Mgr.ClearModule();
        LGuiGlobal.ImagePool.ClearImage(true);
        Resources.UnloadUnusedAssets();

        FixTopRightUI.OpenUIType openUIType = FixTopRightUI.OpenUIType.other;
        // Only MainUI marks FixTopRightUI as main and sends WaitMainStateChange. RoomUI is opened
        // through a notification carrying session.Parameter, and a null or unknown ToUIName opens
        // no panel here.
        switch (session.ToUIName)
        {
            case "MainUI":
                ApplicationFacade.Instance.CreateUIHandle("MainUI", null, UIManager.UIOpenAction.DestorySameLayer, false);
                openUIType = FixTopRightUI.OpenUIType.main;
                SendNotification("WaitMainStateChange");
                break;
            case "RoomUI":
                SendNotification("OpenRoomUI", session.Parameter); //自己创建房间提前打开通知房间UI
                break;
            case "HappyRoomUI":
                ApplicationFacade.Instance.CreateUIHandle("HappyRoomUI", null, UIManager.UIOpenAction.DestorySameLayer, false);
                break;
            case "Room2v2UI":
                ApplicationFacade.Instance.CreateUIHandle("Room2v2UI", null, UIManager.UIOpenAction.DestorySameLayer, false);
                break;
            case "RoomXlhzUI":
                ApplicationFacade.Instance.CreateUIHandle("RoomXlhzUI", null, UIManager.UIOpenAction.DestorySameLayer, false);
                break;
        }

        // Opened after the panel above, with StayOtherSameLayer instead of the DestorySameLayer
        // used for the panels.
        ApplicationFacade.Instance.CreateUIHandle("FixTopRightUI", openUIType, UIManager.UIOpenAction.StayOtherSameLayer, false);

        System.GC.Collect();
    }

    public override void ExitScene(SceneSession session)
    {
        base.ExitScene(session);
        UIManager.DestroyAllUIInSortingLayer("Main");
        UIManager.DestroyAllUIInSortingLayer("UI");
        UIManager.DestroyAllUIInSortingLayer("PopUp");

        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        // Relies on RoleProxy still being registered, which EnterScene required.
        roleProxy.GetData.HideAvatar();
        SendNotification("CloseAllWindow");
        Singleton<AvatarResManager>.instance.ClearResources();
        MonoSingleton<SoundManager>.Instance.ClearAudios(SoundLoadMode.Hall);
    }
}

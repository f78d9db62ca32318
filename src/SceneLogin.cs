/*
 * Handles entering and leaving the login scene. EnterScene branches on the session's
 * CurrentSceneName, which SceneMgr overwrites with the scene being left. Coming from the start
 * scene runs FirstEnter. Coming from any other scene tears down UI in several sorting layers,
 * removes the session proxies, recreates the login UI and reloads the constant config from the
 * CDN. Both paths then unload unused assets and force a garbage collection.
 */
using System;
using System.Text;
using PureMVC.Patterns.Proxy;
using UnityEngine;

public class SceneLogin : SceneBase
{
    public override SceneName Name
    {
        get { return SceneName.Login; }
    }

    public override string ResName
    {
        get { return "LoginScene"; }
    }

    public override void EnterScene(SceneSession session)
    {
        base.EnterScene(session);
        // Here session.CurrentSceneName holds the previous scene, not Login, because SceneMgr
        // reassigns it before calling ExitScene.
        if (session.CurrentSceneName != SceneName.Start)
        {
            ClearUI();
            ClearData();
            ApplicationFacade.Instance.CreateUIHandle("LoginUI");
            UIManager.ShowUI("DebugUI");
            // GameConstDataMgr is disposed and reloaded only inside this callback, that is, after
            // the CDN config has loaded.
            Singleton<ResourcesManager>.instance.LoadCDNConfig(() =>
            {
                GameConstDataMgr.Dispose();
                GameConstDataMgr.ReloadConfig();
            });
        }
        else
        {
            FirstEnter(session);
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public override void ExitScene(SceneSession session)
    {
        base.ExitScene(session);
        UIManager.DestroyUI("LoginUI", true);
    }

    /// <summary>
    /// Removes the proxies that hold account, room, store, task, table and similar state, so the
    /// next login starts without it. Any proxy missing from this list keeps its data across a
    /// return to the login scene.
    /// </summary>
    public void ClearData()
    {
        ApplicationFacade.Instance.RemoveProxy<RoleChargeDataProxy>();
        ApplicationFacade.Instance.RemoveProxy<GameDataProxy>();
        ApplicationFacade.Instance.RemoveProxy<RoomProxy>();
        ApplicationFacade.Instance.RemoveProxy<RoleProxy>();
        ApplicationFacade.Instance.RemoveProxy<AccountProxy>();
        ApplicationFacade.Instance.RemoveProxy<StoreProxy>();
        ApplicationFacade.Instance.RemoveProxy<StoreBuyWinProxy>();
        ApplicationFacade.Instance.RemoveProxy<GiftBagProxy>();
        ApplicationFacade.Instance.RemoveProxy<YuYueProxy>();
        ApplicationFacade.Instance.RemoveProxy<DailyLoginProxy>();
        ApplicationFacade.Instance.RemoveProxy<TaskProxy>();
        ApplicationFacade.Instance.RemoveProxy<LotteryProxy>();
        ApplicationFacade.Instance.RemoveProxy<NewUserProxy>();
        ApplicationFacade.Instance.RemoveProxy<StoreBGProxy>();
        ApplicationFacade.Instance.RemoveProxy<StoreTableProxy>();
        ApplicationFacade.Instance.RemoveProxy<TeachGuideProxy>();
        ApplicationFacade.Instance.RemoveProxy<JuBaoPenProxy>();
        ApplicationFacade.Instance.RemoveProxy<FriendSystemProxy>();
        ApplicationFacade.Instance.RemoveProxy<GameTableProxy>();
        ApplicationFacade.Instance.RemoveProxy<HuanSanZhangProxy>();
    }

    public void ClearUI()
    {
        UIManager.DestroyAllUIInSortingLayer("UI");
        UIManager.DestroyAllUIInSortingLayer("GamePopUp");
        UIManager.DestroyAllUIInSortingLayer("TeachGuide");
        UIManager.DestroyAllUIInSortingLayer("End");
        UIManager.DestroyAllUIInSortingLayer("Tips");
        UIManager.DestroyAllUIInSortingLayer("PopUp");
        UIManager.DestroyAllUIInSortingLayer("ShopUI");
    }

    public void FirstEnter(SceneSession session)
    {
        UIManager.ShowUI("LoginUI");
        // A saved "weixin" login type starts an automatic login after the permission check. Only
        // when that key is absent or different is the loading UI hidden, and only if the session
        // asks for it. With auto login, the loading UI is not hidden here.
        if (PlayerPrefs.HasKey("loginType") && PlayerPrefs.GetString("loginType") == "weixin")
        {
            MonoSingleton<DeviceInfoManager>.Instance.CheckReqPermissions(delegate
            {
                SendNotification("LoginCommand", null, "weixin");
            });
        }
        else
        {
            if (session.IsNeedLoadingHide)
            {
                UIManager.HideUI("LoadingUI");
            }
        }
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.bgMusic, SoundType.BackGround);
        //防止一些事件被新手教学遮挡，使用这个ui
        ApplicationFacade.Instance.CreateUIHandle("UIStopEvent");
        ApplicationFacade.Instance.RetrieveProxyAndRegister<TeachGuideProxy>();
    }
}

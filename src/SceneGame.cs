/*
 * Scene command for the mahjong table. Entering builds hand and tile resources, registers a fresh
 * GameTableProxy, starts the table manager and announces EnterGameTable. Exiting ends the game,
 * tears down the table UI layers, removes the table proxies and releases game-scoped resources,
 * effect pools and audio.
 */
using UnityEngine;

public class SceneGame :SceneBase
{
    public override SceneName Name
    {
        get
        {
            return SceneName.Game;
        }
    }

    public override string ResName
    {
        get
        {
            return "GameScene";
        }
    }

    public override void EnterScene(SceneSession session)
    {
        base.EnterScene(session);

        Singleton<HandResManager>.instance.CreateHandRes();

        Singleton<MJResMgr>.instance.CreateMJRes();
        Singleton<MJResMgr>.instance.OnGS();

        Facade.RemoveCommand("table_info");//移除COMMAND对象

        //牌桌模型创建，代理创建，请求信息等之前存在MainUIState里面
        GameTableProxy gameTableProxy = new GameTableProxy();
        // The proxy is registered before GameTableMgr.EnterGame and the EnterGameTable
        // notification, so both can already retrieve it.
        Facade.RegisterProxy(gameTableProxy);
        Singleton<GameTableMgr>.instance.EnterGame();

        //房间UI里面的生成Proxy，发送通知等操作在GameRoomMediator InitView的时候，GameScene加载结束就会InitView,导致提前执行。
        SendNotification("EnterGameTable");

        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    public override void ExitScene(SceneSession session)
    {
        Facade.RemoveCommand("notifyTimeOut");
        Facade.RemoveCommand("location");

        Singleton<GameTableMgr>.instance.ExitGame();

        // EndTableGame is sent before the UI is destroyed and before the proxies are removed, so
        // its handlers still find both in place.
        Facade.SendNotification("EndTableGame");
        
        UIManager.DestroyUI("GameUIPanel", true);

        UIManager.DestroyAllUIInSortingLayer("UI");
        UIManager.DestroyAllUIInSortingLayer("GamePopUp");
        UIManager.DestroyAllUIInSortingLayer("PopUp");
        UIManager.DestroyAllUIInSortingLayer("Tips");

        Facade.RemoveProxy(GameTableProxy.NAME);
        Facade.RemoveProxy(HuanSanZhangProxy.NAME);

        Singleton<HandResManager>.instance.Dispose();
        Singleton<MJResMgr>.instance.Dispose();

        Singleton<FXManager>.instance.ResetPool(FXPool.FxType.Game);

        Singleton<AvatarResManager>.instance.ClearResources();
        MonoSingleton<SoundManager>.Instance.ClearAudios(SoundLoadMode.Game);
        base.ExitScene(session);
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the client: Bugly crash reporting, shader preload, PureMVC wiring with the SDK bridge,
/// then the jump to the login scene.
/// </summary>
public class TYAppModuleStarter : BaseAppModuleStarter
{
    /// <summary>
    /// Set only when a pause closed a live or pending socket, so resuming reconnects only if the
    /// app itself dropped the link.
    /// </summary>
    private bool isSelfClose = false;
    public override void Awake(GameObject obj)
    {
        Debug.Log("Awake before");
        base.Awake(obj);
        Debug.Log("Awake finish");
    }

    public override void Start(GameObject obj)
    {
        base.Start(obj);

        Debug.Log("Start before");

        // Crash reporting is set up before shader loading and the scene change, so faults in those
        // steps get reported too.
        BuglyInit();
        PreloadShaders();

        // Boot always lands on the login scene; the callback is empty because nothing runs once it
        // loads.
        SceneMgr.Instance.TransferToScene(SceneName.Login, (SceneSession ss) => { }, true, null, null, false);

        Debug.Log("Start finish");
    }

    void PreloadShaders()
    {
        // Loading these shaders first puts them in memory, so the warmup below also covers them
        // and the first frames using them don't stall.
        Resources.Load("Shader/NormalAlpha");
        Resources.Load("Shader/UI-Default");
        Resources.Load("Shader/UIFlash");
        Resources.Load("Shader/UIGray");
        Resources.Load("Shader/Talnotia/UnlitOpaqueObj");
        Resources.Load("Shader/Matcap_SpecTex");
        // Compiles every loaded shader at once, so this must stay after the loads above.
        Shader.WarmupAllShaders();
    }

    protected override void PureMVCInit()
    {
        base.PureMVCInit();

        ApplicationFacade.Instance.RegisterCmd();
        AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
        // The native bridge follows the platform the client is built for.
#if UNITY_IOS
        INativePlatform platform = new SDKNativeIOS();
#else
        INativePlatform platform = new SDKNativeAndroid();
#endif
        SDKMediator sdkMediator = ApplicationFacade.Instance.RegisterMediatorEx<SDKMediator>(TalnotiaSDK.Instance);
        // The proxy and mediator must be registered before InitSDK gets them, so this order
        // matters.
        TalnotiaSDK.Instance.InitSDK(accountProxy, platform, sdkMediator);
    }

    private void BuglyInit()
    {
        BuglyAgent.ConfigDebugMode(isDebug);
        BuglyAgent.ConfigDefault(GameConnectDef.clientId, StringUtils.GetPathString("Ver:", GameConnectDef.intClientId.ToString()), "mahjong3D", 0);
        BuglyAgent.EnableExceptionHandler();
        Debug.Log("BuglyInit finish");
    }

    /// <summary>
    /// Going to background closes the socket and stops the heartbeat; coming back drops stale
    /// queued messages and then reconnects.
    /// </summary>
    public override void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (SocketGate.Instance.IsConnected || SocketGate.Instance.IsConnecting)
            {
                isSelfClose = true;
                ReconnectHelper.Instance.StopHeart();
                SocketGate.Instance.Close();
                // Reset so the first command after the reconnect counts as a first send again.
                JsonRequest.IsFirstCmdSend = false;
            }
        }
        else
        {
            // Messages queued before the pause are dropped so that none of them are handled after
            // the new connection.
            SocketGate.Instance.ClearMsgQueue();
            ReconnectAction();
        }
    }

    private void ReconnectAction()
    {
        // On the login scene nothing is reconnected, because no game session exists yet; a missing
        // SceneMgr is treated as not being on login.
        if (SceneMgr.Instance == null || SceneMgr.Instance.CurrentSceneName != SceneName.Login) {
            if (isSelfClose) {
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData {
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                    text = "正在连接中，请稍候",
                    isStopEvent = true,
                }, UIManager.UIOpenAction.DestorySameLayer);
                ReconnectHelper.Instance.TriggerReconnect();
                // Cleared right after the reconnect starts, so one pause leads to exactly one
                // reconnect attempt.
                isSelfClose = false;
            } 
        }
    }

    protected override void UIInit()
    {
        base.UIInit();
        UIManager.CreateUIWindow("LoadingUI");
        UIManager.CreateUIWindow("LoginUI"); //UI预加载 需求
    }

}

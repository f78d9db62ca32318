/*
 * Starts the app for one host GameObject and then ticks shared services every frame. Awake runs
 * the setup steps in a fixed order: screen and input settings, the PureMVC facade, tool libraries
 * and components added to the host, config loading, networking and UI, logging after each one.
 * Update pumps the message queue and the web request manager. In debug mode, while the log screen
 * exists, Update also ties the game's time scale to that screen's slider. Subclasses can override
 * every step except NetInit, which is private.
 */
using GameFramework.WebRequest;
using LNet;
using Net;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseAppModuleStarter : System.Object
{
    /// <summary>
    /// Read only in ToolLibInit, so it must be set before Awake runs to turn on the FPS component
    /// and on-screen logging. Update checks GameSetting.isDebug, not this field.
    /// </summary>
    public static bool isDebug = false;

    /// <summary>
    /// The order matters: GameConstDataMgr.Init in ToolLibInit runs before ConfigInit reads the
    /// channel config, and the facade from PureMVCInit exists before ConfigInit's callback sends
    /// notifications through it.
    /// </summary>
    public virtual void Awake(GameObject obj)
    {
        ProjectSettingInit();
        Debug.Log("ProjectSettingInit finish");
        PureMVCInit();
        Debug.Log("PureMVCInit finish");
        ToolLibInit(obj);
        Debug.Log("ToolLibInit finish");
        ConfigInit();
        Debug.Log("ConfigInit finish");
        NetInit(obj);
        Debug.Log("NetInit finish");
        UIInit();
        Debug.Log("UIInit finish");
    }

    public virtual void Start(GameObject obj)
    {

    }

    public virtual void Update()
    {
        MsgQueue.Instance.Update();
        Singleton<WebRequestManager>.instance.Update(Time.deltaTime, Time.unscaledDeltaTime);

        if (GameSetting.isDebug && HiLog._logScreen != null)
        {
            // The game clock follows the debug slider: a value of 0.5 runs scaled time at half
            // speed, and 0 pauses it.
            Time.timeScale = HiLog._logScreen.horizontalValue;
        }
    }

    public virtual void OnApplicationPause(bool pause)
    {

    }

    protected virtual void ConfigInit()
    {
        GameConstDataMgr.ReadChannelConfig();
        // Runs once the CDN config has loaded. It announces completion, then disposes and reloads
        // the constants so they pick up the new config. It then preloads the share picture with no
        // callback, which leaves it cached in PicLoadManager.picDic.
        Singleton<ResourcesManager>.instance.LoadCDNConfig(() =>
        {
            ApplicationFacade.Instance.SendNotification("CDNLoadResComplete");
            GameConstDataMgr.Dispose();
            GameConstDataMgr.ReloadConfig();
            Singleton<PicLoadManager>.instance.LoadTextureByUrl(GameConstDataMgr.sharePicUrl, null);
        });
    }

    protected virtual void ToolLibInit(GameObject obj)
    {
        MiniPool.JsonDataPool.Instance.Init();

        if (isDebug)
        {
            obj.AddComponent<Fps>();

            HiLog.SetOn(true);
        }
                
        // GetComponent<MonoBehaviour> returns the first MonoBehaviour on obj, so the host must
        // already carry one when this runs.
        Loader.LoadAccessor.Init(obj.GetComponent<MonoBehaviour>(), 5, Application.persistentDataPath, new Dictionary<string, string>());
        MonoSingleton<LoggerHelper>.Instance.Startup();

        obj.AddComponent<TimerManager>();
        obj.AddComponent<SceneMgr>();
        obj.AddComponent<SoundManager>();
        GameConstDataMgr.Init();
        SoundNameDic.Init();
        Singleton<FXManager>.instance.CreateFXRes();
    }

    protected virtual void ProjectSettingInit()
    {
        // Sets a 60 fps target and single-touch input, allows auto-rotation between the two
        // landscape orientations only, and keeps the screen from sleeping.
        Application.targetFrameRate = 60;
        Input.multiTouchEnabled = false;
        Screen.orientation = ScreenOrientation.AutoRotation;    // Screen.orientation is an iOS/Android property, and has no effect on standalone.
        Screen.autorotateToLandscapeLeft = true;    // Screen.autorotateToLandscapeLeft, Screen.autorotateToLandscapeRight, and Screen.autorotateToPortraitUpsideDown are iOS/Android properties, and have no effect on standalone.
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    protected virtual void PureMVCInit()
    {
        // The step is only the read of Instance, so its getter runs here, before any later step
        // sends notifications; the local is not used further.
        var initFacade = ApplicationFacade.Instance;
    }

    private void NetInit(GameObject obj)
    {
        // Reads SocketGate.Instance so its getter runs during startup, then adds the reconnect
        // component to the host.
        var socket = SocketGate.Instance;
        obj.AddComponent<ReconnectHelper>();
    }

    protected virtual void UIInit()
    {
        Singleton<UIManager>.instance.InitLGui();
    }
}

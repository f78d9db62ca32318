/*
 * Bridges a rewarded-video ad SDK, reached through the Android current activity, to the game's UI
 * and audio. Init gets the activity, copies the ad and policy ids from GameConnectDef and starts
 * SDK initialisation. The public On... methods handle the init, load, play and close events.
 * OpenRewardAd stores one pending callback and argument and asks the SDK to show a video. Closing
 * the video marks the ad as ended. The callback then runs at once if the connection is up, or
 * later from OnReconnect. Music and sound are muted while a video loads or plays, and unmuted on
 * the failure, completion and close events.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Runtime.InteropServices;

public class AdboxManager : MonoSingleton<AdboxManager>
{
    protected const string javaClassName = "com.unity3d.player.UnityPlayer";
    protected const string javaObjectName = "currentActivity";

    public string android_adId = "YOUR_AD_ID";
    public string android_policyId = "YOUR_POLICY_ID";

    /// <summary>
    /// Static handles to UnityPlayer and its currentActivity, set in Init. Every SDK call goes
    /// through SDKJo and is skipped with an error log while it is null.
    /// </summary>
    static AndroidJavaClass SDKJc;
    static AndroidJavaObject SDKJo;
    string panelName = "";
    Action<object> endCallBack;
    object callBackArg;
    /// <summary>
    /// The cap on init attempts. tryToInitCount counts each InitAdBox call, and OnAdboxInitFailed
    /// retries only while it is below tryMaxCount. With 3 this allows at most three calls: the one
    /// from Init, then two retries.
    /// </summary>
    int tryMaxCount = 3;
    int tryToInitCount;
    /// <summary>
    /// Set when the video closes and cleared after the callback runs. It lets OnReconnect deliver a
    /// reward that was held back while the connection was down.
    /// </summary>
    bool isEndAd;
    /// <summary>
    /// Set only by OnAdboxInitSuccess. Until then OpenRewardAd refuses every request with a failure
    /// tip.
    /// </summary>
    bool isInitSuccess;

    [DllImport("__Internal", EntryPoint = "CallCreateAdboxInstance")]
    static extern void CallCreateAdboxInstance();
    [DllImport("__Internal", EntryPoint = "CallInitAdbox")]
    static extern void CallInitAdbox();
    [DllImport("__Internal", EntryPoint = "CallLoadRewardedVideo")]
    static extern void CallLoadRewardedVideo();
    [DllImport("__Internal", EntryPoint = "CallSetUserId")]
    static extern void CallSetUserId(string userId);

    protected override void Init()
    {
        SDKJc = new AndroidJavaClass(javaClassName);
        SDKJo = SDKJc.GetStatic<AndroidJavaObject>(javaObjectName);

        Debug.Log("Init");
        android_adId = GameConnectDef.adId;
        android_policyId = GameConnectDef.policyId;
        // The ids must be copied before this call, because InitAdBox sends android_adId.
        InitAdboxSDK();
        // Gives the object a fixed name, whatever it was created as.
        this.gameObject.name = "AdboxManager";
    }

    void InitAdboxSDK()
    {
        if (!isInitSuccess)
        {
            if (SDKJo != null)
            {
                tryToInitCount++;
                SDKJo.Call("InitAdBox", GameConnectDef.clientId, android_adId);
            }
            else
            {
                Debug.LogError("adbox SDKJo == null");
            }
        }
    }

    public void AdBoxMsg(string msg)
    {
        Debug.Log("adbox:" + msg);
    }

    public void OpenRewardAd(string aPanelName, Action<object> aEndCallBack, object arg = null)
    {
        // Without a successful init the request is dropped: a failure tip is shown, and the
        // callback is never stored or run.
        if (!isInitSuccess)
        {
            ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel", new ShowTipsData { text = "视频播放失败" }, UIManager.UIOpenAction.DestorySameLayer);
            Debug.LogWarning("adbox:isInitSuccess is false while in OpenRewardAd");
            return;
        }

        // A blocking loading panel covers the wait. OnRewardedVideoStarted,
        // OnRewardedVideoLoadFailure and OnRewardedVideoShowFailed hide it through the
        // HideTipsLoading notification.
        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
        {
            isShowBgMask = true,
            isStopEvent = true,
            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
            text = "正在缓冲视频，请稍候",
        }, UIManager.UIOpenAction.DestorySameLayer);

        // Only one request is tracked. A second call before the first video closes overwrites the
        // first callback and argument.
        endCallBack = aEndCallBack;
        panelName = aPanelName;
        callBackArg = arg;
        isEndAd = false;
        if (SDKJo != null)
        {
            SDKJo.Call("OpenRewardVideo", android_policyId);
        }
        else
        {
            Debug.LogError("adbox SDKJo == null");
        }
    }

    void SetAdEnd()
    {
        isEndAd = true;
        // The reward callback waits for a live connection. If the socket or the reconnect state is
        // down, isEndAd stays true and OnReconnect delivers the reward later.
        if (SocketGate.Instance.IsConnected && MonoSingleton<ReconnectHelper>.Instance.IsConnectSuccess)
        {
            InvokeEndCallBack();
        }
    }

    public void OnReconnect(int userId)
    {
        // Sends the user id to the SDK again after reconnecting, then runs any reward held back by
        // SetAdEnd. If no ad has ended, InvokeEndCallBack does nothing.
        SetUserId(userId + "");
        InvokeEndCallBack();
    }

    void InvokeEndCallBack()
    {
        Debug.Log("adbox ad isEnd:" + isEndAd);
        // The guard makes delivery one-shot. All state is cleared after the callback, so a later
        // reconnect cannot run it a second time.
        if (isEndAd)
        {
            if (endCallBack != null)
            {
                endCallBack(callBackArg);
            }
            endCallBack = null;
            callBackArg = null;
            panelName = "";
            isEndAd = false;
        }
    }

    /// <summary>设置userid</summary>
    public void SetUserId(string userId)
    {
        if (SDKJo != null)
        {
            SDKJo.Call("SetUserId", userId);
        }
        else
        {
            Debug.LogError("adbox SDKJo == null");
        }
    }

    /// <summary>视频加载成功</summary>
    public void OnRewardedVideoLoadSuccess()
    {
        MonoSingleton<SoundManager>.Instance.MuteMusic();
        MonoSingleton<SoundManager>.Instance.MuteSound();
        Debug.Log("adbox:OnRewardedVideoLoadSuccess");
    }

    /// <summary>视频加载失败</summary>
    public void OnRewardedVideoLoadFailure(string msg)
    {
        MonoSingleton<SoundManager>.Instance.UnMuteMusic();
        MonoSingleton<SoundManager>.Instance.UnMuteSound();
        Debug.LogWarning("adbox:" + msg);
        ApplicationFacade.Instance.SendNotification("HideTipsLoading");
        ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel", new ShowTipsData { text = "视频加载失败" }, UIManager.UIOpenAction.DestorySameLayer);
    }

    /// <summary>视频开始播放</summary>
    public void OnRewardedVideoStarted()
    {
        MonoSingleton<SoundManager>.Instance.MuteMusic();
        MonoSingleton<SoundManager>.Instance.MuteSound();
        Debug.Log("adbox:OnRewardedVideoStarted");
        ApplicationFacade.Instance.SendNotification("HideTipsLoading");
    }

    /// <summary>视频播放错误</summary>
    public void OnRewardedVideoPlaybackError()
    {
        MonoSingleton<SoundManager>.Instance.UnMuteMusic();
        MonoSingleton<SoundManager>.Instance.UnMuteSound();
        Debug.Log("adbox:OnRewardedVideoPlaybackError");
    }

    /// <summary>视频广告被点击</summary>
    public void OnRewardedVideoClicked()
    {
        Debug.Log("adbox:OnRewardedVideoClicked");
    }

    /// <summary>视频广告关闭</summary>
    public void OnRewardedVideoClosed()
    {
        MonoSingleton<SoundManager>.Instance.UnMuteMusic();
        MonoSingleton<SoundManager>.Instance.UnMuteSound();
        Debug.Log("adbox:OnRewardedVideoClosed");
        // The stored callback is driven by this close event. OnRewardedVideoCompleted only logs
        // and unmutes.
        SetAdEnd();
    }

    /// <summary>视频播放完成，奖励可以发放
    /// extra是一个JSON字符串，包含渠道相关信息
    /// </summary>
    public void OnRewardedVideoCompleted(string extra)
    {
        MonoSingleton<SoundManager>.Instance.UnMuteMusic();
        MonoSingleton<SoundManager>.Instance.UnMuteSound();
        Debug.Log("adbox:" + extra);
    }

    public void OnRewardedVideoShowFailed(string msg)
    {
        MonoSingleton<SoundManager>.Instance.UnMuteMusic();
        MonoSingleton<SoundManager>.Instance.UnMuteSound();
        Debug.LogWarning("adbox:OnRewardedVideoShowFailed " + msg);
        ApplicationFacade.Instance.SendNotification("HideTipsLoading");
    }

    /// <summary>Adbox初始化完成</summary>
    public void OnAdboxInitSuccess(string msg)
    {
        isInitSuccess = true;
        Debug.Log("adbox:" + msg);
    }

    /// <summary>Adbox初始化失败</summary>
    public void OnAdboxInitFailed(string msg)
    {
        MonoSingleton<SoundManager>.Instance.UnMuteMusic();
        MonoSingleton<SoundManager>.Instance.UnMuteSound();
        // Retries straight from the failure event; the attempt cap is explained at tryMaxCount.
        if (tryToInitCount < tryMaxCount) { InitAdboxSDK(); } else { Debug.LogWarning("adbox: tryToInitCount == tryMaxCount!!"); }
        Debug.LogWarning("adbox:OnAdboxInitFailed " + msg);
    }
}

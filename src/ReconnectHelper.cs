/*
 * Watches network reachability and a heartbeat to decide when the socket must be reconnected.
 * OnConnectSuccess starts a heartbeat every 20 seconds. A send starts a 20-second countdown in
 * Update unless one is already running, and ResetHeartBeatTimer stops it. If the countdown
 * expires, TriggerReconnect retries up to three times, closing SocketGate and connecting again to
 * endPointData, and after that reports login failure. A one-second poll started in Awake tracks
 * WiFi, mobile or no network, shows tips when connectivity is lost or regained, and sends WiFi
 * signal-level changes as notifications.
 */
using LitJson;
using System;
using UnityEngine;

/// <summary>
/// 断线重连管理类
/// </summary>
public class ReconnectHelper:MonoSingleton<ReconnectHelper>
{
    static ReconnectHelper reconnectHelper = null;
    /// <summary>
    /// With nRetryTime, this allows three reconnect attempts; the fourth trigger gives up.
    /// </summary>
    int nRetryMaxCounter = 3;
    int nRetryTime;
    /// <summary>
    /// Seconds a heartbeat countdown may run before Update calls TriggerReconnect.
    /// </summary>
    float heartBeatTimeCheck = 20f;
    /// <summary>
    /// Only changes to this level produce a RefreshWIFI notification.
    /// </summary>
    public static int WIFILevel = 4;
    public NetworkState networkState;
    private bool isCanReconnect = true;
    public enum NetworkState
    {
        None,
        WiFI,
        Mobile,
        UnReach,
    }

    public enum ReconncetState
    {
        None,
        ReconnectStart,
        Reconnecting,
        ReconnectSuc,
        ReconnectFailm
    }
    public static ReconnectHelper GetInstance()
    {
        return MonoSingleton<ReconnectHelper>.Instance;
    }
    public bool IsCanReconnect
    {
        get
        {
            return isCanReconnect;
        }
        set
        {
            isCanReconnect = value;
        }
    }

    /// <summary>
    /// The address Reconnect connects to; if it is null, Reconnect reports an expired login
    /// instead.
    /// </summary>
    public EndPointData endPointData;
    private IWIFICheck wIFICheck;

    float heartBeatTimer=0;
    bool isStartTimer = false;
    bool isReconnect = false;
    bool isConnectSuccess = false;
    Timer reconnectTimer = null;

    /// <summary>
    /// Expects "level|ip|mac|name". Only the level has an effect: with WIFILevel 4 and input
    /// "3|...", WIFILevel becomes 3 and RefreshWIFI is sent with 3. A non-numeric level or fewer
    /// than four fields throws from int.Parse or the array index.
    /// </summary>
    private void OnWifiDataBack(String wifiData)
    {
        if(string.IsNullOrEmpty(wifiData))
        {
            return;
        }
        string str = "";
        str = "";
        str += wifiData;
        string[] infoSplit = wifiData.Split('|');
        int level = int.Parse(infoSplit[0]);
        if (WIFILevel != level)
        {
            WIFILevel = level;
            ApplicationFacade.Instance.SendNotification("RefreshWIFI", level);
        }

        str += "Wifi信号格数：" + level + "\n";
        string ip = "IP：" + infoSplit[1] + "\n";
        string macStr = "MAC:" + infoSplit[2] + "\n";
        string wifiNameStr = "Wifi Name:" + infoSplit[3] + "\n";
        str += ip;
        str += macStr;
        str += wifiNameStr;
    }
    void Awake()
    {
        wIFICheck = MonoSingleton<TalnotiaSDK>.Instance;
        reconnectHelper = this;
        // Polls reachability every second, starting 2 seconds after Awake.
        InvokeRepeating("OnCheckNetWorkState", 2, 1);
    }

    public void OnConnectSuccess()
    {
        isConnectSuccess = true;
        // A successful connect clears the retry count, so a later drop starts again with an
        // immediate attempt.
        nRetryTime = 0;
        StartHeart();       
    }
   
    public void TriggerReconnect()
    {
        if (isCanReconnect)
        {
            // Trace from nRetryTime 0: the first call reconnects at once, the second and third
            // schedule Reconnect after 5 seconds, and the fourth resets the count and gives up.
            if (nRetryTime < nRetryMaxCounter)
            {
                nRetryTime++;
                if (nRetryTime == 1)
                {
                    Reconnect();
                }
                else
                {
                    Invoke("Reconnect", 5);
                }        
                
            }
            else
            {
                nRetryTime = 0;
                // Cancels a delayed attempt that may still be pending, so it cannot reconnect
                // after the failure is reported.
                CancelInvoke("Reconnect");
                ApplicationFacade.Instance.SendNotification("HideSystemNetworkTips");
                string text = "连接超时请重新登录";
                StopHeart();
                SocketGate.Instance.Close();
                // Clears the JsonRequest gate, so after a new login nothing is sent until
                // bind_user5 goes out again.
                JsonRequest.IsFirstCmdSend = false;
                ApplicationFacade.Instance.SendNotification("LoginSerFail", text);
            }
        }
        
    }
    void OnCheckNetWorkState()
    {
        //无网络状态
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // A tip is shown only on the first poll that finds no network, because networkState
            // becomes UnReach right after.
            if (networkState == NetworkState.WiFI)
            {
                ApplicationFacade.Instance.CreateUIHandle("UITipsSystemNetLoadingPanel", new ShowTipsData() { isStopEvent = false, text = "WIFI中断，正在连接到移动网络..." }, UIManager.UIOpenAction.StayOtherSameLayer, true);               
            }
            else if (networkState == NetworkState.Mobile)
            {
                ApplicationFacade.Instance.CreateUIHandle("UITipsSystemNetLoadingPanel", new ShowTipsData() { isStopEvent = false, text = "移动网络中断，正在连接到WIFI..." }, UIManager.UIOpenAction.StayOtherSameLayer, true);
            }
            networkState = NetworkState.UnReach;
        }
        //wifi状态
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            // A tip is shown only when coming back from UnReach; switching straight between WiFi
            // and mobile shows nothing.
            if (networkState == NetworkState.UnReach)
            {
                Debug.Log(" 您已切换至WIFI网络##################");
                ApplicationFacade.Instance.CreateUIHandle("UITipsSystemNetLoadingPanel", new ShowTipsData() { isStopEvent = false,timer=2, text = "您已切换至WIFI网络" }, UIManager.UIOpenAction.StayOtherSameLayer, true);
            }            
            networkState = NetworkState.WiFI;
        }
        //流量状态
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            if (networkState == NetworkState.UnReach)
            {
                ApplicationFacade.Instance.CreateUIHandle("UITipsSystemNetLoadingPanel", new ShowTipsData() { isStopEvent = false, timer = 2,text = "您已切换至移动网络" }, UIManager.UIOpenAction.StayOtherSameLayer, true);
            }
            networkState = NetworkState.Mobile;
        }

        // The WiFi info is queried on every poll, whatever the reachability.
        string wifiStrengthStr = wIFICheck.ObtainWifiInfo();
        OnWifiDataBack(wifiStrengthStr);
    }

    public void StartHeart()
    {
        // Cancelling first keeps repeated calls from stacking two repeating heartbeats. The first
        // beat goes out at once, then every 20 seconds.
        CancelInvoke("SendHeartPack");
        InvokeRepeating("SendHeartPack", 0, 20);
    }
    void Reconnect()
    {
        Debug.Log("Reconnect");
        isReconnect = true;
        isConnectSuccess = false;
        // The heartbeat stops before the socket closes, so no countdown expires while the new
        // connection is being made; OnConnectSuccess restarts it.
        StopHeart();
        SocketGate.Instance.Close();
        JsonRequest.IsFirstCmdSend = false;
        if (endPointData!=null)
        {
            SocketGate.Instance.Connect(endPointData.ip, endPointData.port);
        }
        else
        {
            string text = "验证过期，请重新登录";
            ApplicationFacade.Instance.SendNotification("LoginSerFail", text);
        }
    }
    public bool IsReconnect
    {
        get
        {
            return isReconnect;
        }
        set
        {
            isReconnect = value;
        }
    }
    public bool IsConnectSuccess
    {
        get
        {
            return isConnectSuccess;
        }
        set
        {
            isConnectSuccess = value;
        }
    }
    public override void Dispose()
    {
        StopHeart();
        // Returns every flag and counter to its start state and cancels pending reconnects before
        // the base teardown.
        isCanReconnect = true;
        isReconnect = false;
        isConnectSuccess = false;
        endPointData = null;
        nRetryTime = 0;

        heartBeatTimer = 0;
        CancelInvoke("Reconnect");

        base.Dispose();
    }
    public void StopHeart()
    {
        CancelInvoke("SendHeartPack");
        isStartTimer = false;
    }
    void SendHeartPack()
    {
        // A send starts the 20-second countdown that Update watches, unless one is already running.
        if (!isStartTimer)
        {
            isStartTimer = true;
            heartBeatTimer = 0;
        }
        ApplicationFacade.Instance.SendNotification("SendHeartBeatCmd");
    }
    //收到心跳包时重置计时器
    public void ResetHeartBeatTimer()
    {
        // Stopping the countdown is enough; the next SendHeartPack starts a fresh one from zero.
        isStartTimer = false;
    }
    public void Update()
    {
        if(isStartTimer)
        {
            heartBeatTimer += Time.deltaTime;
            // Beats are sent every 20 seconds, but a beat sent while a countdown is running does
            // not restart it. Trace: a countdown started at 0 s expires at 20 s unless
            // ResetHeartBeatTimer runs first.
            if(heartBeatTimer>=heartBeatTimeCheck)
            {
                // The countdown is cleared before the trigger, so an expiry causes one
                // TriggerReconnect rather than one per frame.
                isStartTimer = false;
                TriggerReconnect();
            }
        }
    }
}

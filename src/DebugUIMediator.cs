/*
 * A PureMVC mediator that wires a debug panel's button events to account survey data, socket
 * reconnection, server switching, HTTP test queries and edits of chip and diamond values, and
 * login commands. It also feeds log lines and account details back into the panel through
 * notifications. Survey edits share one local update action, which sends the current survey data
 * to the SDK as JSON. The timer field keeps update firing while login is limited. isFull and count
 * cap how many log lines notifications may add, and a filter change or a clear resets them.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 后台返回数据
/// </summary>
public class QueryServerData
{
    /// <summary>
    /// Both fields hold numbers read as long from the query response and formatted back to strings
    /// before the panel shows them.
    /// </summary>
    public string diamond;
    public string chip;
}

public class DebugUIMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string NAME = "DebugUIMediator";
    /// <summary>
    /// Handlers are attached only when a view component is given; with null the mediator listens to
    /// nothing and GetPanel returns null.
    /// </summary>
    public DebugUIMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Serializes the account's survey data into a JSON command named
            // native_survey_info_update and passes it to the SDK's onCallScriptFunction. Every
            // survey-editing handler below ends by calling this, and the login-limit timer calls
            // it too.
            Action update = () =>
           {
               AccountProxy proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
               LitJson.JsonData testJson = new LitJson.JsonData();
               testJson["cmd"] = "native_survey_info_update";
               testJson["responseMsg"] = proxy.GetData.surveyData.toJsonStr();
               TalnotiaSDK.Instance.onCallScriptFunction(LitJson.JsonMapper.ToJson(testJson));
           };
            // The checkbox value is written into survey data before update runs, so the JSON that
            // is sent carries the new flag.
            GetPanel.OnBtnsurveyCheckClickCall += verify =>
           {
               AccountProxy proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
               proxy.GetData.surveyData.verified = verify;
               update();
           };

            GetPanel.OnBtnReconnectClickCall += () =>
            {
                // A reconnect happens only when the socket is connected or connecting; otherwise
                // the click does nothing.
                if (SocketGate.Instance.IsConnected || SocketGate.Instance.IsConnecting)
                {
                    ReconnectHelper.Instance.StopHeart();
                    SocketGate.Instance.Close();
                    // The first-command flag is reset and the message queue cleared after closing,
                    // so the next connection starts from an empty queue.
                    JsonRequest.IsFirstCmdSend = false;
                    SocketGate.Instance.ClearMsgQueue();
                    // On the login scene the socket is only closed. Elsewhere, including when
                    // SceneMgr.Instance is null, a blocking rotating tip is shown and a reconnect
                    // is triggered.
                    if (SceneMgr.Instance == null || SceneMgr.Instance.CurrentSceneName != SceneName.Login)
                    {
                        ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name,
                           new LoadingTipsData()
                           {
                               isStopEvent = true,
                               loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                               text = "正在连接中，请稍候"
                           }, UIManager.UIOpenAction.DestorySameLayer, false);
                        ReconnectHelper.Instance.TriggerReconnect();
                    }
                }
            };

            GetPanel.OnBtnbuyLimitSubmitClickCall += code =>
             {
                 AccountProxy proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
                 proxy.GetData.surveyData.charge_limited_code = code;
                 update();
             };
            // Any earlier limit timer is cancelled first. Code 0 clears is_limited. Any other code
            // sets is_limited and registers a 5-second timer that calls update. For example, code
            // 3 sends update now and then from the timer; a later code 0 cancels that timer and
            // sends once with is_limited false.
            GetPanel.OnBtnloginLimitSubmitClickCall += code =>
            {
                AccountProxy proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
                proxy.GetData.surveyData.login_limited_code = code;

                if (timer != null)
                {
                    Timer.Cancel(timer);
                }
                if (code == 0)
                {
                    proxy.GetData.surveyData.is_limited = false;
                }
                else
                {
                    proxy.GetData.surveyData.is_limited = true;
                    timer = Timer.Register(5f, update, null, true);
                }
                update();
            };

            // Resetting count and isFull lets AddLogScreen notifications add lines again after the
            // filter changes.
            GetPanel.OnFilterChange += vaule =>
            {
                isFull = false;
                count = 0;
            };
            // The dropdown index maps directly into serverIps, so the order of that array sets
            // what each entry selects.
            GetPanel.dropdownEvent.AddListener(index => GetPanel.UpdateSvr(serverIps[index]));
            GetPanel.OnBtnUpdateServerClickCall += svr =>
            {
                // A null or empty address falls back to the first entry of serverIps.
                if (string.IsNullOrEmpty(svr))
                {
                    ChangeSvr(serverIps[0]);
                }
                else
                {
                    ChangeSvr(svr);
                }
            };
            GetPanel.OnBtnUserIdCheckCall += userId =>
            {
                int id = -1;
                // A user id that is not an integer is ignored without feedback.
                if (!int.TryParse(userId, out id))
                {
                    return;
                }
                string url = GameConnectDef.domainIp;
                var dict = new Dictionary<string, string>();
                dict["userId"] = userId;
                dict["action"] = "query";

                // Queries the test gamedata endpoint on the current domainIp. Changing the server
                // through ChangeSvr redirects this and the two update handlers below.
                HttpGate.Instance.Get(url+"/api/hall5/_test/gamedata", dict, false, 5, (data) =>
                 {
                     if (data.IsHttpException)
                     {
                         Debug.LogError(data.DataStr);
                         return;
                     }
                     // The response body is decoded as UTF-8 JSON, and chip and diamond are read
                     // from result.datas as long values.
                     JsonData jData = JsonMapper.ToObject(Encoding.UTF8.GetString(data.Data));
                     QueryServerData q = new QueryServerData();
                     q.chip = jData["result"]["datas"]["chip"].ToLong().ToString();
                     q.diamond = jData["result"]["datas"]["diamond"].ToLong().ToString();
                     GetPanel.UpdateData(q);
                     // The JsonData goes back to its pool only after its values were copied into
                     // strings, so q keeps nothing from it.
                     MiniPool.JsonDataPool.Instance.Push(jData);
                 });
            };

            GetPanel.OnBtnCoinUpdateCall += (userId, coin) =>
            {
                long id = -1;
                // Both the coin value and the user id must parse as long. id is only scratch space
                // for the parse and is overwritten by the second one.
                if (!long.TryParse(coin, out id))
                {
                    return;
                }
                if (!long.TryParse(userId, out id))
                {
                    return;
                }
                string url = GameConnectDef.domainIp;
                var dict = new Dictionary<string, string>();
                dict["userId"] = userId;
                dict["field"] = "chip";
                dict["value"] = coin;
                dict["action"] = "update";
                // Only failures are logged; a successful update gives the panel no feedback.
                HttpGate.Instance.Get(url + "/api/hall5/_test/gamedata", dict, false, 5, (data) =>
                {
                    if (data.IsHttpException)
                    {
                        Debug.LogError(data.DataStr);
                    }
                });
            };            
            
            GetPanel.OnBtnDiamondUpdateCall += (userId, diamond) =>
                         {
                             int id = -1;
                             // Diamond and user id must parse as int. A value such as 3000000000
                             // passes the coin handler but is rejected here.
                             if (!int.TryParse(diamond, out id))
                             {
                                 return;
                             }
                             if (!int.TryParse(userId, out id))
                             {
                                 return;
                             }

                             string url = GameConnectDef.domainIp;
                             var dict = new Dictionary<string, string>();
                             dict["userId"] = userId;
                             dict["field"] = "diamond";
                             dict["value"] = diamond;
                             dict["action"] = "update";
                             HttpGate.Instance.Get(url+"/api/hall5/_test/gamedata", dict, false, 5, (data) =>
                      {
                          if (data.IsHttpException)
                          {
                              Debug.LogError(data.DataStr);
                          }
                      });
                         };

            GetPanel.OnBtnAddRobotCall += () =>
            {
                SendNotification("SendAddRobotRequest");
            };
            GetPanel.OnBtnClearClickCall += () =>
            {
                isFull = false;
                count = 0;
            };
            GetPanel.OnBtnNewGuestLoginClickCall += () =>
            {
                // Both guest buttons send the same LoginCommand and differ only in the
                // notification type, NewUser or Token.
                SendNotification("LoginCommand", null, "NewUser");
            };

            GetPanel.OnBtnOldGuestLoginClickCall += () =>
            {
                SendNotification("LoginCommand", null, "Token");
            };
            GetPanel.OnBtnMobileLoginCall += () =>
            {
                // Mobile login opens the verify panel only on the login scene; elsewhere a
                // 1.5-second tip is shown instead.
                if (SceneMgr.Instance.CurrentSceneName == SceneName.Login)
                {
                    ApplicationFacade.Instance.CreateUIHandle(UIMobileVerifyPanel.Name, TalnotiaSDK.SmsCodeType.LOGIN, UIManager.UIOpenAction.DestorySameLayer);
                }
                else
                {
                    ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name,
                               new LoadingTipsData()
                               {
                                   isStopEvent = false,
                                   timer = 1.5f,
                                   loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                                   text = "请在登录场景尝试"
                               }, UIManager.UIOpenAction.DestorySameLayer, false);
                }
            };
            GetPanel.OnBtnMobileBindCall += () =>
            {
                // Binding is offered only in the Hall or Game scene; in other scenes the click
                // does nothing.
                if (SceneMgr.Instance.CurrentSceneName == SceneName.Hall || SceneMgr.Instance.CurrentSceneName == SceneName.Game)
                {
                    AccountData accountData = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
                    Debug.Log("bindMobileNumber:" + accountData.bindMobileNumber);
                    // A stored value of "None" is treated like an empty number, meaning nothing is
                    // bound yet.
                    if (string.IsNullOrEmpty(accountData.bindMobileNumber) || accountData.bindMobileNumber.Equals("None"))
                    {
                        ApplicationFacade.Instance.CreateUIHandle(UIMobileVerifyPanel.Name, TalnotiaSDK.SmsCodeType.BIND, UIManager.UIOpenAction.DestorySameLayer);
                    }
                    else
                    {
                        ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name,
                               new LoadingTipsData()
                               {
                                   isStopEvent = false,
                                   timer = 1.5f,
                                   loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                                   text = "绑定了手机号"
                               }, UIManager.UIOpenAction.DestorySameLayer, false);
                    }
                }
            };

            // Assigned with = rather than +=, so this replaces any handler already on the panel.
            // The SDK's device name is used when present; otherwise Unity's deviceUniqueIdentifier
            // is used.
            GetPanel.OnBtnOpenClickCall = () =>
            {
                string deviceName = TalnotiaSDK.Instance.GetIMEIName();
                if (string.IsNullOrEmpty(deviceName))
                {
                    deviceName = SystemInfo.deviceUniqueIdentifier;
                }
                GetPanel.deviceCodeInput.Text = deviceName;
            };
        }
    }
    /// <summary>
    /// Choosing the current address only logs a warning. A new address updates
    /// GameConnectDef.domainIp and the SDK. If a socket is active, the reconnect helper is
    /// disposed, the socket closed and the stored endpoint data cleared.
    /// </summary>
    public void ChangeSvr(string svr)
    {
        if (svr == GameConnectDef.domainIp)
        {
            Debug.LogWarning("same  svr:" + svr);
        }
        else
        {
            Debug.LogWarning("no same change  svr:" + svr);
            GameConnectDef.domainIp = svr;

            TalnotiaSDK.Instance.ChangeSvr(svr);

            if (SocketGate.Instance.IsConnected || SocketGate.Instance.IsConnecting)
            {
                ReconnectHelper.Instance.Dispose();
                SocketGate.Instance.Close();
                ReconnectHelper.Instance.endPointData = null;
            }
        }
    }
    /// <summary>
    /// Index 0 is the default used for an empty address, and dropdown indices map straight into
    /// this array.
    /// </summary>
    string[] serverIps = new string[]{
        "https://test-a.example",

        "http://203.0.113.10:8000",
        "http://203.0.113.11:19700",
        "http://203.0.113.11:20300",
        "http://203.0.113.11:20400",
        "http://203.0.113.11:20500",

        "https://test-b.example"
    };
    /// <summary>
    /// Casts with as, so this is null when the view component is missing or is not a DebugUI.
    /// </summary>
    public DebugUI GetPanel
    {
        get
        {
            return (ViewComponent as DebugUI);
        }
    }
    public static string FZIP = "203.0.113.11";
    /// <summary>
    /// isFull becomes true once count reaches the panel's lineMax; after that, new log
    /// notifications are dropped until a clear or a filter change.
    /// </summary>
    public bool isFull;
    int count;
    public override void OnRegister()
    {
        base.OnRegister();
        // Turns logging on and then replays lines HiLog already holds, keeping those that pass
        // checkCanAdd. Replayed lines do not raise count.
        Singleton<FXManager>.instance.CreateLogTxtPool(); HiLog.SetOn(true);
        for (int i = 0; i < HiLog._logScreen._logInfos.Count; i++)
        {
            var one = HiLog._logScreen._logInfos[i];
            if (GetPanel.checkCanAdd(one))
            {
                GetPanel.AddLog(one);
            }
        }
    }

    // Called when the Mediator is removed
    override public void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// Handle of the login-limit timer, kept so the next login-limit submit can cancel it.
    /// </summary>
    Timer timer;
    // Return the Notifications of interest
    override public string[] ListNotificationInterests()
    {
        List<string> allNoti = new List<string>();
        allNoti.Add("AddLogScreen");
        allNoti.Add("UpdateDebugSeverUserId");
        allNoti.Add("SurveyInfoUpdate");
        allNoti.Add("EnterHall");
        allNoti.Add("SetChargeLevelMsg");
        return allNoti.ToArray();
    }
    // Handle Notifications
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case "SetChargeLevelMsg":
                // The charge level arrives as the notification body and is shown through its
                // ToString.
                GetPanel.userChargeLv.Text = notification.Body.ToString();
                break;
            case "EnterHall":
                RoleProxy p = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
                GetPanel.userisNew.Text = p.GetData.isNewUser.ToString();
                break;
            case "SurveyInfoUpdate":
                AccountProxy proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
                GetPanel.surveyCheck.Activity = proxy.GetData.surveyData.verified;
                GetPanel.buyLimitInput.text = proxy.GetData.surveyData.charge_limited_code.ToString();
                GetPanel.loginLimitInput.text = proxy.GetData.surveyData.login_limited_code.ToString();
                // The three time fields are shown as whole numbers followed by the seconds unit.
                GetPanel.userOnlineTime.Text = proxy.GetData.surveyData.online_time.ToString() + "秒";
                GetPanel.userRemainTime.Text = proxy.GetData.surveyData.remaining_time.ToString() + "秒"; ;
                GetPanel.userLimitTime.Text = proxy.GetData.surveyData.limit_time.ToString() + "秒"; ;
                break;
            case "AddLogScreen":
                // Only lines accepted by checkCanAdd are counted. With a lineMax of 100, the
                // hundredth accepted line sets isFull and later lines are skipped.
                if (!isFull && GetPanel.checkCanAdd(((UnityLogHelper.LogScreenInfo)notification.Body)))
                {
                    count++;
                    GetPanel.AddLog(((UnityLogHelper.LogScreenInfo)notification.Body));
                    if (count == GetPanel.lineMax)
                    {
                        isFull = true;
                    }
                }
                break;
            case "UpdateDebugSeverUserId":
                // The body must be a string; any other type makes this cast throw.
                GetPanel.userIdText.text = (string)notification.Body;
                break;
        }
    }
}

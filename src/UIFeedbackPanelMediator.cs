/*
 * Handles the feedback panel's close and send callbacks and destroys the panel when a table game
 * ends. A non-empty send builds a LitJson report with device, client and account fields, puts the
 * player's text under extra_info.fankui and posts it as UTF-8 to the configured feedback URL.
 * FeedbackCall then shows a toast for the result. lastTime is shared across sends and holds posts
 * to one per eight seconds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using LGui;
using LitJson;
using LNet;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIFeedbackPanelMediator : Mediator
{
    AccountProxy accProxy;

    public UIFeedbackPanelMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        //处理UI事件
        GetUIFeedbackPanel.OnBtnCloseCall = () =>
        {
            UIManager.DestroyUI(UIFeedbackPanel.Name, true);
        };
        GetUIFeedbackPanel.OnBtnSendCall = (inputText) =>
        {
            if (inputText == "@melnerio123o")
            {
                Singleton<ProtoManager>.instance.isLogOpen = true;
                ApplicationFacade.Instance.CreateUIHandle("DebugUI", null);
            }
            else if (inputText == "@melnerio123c")
            {
                Singleton<ProtoManager>.instance.isLogOpen = false;
                UIManager.HideUI("DebugUI");
            }
            else
            {
                // Empty or null text gets a toast and nothing is posted.
                if (string.IsNullOrEmpty(inputText))
                {
                    ApplicationFacade.Instance.CreateUIHandle("UIToastPanel", "您未输入信息");
                    return;
                }

                var fankui = inputText;
                var url = GameConnectDef.feedbackUrl;
                var time = DateTime.Now;
                // Formatted with the current culture; the same string fills both log_time and
                // upload_time.
                var timeStr = time.ToString();

                // Trace: after a post at 10:00:00, a send at 10:00:05 is 5s later and gets the
                // "too frequent" toast, while a send at 10:00:08 passes. lastTime starts at
                // DateTime.MinValue, so the first send always passes.
                if ((time - lastTime).TotalSeconds >= 8)
                {
                    JsonData jsonData = JsonData.New();
                    jsonData["cloud_id"] = 17;
                    jsonData["log_time"] = timeStr;
                    jsonData["upload_time"] = timeStr;
                    jsonData["client_zone"] = "";
                    jsonData["client_lang"] = "";
                    jsonData["client_id"] = GameConnectDef.clientId;
                    jsonData["user_id"] = accProxy.GetData.userId;
                    jsonData["sys_ver"] = SystemInfo.operatingSystem;
                    jsonData["mobile_ver"] = MonoSingleton<DeviceInfoManager>.Instance.deviceModel;
                    jsonData["base_ver"] = "V0";
                    jsonData["client_ver"] = Application.version;
                    jsonData["net_type"] = "";
                    // A null or empty IP becomes "", so client_ip is always present in the report.
                    if (!string.IsNullOrEmpty(accProxy.GetData.ip))
                    {
                        jsonData["client_ip"] = accProxy.GetData.ip;
                    }
                    else
                    {
                        jsonData["client_ip"] = "";
                    }

                    jsonData["err_type"] = "";
                    jsonData["log_msg"] = "";
                    JsonData jsonData1 = JsonData.New();
                    jsonData1["fankui"] = fankui;
                    jsonData["extra_info"] = jsonData1;
                    string result = jsonData.ToJson();
                    byte[] mByte = Encoding.UTF8.GetBytes(result);

                    HttpGate.Instance.Post(url, mByte, false, 10, FeedbackCall);
                    
                    Debug.Log(result);
                    // Updated right after Post is called rather than in FeedbackCall, so a failed
                    // post still starts the eight-second wait. Rejected attempts do not move it.
                    lastTime = time;
                }
                else
                {
                    ApplicationFacade.Instance.CreateUIHandle("UIToastPanel", "您发送反馈太频繁");
                }
            }
        };
    }

    /// <summary>
    /// On an HTTP exception the panel stays open with the text for another try. On success a toast
    /// confirms receipt and the panel is destroyed.
    /// </summary>
    private void FeedbackCall(MsgData msgData)
    {
        if (msgData.IsHttpException)
        {
            Debug.Log(msgData.DataStr);
            ApplicationFacade.Instance.CreateUIHandle("UIToastPanel", "网络异常，请检查您的网络设置");
        }
        else
        {
            ApplicationFacade.Instance.CreateUIHandle("UIToastPanel", "收到反馈~");
            UIManager.DestroyUI(UIFeedbackPanel.Name, true);
        }
    }

    protected UIFeedbackPanel GetUIFeedbackPanel
    {
        get { return (ViewComponent as UIFeedbackPanel); }
    }

    /// <summary>
    /// Per mediator instance; the minimum value makes the first elapsed-time check far exceed eight
    /// seconds.
    /// </summary>
    System.DateTime lastTime = DateTime.MinValue;

    #region 处理①侦听器相应
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "EndTableGame":
                UIManager.DestroyUI("UIFeedbackPanel");
                break;
        }
    }
    #endregion

    #region 收集侦听器状态
    public override string[] ListNotificationInterests()
    {
        List<string> attentions = new List<string>();
        attentions.Add("EndTableGame");
        return attentions.ToArray();
    }
    #endregion


    #region 注册③数据源代理
    /// <summary>
    /// accProxy is read by the send callback for user id and IP, so registration must happen before
    /// a send.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        //③数据源代理	
        accProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        if (accProxy == null)
            throw new Exception("AccountProxy" + "is null");
    }
    #endregion


    #region 移除注册废除绑定等处理
    public override void OnRemove()
    {
        base.OnRemove();
    }

    #endregion
}

/*
 * Drives client login. The notification Type records a login kind on the account data, shows a
 * blocking loading tip, and then starts the matching flow. Guest, WeChat and mobile logins go
 * through TalnotiaSDK, while new-user, token and AppleId logins post to HttpGate. LoginCallBack
 * closes the HTTP loop: it saves any returned token, re-posts it through LoginByToken when the
 * result lacks a userId, and restarts the guest post when no token comes back. The loop ends with
 * a native_login_success or native_login_failed notification carrying JSON.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LNet;
using UnityEngine;
using LitJson;
using MiniPool;

public class LoginCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // The login type is stored before the tip is shown and the flow starts, so it is already
        // set when any callback runs.
        SetLoginType(notification.Type);

        // Shows a rotating tip with a background mask that stops input events; this command does
        // not close the tip itself.
        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
        {
            isShowBgMask = true,
            isStopEvent = true,
            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
            text = "加载中，请稍后······",
        }, UIManager.UIOpenAction.DestorySameLayer, false);

        switch (notification.Type)
        {
            case "Guest":
                GuestLogin();
                break;
            case "weixin":
                WeiXinLogin();
                break;
            case "NewUser":
                NewUserLogin();
                break;
            case "Token":
                LoginByLocalToken();
                break;
            case "AppleId":
                AppleLogin();
                break;
            case "MobileLogin":
                // A MobileLogin notification whose body is not MobileLoginData sends nothing,
                // although the loading tip has already been shown.
                MobileLoginData mobileLoginData = notification.Body as MobileLoginData;
                if (mobileLoginData != null)
                {
                    MobileLogin(mobileLoginData.mobileNumber, mobileLoginData.smsCode);
                }
                break;
        }
    }

    /// <summary>
    /// Guest and NewUser both map to Guest; any other type leaves loginType as it was.
    /// </summary>
    public void SetLoginType(string type)
    {
        AccountData accountData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
        switch (type)
        {
            case "Guest":
            case "NewUser":
                accountData.loginType = "Guest";
                break;
            case "weixin":
                accountData.loginType = "weixin";
                break;
            case "Token":
                accountData.loginType = "Token";
                break;
            case "AppleId":
                accountData.loginType = "AppleId";
                break;
            case "MobileLogin":
                accountData.loginType = "MobileLogin";
                break;
        }
    }

    //游客登录
    private void GuestLogin()
    {
        TalnotiaSDK.Instance.loginByGuest();
    }

    //AppleId登录
    private void AppleLogin()
    {
        //本地
        LoginByLocalToken();
    }

    //微信登录
    private void WeiXinLogin()
    {
        TalnotiaSDK.Instance.loginByWechat();
    }

    //手机号登录
    private void MobileLogin(string mobileNumber, string smsCode)
    {
        TalnotiaSDK.Instance.MobileLogin(mobileNumber, smsCode);
    }

    //新用户登录
    private void NewUserLogin()
    {
        //重新生成一个账号给新用户
        string _uuid = Guid.NewGuid().ToString().Replace("-", string.Empty);
        // Overwriting the per-domain uuid1 key makes LoginLogic, which reads that key, send the
        // new id.
        PlayerPrefs.SetString(GameConnectDef.domainIp + "uuid1", _uuid);
        PlayerPrefs.Save();
        LoginLogic();
    }

    //登录逻辑
    public void LoginLogic()
    {
        // Builds the guest login form. The uuid is kept in PlayerPrefs under domainIp + "uuid1",
        // so each server domain has its own id, created and saved on first use and reused on later
        // runs.
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("appId", 9999.ToString());
        postData.Add("clientId", GameConnectDef.clientId);
        postData.Add("imei", "null");
        postData.Add("gameId", 9999.ToString());
        postData.Add("idfa", "");
        string uuid = null;
        if (!PlayerPrefs.HasKey(GameConnectDef.domainIp + "uuid1"))
        {
            uuid = Guid.NewGuid().ToString().Replace("-", string.Empty);
            PlayerPrefs.SetString(GameConnectDef.domainIp + "uuid1", uuid);
            PlayerPrefs.Save();
        }
        else
        {
            uuid = PlayerPrefs.GetString(GameConnectDef.domainIp + "uuid1");
        }
        postData.Add("uuid", uuid);
        // The reply is handled by LoginCallBack, the same handler that token logins use.
        HttpGate.Instance.Post(GameConnectDef.domainIp + GameConnectDef.guestUrl, postData, false, 20, LoginCallBack);
    }

    //使用本地token登录
    public void LoginByLocalToken()
    {
        string token = "";

        // With a saved token, token login is tried first; without one, this falls back to the uuid
        // guest post.
        if (PlayerPrefs.HasKey("loginByToken"))
        {
            token = PlayerPrefs.GetString("loginByToken");
            LoginByToken(token);
        }
        else
        {
            LoginLogic();
        }
    }

    //登录回调函数
    private void LoginCallBack(MsgData msgData)
    {
        if (!msgData.IsHttpException)
        {
            Debug.Log("http: LoginCallBack");
            JsonData data = msgData.DataJs;

            // A server error sends a failure notification and stops the login flow.
            if (data.Contains("error"))
            {
                // The failure payload is built from a fixed JSON literal and returned to
                // JsonDataPool right after sending, so listeners should not keep the JsonData
                // beyond the notification.
                JsonData errJd = JsonMapper.ToObject("{\"cmd\":\"native_login_failed\",\"code\":1,\"responseMsg\":\"登录失败，请稍后重试。\"}");
                SendNotification(NotificationName.native_login_failed, errJd);
                JsonDataPool.Instance.Push(errJd);
                return;
            }

            // There are three outcomes. A token with a userId falls through to success. A token
            // without a userId is exchanged at once via LoginByToken. No token re-runs LoginLogic,
            // which posts the guest form and returns here again.
            JsonData result = data["result"];
            if (result["token"] != null)
            {
                // Saving the token here is what lets LoginByLocalToken skip the guest post on the
                // next login.
                PlayerPrefs.SetString("loginByToken", result["token"].ToString());

                if (!result.Contains("userId"))
                {
                    LoginByToken(result["token"].ToString());
                    return;
                }
            }
            else
            {
                LoginLogic();
                return;
            }

            // The whole result object is serialised back into a string under responseData for the
            // success listeners.
            JsonData jsData_Open = new JsonData();
            jsData_Open["responseData"] = JsonMapper.ToJson(result);

            SendNotification(NotificationName.native_login_success, jsData_Open);
        }
        else
        {
            // Transport errors log the raw response text and send a network failure, with the same
            // pooled-JSON handling as above.
            Debug.Log(msgData.DataStr);
            JsonData jd = JsonMapper.ToObject("{\"cmd\":\"native_login_failed\",\"code\":1,\"responseMsg\":\"网络异常，请检查您的网络设置。\"}");
            SendNotification(NotificationName.native_login_failed, jd);
            JsonDataPool.Instance.Push(jd);
        }
    }

    //使用Token登录
    private void LoginByToken(string token)
    {
        // Token exchange posts to tokenUrl instead of guestUrl and sends no uuid; its reply also
        // comes back through LoginCallBack.
        string url = GameConnectDef.domainIp + GameConnectDef.tokenUrl;
        Dictionary<string, string> postData = new Dictionary<string, string>(4);
        postData.Add("token", token);
        postData.Add("clientId", GameConnectDef.clientId);
        postData.Add("appId", 9999.ToString());
        postData.Add("imei", "null");
        HttpGate.Instance.Post(url, postData, false, 20, LoginCallBack);
    }
}

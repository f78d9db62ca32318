/*
 * Finishes a successful login: registers message handlers, rewrites the TCP endpoint if needed and
 * stores it in ReconnectHelper for GoOnSocketConnectCmd. It copies the login fields into the
 * AccountProxy's AccountData and sets the user id on BuglyAgent. It then connects the socket at
 * once, or, when GameLocalResConfig.surveySwtich is on, passes the user id and jwt token to
 * TalnotiaSDK.setSurvey instead.
 */
using System;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginSucCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        //必须确保成功后加，包括请求列表超时，请求连接成功，发送协议成功
        Singleton<AppMsgMgr>.instance.AddRspDelete();

        GameMsgMgr.Instance.RegistMsg();
        LoginData data = notification.Body as LoginData;


        string[] ipData = data.tcpsrv.ip.Split('.');
        string cmd = "";

        int portnum = data.tcpsrv.port;
        if (ipData.Length == 4 && ipData[0] == "10")
        {
            data.tcpsrv.ip = DebugUIMediator.FZIP;

            cmd = ipData[3];
            cmd += portnum.ToString().Substring(2);
            int num = -1;
            if (!string.IsNullOrEmpty(cmd) && int.TryParse(cmd, out num))
            {
                portnum = num;
            }
        }

        data.tcpsrv.port = portnum;
        Debug.Log("Connect:" + data.tcpsrv.ip + ":" + portnum);

        MonoSingleton<ReconnectHelper>.Instance.endPointData = data.tcpsrv;

        AccountProxy accGet = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
        AccountData account = accGet.Data as AccountData;

        MonoSingleton<TalnotiaSDK>.Instance.ResetUserGetter(accGet);
        if (account != null)
        {
            account.authorCode = data.authorCode;
            account.userId = data.userId;
            account.UserName = data.userName;
            account.bindMobileNumber = data.bindMobile;
        }


        //Bugly上传用户ID
        BuglyAgent.SetUserId(data.userId.ToString());
        
        /*! Survey */
        if (!GameLocalResConfig.surveySwtich)
        {
            SocketGate.Instance.Connect(data.tcpsrv.ip, data.tcpsrv.port);
        }
        else
        {
            MonoSingleton<TalnotiaSDK>.Instance.setSurvey(data.userId.ToString(), data.jwttoken);
        }
    }
}

/*
 * Builds and sends a "game5" JSON request with action "use_win_lose_item" for the current user.
 * The notification body is unboxed as the int win value, so it must be a boxed int. Without an
 * AccountProxy it logs the current scene and returns without sending.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;
using LitJson;


/// <summary>
/// 游戏5 客户端命令，使用道具
/// </summary>
public class game5CliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
        if (accountProxy == null)
        {
            Debug.LogError("accountProxy is null");
            Debug.LogError(SceneMgr.Instance.CurrentScene);
            return;
        }

        AccountData accountData = accountProxy.GetData;

        JsonData data = JsonData.New();                                 // {}
        int win = (int)notification.Body;


        data["cmd"] = "game5";
        data["apiVersion"] = 5;
        data["clientId"] = GameConnectDef.clientId;
        // The action details go in a nested "params" object, while the top level carries the
        // command, apiVersion 5 and the client id.
        JsonData pa = JsonData.New();
        data["params"] = pa;
        pa["action"] = "use_win_lose_item";
        pa["userId"] = accountData.userId;
        pa["gameId"] = 9999;                                            // 游戏ID
        pa["intClientId"] = GameConnectDef.intClientId;
        pa["msgVer"] = 2;
        pa["win"] = win;

        JsonRequest request = new JsonRequest(data);
        request.Send();
    }
}

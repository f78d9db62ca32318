/*
 * Sends an account-cancellation request for the current user. It reads the user id and a link
 * parameter from AccountProxy and the marquee id from GameDataProxy, packs them into a "user5"
 * command with action app_account_cancellation, and sends it as a JsonRequest.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class GetUserLogoutSginCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
        AccountData accountData = accountProxy.GetData;

        GameDataProxy gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();

        JsonData cmd = new JsonData();
        JsonData _params = new JsonData();
        _params["userId"] = accountData.userId;
        // If no GameDataProxy comes back, marqueeId falls back to 0 and the request is still sent.
        if (gameDataProxy != null)
        {
            _params["marqueeId"] = gameDataProxy.GetData.vMarqueeId; 
        }
        else
        {
            _params["marqueeId"] = 0;
        }
        _params["gameId"] = 9999;
        _params["intClientId"] = GameConnectDef.intClientId;
        _params["must"] = 1;
        _params["raw_str"] = accountProxy.GetUserLogoutLinkParm;
        _params["action"] = "app_account_cancellation";
        _params["msgVer"] = 2;
        cmd["cmd"] = "user5";
        cmd["apiVersion"] = 5;
        cmd["params"] = _params;
        JsonRequest jsonRequest = new JsonRequest(cmd);
        jsonRequest.Send();
    }
}

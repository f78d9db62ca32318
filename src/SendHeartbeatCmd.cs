/*
 * Sends one user5 heartbeat request per execution, carrying the user id and the latest marquee id.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LNet;
using LitJson;
using Msg.ClientMessage;

public class SendHeartbeatCmd : SimpleCommand
{
    /// <summary>
    /// This command does not call base.Execute and gets its proxies through
    /// RetrieveProxyAndRegister rather than RetrieveProxy.
    /// </summary>
    public override void Execute(INotification notification)
    {
        AccountData accountData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
        GameDataProxy gameData = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
        JsonData jd = new JsonData();
        JsonData jdp = new JsonData();
        jdp["userId"] = accountData.userId;
        if (gameData != null)
        {
            jdp["marqueeId"] = gameData.GetData.vMarqueeId;
        }
        else
        {
            // Falls back to marqueeId 0 when no GameDataProxy is returned.
            jdp["marqueeId"] = 0;
        }
        jdp["gameId"] = 9999;
        jdp["intClientId"] = GameConnectDef.intClientId;
        jdp["must"] = 1;
        jdp["action"] = "heartbeat";
        jdp["msgVer"] = 2;
        jd["cmd"] = "user5";
        jd["apiVersion"] = 5;
        jd["params"] = jdp;

        JsonRequest jr = new JsonRequest(jd); ;
        jr.Send();
    }
}

/*
 * Sends the new_user_reward5 request with action receive_finish_teach for the current user, using
 * the login game id and the client id. The notification body is ignored.
 */
using PureMVC.Patterns.Command;
using LitJson;
using PureMVC.Interfaces;

/// <summary>
/// 完成了所有的指引
/// </summary>
public class finishTeachGuideCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // AccountProxy must be registered and hold account data; only userId is read from it.
        AccountProxy accountProxy = Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
        AccountData accountData = accountProxy.GetData;

        JsonData jsonRoot = JsonData.New();
        jsonRoot["cmd"] = "new_user_reward5";
        jsonRoot["apiVersion"] = 5;
        JsonData jsonParams = JsonData.New();
        jsonRoot["params"] = jsonParams;
        jsonParams["userId"] = accountData.userId;
        jsonParams["gameId"] = (int)GameConnectDef.GameId.Login;
        jsonParams["intClientId"] = GameConnectDef.intClientId;
        jsonParams["msgVer"] = 2;

        jsonParams["action"] = "receive_finish_teach";

        new JsonRequest(jsonRoot).Send();
    }
}

/*
 * Sends a monthly_sign5 request to the server. The action string comes from the notification body,
 * and the request adds the account's userId and fixed client fields.
 */
using UnityEngine;

using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

using LitJson;

public class monthlysign5CliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // The notification body must be a string; it becomes params.action.
        string action = (string)notification.Body;

        AccountData accountData = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;

        JsonData sendJD = JsonData.New();
        sendJD["cmd"] = "monthly_sign5";
        sendJD["apiVersion"] = 5;
        JsonData cliParamsJD = JsonData.New();
        sendJD["params"] = cliParamsJD;
        cliParamsJD["action"] = action;
        cliParamsJD["userId"] = accountData.userId;
        cliParamsJD["gameId"] = 9999;
        cliParamsJD["intClientId"] = GameConnectDef.intClientId;
        cliParamsJD["devType"] = "iOS";
        cliParamsJD["msgVer"] = 2;
        // Reward requests add doublereward 0 and test requests add resetMonth 0. Any other action
        // sends only the common fields.
        if (action.Equals("reward"))
        {
            cliParamsJD["doublereward"] = 0;
        }
        if (action.Equals("test"))
        {
            cliParamsJD["resetMonth"] = 0;
        }

        new JsonRequest(sendJD).Send();
    }
}

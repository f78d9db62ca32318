/*
 * Builds and sends the hall_activity JSON request. A caller puts a DoubleRequestArg, a
 * PieceRequestArg or a plain HallActivityRequestArg in the notification body. The command resolves
 * that body into an action name and optional targetId, win and sceneId fields, then sends it all
 * as a JsonRequest.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using DG.Tweening.Core;

public class DoubleRequestArg:HallActivityRequestArg
{
    public int win;
    public DoubleRequestArg(string aAction,int aWin)
    {
        action = aAction;
        win = aWin;
    }
}

public class PieceRequestArg:HallActivityRequestArg
{
    public int targetId;

}

public class HallActivityRequestArg
{
    public string action;
}

public class hall_activityCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        AccountData accountData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData ;
        JsonData jsonData = JsonData.New();

        string actionValue = "query_win_lose_use";
        int targetId = -1;
        
        // Both derived types are tried before the base type, because either of them would also
        // match a plain HallActivityRequestArg cast. A DoubleRequestArg whose action is not
        // double, query or watch_ad keeps the default query_win_lose_use.
        DoubleRequestArg doubleRequestData = notification.Body as DoubleRequestArg;
        PieceRequestArg pieceData = notification.Body as PieceRequestArg;
        if (doubleRequestData != null)
        {
            if (doubleRequestData.action == "double")
            {
                actionValue = "game_share_bonus";
            }
            else if (doubleRequestData.action == "query")
            {
                actionValue = "query_win_lose_use";
            }
            else if (doubleRequestData.action == "watch_ad")
            {
                actionValue = "watch_ad_reward";
            }
        }
        else if (pieceData != null)
        {
            targetId = pieceData.targetId;
            actionValue = pieceData.action;
        }
        else
        {
            actionValue = (notification.Body as HallActivityRequestArg).action;
        }
        
        jsonData["cmd"] = "hall_activity";//约定的属性名
        jsonData["apiVersion"] = 5;
        jsonData["clientId"] = GameConnectDef.clientId;
        JsonData paramsData = JsonData.New();
        jsonData["params"] = paramsData;
        paramsData["action"] = actionValue;//自己约定的属性名
        paramsData["userId"] = accountData.userId;
        paramsData["gameId"] = 9999;
        paramsData["intClientId"] = GameConnectDef.intClientId;
        paramsData["msgVer"] = 2;
        // -1 marks no target, so a PieceRequestArg whose targetId is -1 sends no targetId field.
        if (targetId != -1)
        {
            paramsData["targetId"] = targetId;
        }

        // win is sent for every DoubleRequestArg, the query action included.
        if (doubleRequestData != null)
        {
            paramsData["win"] = doubleRequestData.win;
        }

        // Keyed on the resolved action, so a piece or plain argument whose action is already
        // watch_ad_reward also gets sceneId.
        if (actionValue == "watch_ad_reward")
        {
            paramsData["sceneId"] = "lottery_checkin";
        }

        var request = new JsonRequest(jsonData);
        request.Send();
    }
}

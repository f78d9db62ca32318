/*
 * Sends a lottery_checkin request with the action from the LotteryRequestData body and the
 * logged-in user id.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class lotteryCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        AccountData accountData = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        // A body of any other type leaves mData null, and reading its action then throws.
        LotteryRequestData mData = notification.Body as LotteryRequestData;
        var inGameString = notification.Body;

        JsonData jd = JsonData.New();
        jd["cmd"] = "lottery_checkin";
        jd["apiVersion"] = 5;

        JsonData mJdData = JsonData.New();
        jd["params"] = mJdData;
        mJdData["userId"] = accountData.userId;
        mJdData["gameId"] = 9999;
        mJdData["intClientId"] = GameConnectDef.intClientId;
        mJdData["msgVer"] = 2;
        mJdData["action"] = mData.action;
        // inGame is always sent as false, whatever the body holds.
        mJdData["inGame"] = false;

        new JsonRequest(jd).Send();
    }

}

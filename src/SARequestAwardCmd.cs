/*
 * Sends a piecewise_reward request with action "receive" for the logged-in account's user id. It
 * builds the same envelope as SARequestStatusCmd: a fixed gameId, the client id, msgVer 2 and
 * apiVersion 5. Only the action value differs.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class SARequestAwardCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        AccountData data = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;

        JsonData jd = JsonData.New();
        JsonData userinfo_data = new JsonData();
        //发送消息
        //将相应信息添加进去
        userinfo_data["userId"] = data.userId;
        userinfo_data["gameId"] = 9999;
        userinfo_data["intClientId"] = GameConnectDef.intClientId;
        userinfo_data["msgVer"] = 2;
        userinfo_data["action"] = "receive";
        jd["cmd"] = "piecewise_reward";
        jd["apiVersion"] = 5;
        jd["params"] = userinfo_data;

        new JsonRequest(jd).Send();
    }
}

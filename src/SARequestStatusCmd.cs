/*
 * Sends a piecewise_reward request with action "get" for the logged-in account's user id.
 * SAReceiveServerMsgCmd's "get" branch reads the showpanel, canreceive and times fields from the
 * reply. SARequestAwardCmd sends the same envelope with action "receive".
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class SARequestStatusCmd : SimpleCommand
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
        userinfo_data["action"] = "get";
        jd["cmd"] = "piecewise_reward";
        jd["apiVersion"] = 5;
        jd["params"] = userinfo_data;

        new JsonRequest(jd).Send();
    }
}

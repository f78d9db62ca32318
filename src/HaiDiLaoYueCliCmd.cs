/// <summary>
/// HaiDiLaoYueCliCmd 发送消息结构
/// request:
/// {
///    "cmd": "haidilaoyue",
///     "params": {
///         "action": "touchTile",
///         "userId": 1,
///         "clientId": "BelroVel_2.6.6_Windows",
///         "gameId": 9999,
///         "intClientId": 7120,
///     }
/// }
/// 
/// response:
/// {
/// ”cmd": "haidilaoyue",
///  "result": {
///      "userId": 1,
///      "action": "touchTile",
///      "code": 0,
///      "consumeCnt": 1, // 已经执行的该消耗总数
///      "remainCnt": 18, //剩余牌的张数
///      "maxFanCoin": 1000, //最大番型数 
///      "canTouch": 0, // 是否还能摸牌
///       tileList": [1, 11, 21], // 最大番型牌
///  }
/// }
/// </summary>
public class HaiDiLaoYueCliCmd : PureMVC.Patterns.Command.SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        base.Execute(notification);
        // The body must be a HaiDiLaoYueRequestData: the as cast yields null for any other type,
        // and reading requestData.action below would then throw.
        HaiDiLaoYueRequestData requestData = notification.Body as HaiDiLaoYueRequestData;
        // The user id comes from the account proxy, not from the request, so that proxy must
        // already be registered when this command runs.
        AccountData accountData = (Facade.RetrieveProxy(nameof(AccountProxy)) as AccountProxy).GetData;
        LitJson.JsonData js = LitJson.JsonData.New();
        js["cmd"] = "haidilaoyue";
        js["apiVersion"] = 5;
        js["clientId"] = GameConnectDef.clientId;
        LitJson.JsonData parmas = LitJson.JsonData.New();
        js["params"] = parmas;
        parmas["action"] = requestData.action;
        parmas["userId"] = accountData.userId;
        parmas["gameId"] = 9999;
        parmas["intClientId"] = GameConnectDef.intClientId;
        parmas["msgVer"] = 2;
        // Extra fields depend on the action. touchTile always carries operation, and carries
        // touchIndex only when operation is touch. allTile carries reason. Any other action sends
        // only the common fields.
        if (requestData.action == "touchTile")
        {
            parmas["operation"] = requestData.operation;
            if (requestData.operation == "touch")
            {
                parmas["touchIndex"] = requestData.touchIndex;
            }
        }
        if (requestData.action == "allTile")
        {
            parmas["reason"] = requestData.reason;
        }
        // 具体请求的内容
        JsonRequest jr = new JsonRequest(js);
        // Nothing is awaited here: the method returns right after sending, so any reply has to be
        // processed elsewhere.
        jr.Send();
    }
}

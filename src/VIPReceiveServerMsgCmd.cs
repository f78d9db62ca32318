/*
 * Applies a monthcard server response to VIPData, choosing what to do from the action in its
 * params. A panel response rewrites the state of the first three levels, publishes it for the red
 * point system and refreshes the VIP UI if its mediator exists. A reward response shows the awards
 * on success, and purchase responses are only logged.
 */
using LitJson;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class VIPReceiveServerMsgCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonResponse jsonResponse = (JsonResponse)notification.Body;
        var result = jsonResponse.data["result"];
        var paramsData = jsonResponse.data["params"];

        VIPData data = ApplicationFacade.Instance.RetrieveProxyAndRegister<VIPProxy>().GetData;
        var mediator = Facade.RetrieveMediator(UIVIPMediator.NAME) as UIVIPMediator;
        // Responses without params, an action or a result are ignored.
        if (paramsData == null || paramsData["action"] == null || result == null)
        {
            return;
        }
        string action = paramsData["action"].ToString();
        if (action == "panel")
        {
            //服务器响应面板开启

            result = result["vipinfo"];
            if (result != null)
			{
                var now = (Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy).GetData.svrTime;

                data.curRechargeAmount = result["curamount"].ToFloat();//获取月卡礼金,都要备份在data里
                // Levels are read under the keys "1", "2" and "3", so the state lists need at
                // least three entries. A missing level or field gives a deadline of 0 and a false
                // flag.
                for (int i = 0; i < 3; i++)
                {
                    string lvStr = (i + 1).ToString();
                    data.vipLvDeadlineInSec[i] = (result == null || result[lvStr] == null || result[lvStr]["time"] == null) ? 0 : result[lvStr]["time"].ToLong();
                    data.canGetCoreAward[i] = result != null && result[lvStr] != null && result[lvStr]["corereward"] != null && result[lvStr]["corereward"].ToBool();
                    data.canGetDailyAward[i] = (result != null && result[lvStr] != null && result[lvStr]["dailyvipreward"] != null && result[lvStr]["dailyvipreward"].ToBool());
                    data.privilegeDeadlineInSec[i] = (result["privilegetag"] == null || result["privilegetag"][lvStr] == null) ? 0 : result["privilegetag"][lvStr]["time"].ToLong();
                    var delta = data.privilegeDeadlineInSec[i] - now;
                    // Without an explicit gift flag, the daily gift counts as buyable while the
                    // privilege deadline is still after the server time. For example, deadline
                    // 1000 and time 900 give delta 100, so the flag is true.
                    data.canBuyDailyGift[i] = (result["gift"] == null || result["gift"][lvStr] == null) ? (delta > 0L) : result["gift"][lvStr].ToBool();
                }
                SendNotification(VIPNotification.UpdateRedPointSystem, data);
                if (mediator != null)
                    mediator.RefreshAllTabs();
            }
        }
        else if (action == "reward")
        {
            //服务器领取会员礼包反馈
            bool success = result["success"].ToBool();
            if (success && mediator != null)
                mediator.ShowAwards(data);
        }
        else if (action == "buyprivilege" || action == "buygift")
        {
            //服务器响应充值特权特惠成功
            int code = result["code"].ToInt32();
            if (code != 0)
                Debug.LogError("VIP(monthcard) error code = " + code + " , msg = " + result["info"]);
            else
                Debug.Log("VIP(monthcard) code = " + code + " , msg = " + result["info"]);
        }
    }
}

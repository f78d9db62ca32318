/*
 * Handles a server reply for this cmd. It takes the JsonResponse from the notification, checks for
 * the table proxy and the error code, then branches on the action echoed in the result. hdlyInfo
 * and touchTile build the shared summary (consumed count, remaining tiles, coin, whether touching
 * is still allowed, tile list) and store it on the game table data. touchTile also raises
 * RefreshResultData when a touch result is present. getReward opens a prize tip on success,
 * allTile forwards the full tile list through ShowAllTile, and any other action has no effect.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;
/// <summary>
/// HaiDiLaoYueSvrCmd   海底捞月 发送 接收消息结构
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
public class HaiDiLaoYueSvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonResponse response = (JsonResponse)notification.Body;
        var gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        // Without the table proxy there is nowhere to store results, so the reply is dropped. It
        // is logged as an error only while the Game scene is current; in any other scene the drop
        // is silent.
        if (gameTableProxy == null)
        {
            if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
                Debug.LogError("gameTableProxy is null in table");
            return;
        }
        LitJson.JsonData result = response.data["result"];
        string action = result["action"].ToString();
        int code = 0;
        // A missing code counts as 0. A code of -1 closes the panel and stops, and -3 is only
        // logged and stops. Any other value, including other negatives, goes on to the action
        // branches.
        if (result["code"] != null)
        {
            code = result["code"].ToInt32();
            if (code == -1) //-1异常
            {
                Debug.LogError("allTile异常");
                SendNotification(nameof(NotificationConst.ClosePanel));
                return;
            }
            else if (code == -3) //-3重复摸牌
            {
                Debug.LogError("相同的牌 请求摸牌了两次");
                return;
            }
        }
        if (action == "hdlyInfo")
        {
            var data1 = new HaiDiLaoYueBaseData();
            data1.consume = result["consumeCnt"].ToInt32();
            data1.left = result["remainCnt"].ToInt32();
            data1.coin = result["maxFanCoin"].ToInt32();
            // canTouch is true only for exactly 1; 0 or any other number means no more touches.
            data1.canTouch = result["canTouch"].ToInt32() == 1 ? true : false;
            for (int i = 0; i < result["maxFanTile"].Count; i++)
            {
                data1.huTiles.Add(result["maxFanTile"][i].ToInt32());
            }
            // Only the info reply sets showHaiDiLaoYue; the touch reply just replaces hdlyData.
            gameTableProxy.GetGameTableData.showHaiDiLaoYue = true;
            gameTableProxy.GetGameTableData.hdlyData = data1;
        }
        else if (action == "touchTile")
        {
            var data2 = new HaiDiLaoYueResultData();
            data2.baseData.consume = result["consumeCnt"].ToInt32();
            data2.baseData.left = result["remainCnt"].ToInt32();
            data2.baseData.coin = result["maxFanCoin"].ToInt32();
            data2.baseData.canTouch = result["canTouch"].ToInt32() == 1 ? true : false;
            for (int i = 0; i < result["maxFanTile"].Count; i++)
            {
                data2.baseData.huTiles.Add(result["maxFanTile"][i].ToInt32());
            }
            //是否已经执行了碰牌操作
            if (result["touchStatus"] != null)
            {
                data2.isSuccess = result["touchStatus"].ToInt32() == 1 ? true : false;
                data2.resultTile = result["confirmTile"].ToInt32();
                data2.resultIndex = result["confirmIndex"].ToInt32();
                if (data2.isSuccess)
                {
                    data2.fanXingDes = result["confirmFan"].ToString();
                    data2.fanXingBeishu = result["confirmMultiple"].ToInt32();
                }
                SendNotification(nameof(NotificationConst.RefreshResultData), data2);
            }
            // The summary is stored even when touchStatus is absent, so it stays current after
            // every touch reply.
            gameTableProxy.GetGameTableData.hdlyData = data2.baseData;
        }
        else if (action == "getReward")
        {
            var data3 = new HaiDiLaoYueGetRewardData();
            // On failure nothing is shown. On success, rewardNum comes from maxFanCoin and becomes
            // the coin count of the single reward entry.
            data3.isSuccessGet = result["isSuccess"].ToInt32() == 1 ? true : false;
            data3.rewardNum = result["maxFanCoin"].ToInt32();
            if (data3.isSuccessGet)
            {
                ShowRewardData showRewardData = new ShowRewardData();
                showRewardData.rewardList = new List<RewardDetail>();
                showRewardData.rewardList.Add(new RewardDetail() { isLguiImage = true, picUrl = "Commond_jinbi_2", count = data3.rewardNum, unit = "金币" });
                ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", new PrizeTipsData() { prizeTipsType = PrizeTipsType.NormalBtnNeedClick, showRewardData = showRewardData, HeadImg = "Commond_UI1_57", prizeMsgText = "" }, UIManager.UIOpenAction.DestorySameLayer);
            }
        }
        else if (action == "allTile")
        {
            List<int> allTiles = new List<int>();
            // Tiles are copied in server order into a new list. An empty tileList still sends
            // ShowAllTile with an empty list.
            for (int i = 0; i < result["tileList"].Count; i++)
            {
                allTiles.Add(result["tileList"][i].ToInt32());
            }
            SendNotification(nameof(NotificationConst.ShowAllTile), allTiles);
        }
    }
}

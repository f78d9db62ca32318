/*
 * Handles the end-of-match summary. It marks the friend round as END and the table as
 * RoundResultInterface, logging an error if either proxy is missing. It then builds a
 * TotalRoundResult from the result and its per-seat detail list, sorts the seats by total score
 * change, and queues "ShowTotalResult" through AddTransNotify.
 */
using System;
using LitJson;

public class GamingLeaveDisplayBudgetSvrCmd:BaseGameSvrCmd
{

    protected override void ExecuteStep()
    {

        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        GameTableProxy gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;

        if (roomProxy != null)
        {
            // Only the proxy is null-checked, so friendRoomData must already be set when this
            // reply arrives.
            roomProxy.GetData.friendRoomData.roundState = FriendRoomrRoundState.END;

        }
        else
        {
            UnityEngine.Debug.LogError(RoomProxy.NAME + "is null,please check it!");
        }
        if (gameTableProxy != null)
        {
            gameTableProxy.GetGameTableData.tableState = TableState.RoundResultInterface;
        }
        else
        {
            UnityEngine.Debug.LogError(GameTableProxy.NAME + "is null,please check it!");
        }



        JsonData resultData = this.mResp.data["result"];

        TotalRoundResult totalRoundResult = new TotalRoundResult();
        totalRoundResult.calcTime = resultData["calcTime"].ToString();
        totalRoundResult.terminate = resultData["terminate"].ToInt32();
        JsonData createTableExtendInfo = resultData["create_table_extend_info"];
        totalRoundResult.ftId = createTableExtendInfo["create_table_no"].ToString();
        totalRoundResult.hostUserId = createTableExtendInfo["hostUserId"].ToInt32();
        totalRoundResult.roundCount = createTableExtendInfo["create_total_cardcount"].ToInt32();
        string playMode = resultData["playMode"].ToString();
        // An unknown playMode logs an error and leaves playModeDesc unset.
        if (GameConstDataMgr.gameTypeDic.ContainsKey(playMode))
        {
            totalRoundResult.playModeDesc = GameConstDataMgr.gameTypeDic[playMode].chinaName;
        }
        else
        {
            UnityEngine.Debug.LogError(playMode + ":is no exist in gameTypeDic");
        }

        JsonData detail = resultData["detail"];
        for (int i = 0; i < detail.Count; i++)
        {
            DetailResultData detailResultData = new DetailResultData();
            detailResultData.sid = detail[i]["sid"].ToInt32();
            detailResultData.totalDeltaScore = detail[i]["total_delta_score"].ToInt32();
            detailResultData.headMark = detail[i]["head_mark"].ToString();
            JsonData statistics = detail[i]["statistics"];

            for (int j = 0; j < statistics.Count; j++)
            {
                string desc = statistics[j]["desc"].ToString();
                int value = statistics[j]["value"].ToInt32();
                // Each statistics entry is stored under its desc text with its integer value.
                detailResultData.statistics.Add(desc, value);
            }

            totalRoundResult.details.Add(detailResultData);
        }

        // The comparison is reversed (data2 against data1), which gives descending order: totals
        // 5, -3 and 12 become 12, 5, -3.
        totalRoundResult.details.Sort(delegate (DetailResultData _data1, DetailResultData _data2) {
            return _data2.totalDeltaScore.CompareTo(_data1.totalDeltaScore);
        });

        AddTransNotify("ShowTotalResult", totalRoundResult);
    }
}

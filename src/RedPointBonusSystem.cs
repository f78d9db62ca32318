/*
 * Drives three bonus red points. On construction it queries the daily free give, lottery and
 * happyBag data. When the matching refresh notifications arrive, it sets the free-give button, the
 * lucky wheel button and the ad-give button nodes. GetBounsNodeState exposes the ad-give node's
 * current state.
 */
using UnityEngine;
using LGui;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class RedPointBonusSystem : RedPointSystemBase
{
    public const string Name = "RedPointBonusSystem";
    public class RedPointBonusNotification
    {
        public const string RedPointBonusRefreshTask = "RedPointBonusRefreshTask";
    }
    //节点路径
    class RedPointBonusLeafPath
    {
        /// <summary>
        /// Leaf key names; each must match a keyName in this system's JSON tree, or SetNodeState
        /// logs an error.
        /// </summary>
        public const string LeaveNode_0_1 = "Luck/btn_Start";//幸运转盘
        public const string LeaveNode_1 = "freeGiveModule/btn_Get";//领取今日免费局按钮
        public const string leaveNode_0_3 = "adGiveModule/btn_Get";
    }
    public RedPointBonusSystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        observeEventList.Add("RefreshDaily");
        observeEventList.Add("RefreshLuck");
        observeEventList.Add(RedPointBonusNotification.RedPointBonusRefreshTask);
    }

    /// <summary>
    /// Sends one notification per data source: daily free give, lottery with action query, and
    /// happyBag with action ui.
    /// </summary>
    public override void RequestServerMsg()
    {
        base.RequestServerMsg();
        facade.SendNotification("QueryDailyGive", "query");
        LotteryRequestData requestData = new LotteryRequestData();
        requestData.action = "query";
        facade.SendNotification("lotteryCheckin", requestData);
        TaskGetRewardData taskGetRewardData = new TaskGetRewardData();
        taskGetRewardData.action = "ui";
        facade.SendNotification("happyBag", taskGetRewardData);
    }
    public bool GetBounsNodeState()
    {
        return GetNodeState(RedPointBonusLeafPath.leaveNode_0_3);
    }

    public override void ReceiveSeverMsg(INotification data)
    {
        string noteName = data.Name;
        switch (noteName)
        {
            case "RefreshDaily":
                DailyFreeGive dailyFreeGive = data.Body as DailyFreeGive;
                // Shown only when canRecieveFreeGive is exactly 1.
                SetNodeState(RedPointBonusLeafPath.LeaveNode_1, dailyFreeGive.canRecieveFreeGive == 1);
                break;
            case "RefreshLuck":
                LotteryProxy lotteryProxyradioint = ApplicationFacade.Instance.RetrieveProxyAndRegister<LotteryProxy>();
                // The lottery node is left unchanged when the proxy cannot be retrieved.
                if (lotteryProxyradioint != null)
                    SetNodeState(RedPointBonusLeafPath.LeaveNode_0_1, lotteryProxyradioint.GetData.isDiaplayLottery);
                break;
            case RedPointBonusNotification.RedPointBonusRefreshTask:
                // Only the first task in the list is read, so the list must hold at least one
                // entry.
                List<RefreshTaskData> dailyTaskData = data.Body as List<RefreshTaskData>;
                int kindId = dailyTaskData[0].kindIdData.kindId;
                bool dailyTaskState = true;
                TaskCompleteDetail dailyTaskCompleteDetail = dailyTaskData[0].taskCompleteDetail;
                int dailyTaskMaxProgress = dailyTaskData[0].kindIdData.progressMax;
                // Shown while progress remains: progressMax 5 with completeNum 3 gives 2 and shows
                // the point; completeNum 5 gives 0 and hides it.
                if ((dailyTaskMaxProgress - dailyTaskCompleteDetail.completeNum) > 0)
                {
                    dailyTaskState = true;
                }
                else
                {
                    dailyTaskState = false;
                }
                SetNodeState(RedPointBonusLeafPath.leaveNode_0_3, dailyTaskState);
                break;
        }
    }

}

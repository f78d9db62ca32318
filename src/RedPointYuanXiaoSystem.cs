/*
 * Tracks the new year activity red points. CreateActivityPanel data is filtered to four activity
 * types, and every subtask of the kept activities drives one leaf by position. It also sets IsDone
 * to whether all those subtasks are in the Completed state.
 */
using UnityEngine;
using LGui;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using PureMVC.Interfaces;

// 元宵系统
public class RedPointYuanXiaoSystem : RedPointSystemBase
{
    public const string Name = "RedPointYuanXiaoSystem";

    private ActivityData qiandaoActData;
    private ActivityData dailyTaskActData;
    private List<ActivityData> activityDatas;

    public RedPointYuanXiaoSystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        observeEventList.Add("CreateActivityPanel");
        observeEventList.Add("RefreshActivityPanel");
    }

    public override void RequestServerMsg()
    {
        base.RequestServerMsg();
        TaskGetRewardData requestData = new TaskGetRewardData();
    }

    // 刷新节点状态和 isDone
    private void RefreshNodeState()
    {
        // i runs across all activities, so two activities with 2 and 1 subtasks use leaves 0, 1
        // and 2.
        int i = 0;
        bool isDone = false;
        bool allComplete = true;
        foreach (ActivityData a in activityDatas)
        {
            foreach (RefreshTaskData t in a.subTask)
            {
                // Marks that at least one subtask exists; with none, IsDone keeps its previous
                // value.
                isDone = true;
                // 设置节点红点状态
                // 不等于 已领取 都算未完成
                if (t.taskCompleteDetail.status != (int)TaskCompleteStatus.Completed)
                {
                    allComplete = false;
                }
                // isDoneFlag  是否可领取
                bool isDoneFlag = t.taskCompleteDetail.status == (int)TaskCompleteStatus.Able;
                // Subtasks beyond the number of configured leaves are logged and skipped.
                if (leafNodeName.Count > i)
                {
                    SetNodeState(leafNodeName[i], isDoneFlag);

                }
                else
                {
                    Debug.LogError("leafNodeName.Count" + leafNodeName.Count);
                    Debug.LogError("taskIndex:" + i + "is out of bound please check redpointconfig");
                }
                i++;
            }
        }

        if (isDone == true)
        {
            this.IsDone = allComplete;
        }
    }

    public override void ReceiveSeverMsg(INotification data)
    {
        string noteName = data.Name;
        switch (noteName)
        {
            case "CreateActivityPanel":
                List<ActivityData> homeActivityDatas = data.Body as List<ActivityData>;
                List<ActivityData> activityDatas = new List<ActivityData>();
                // Keeps only the four new year activity types, in their original order.
                for (int i = 0; i < homeActivityDatas.Count; i++)
                {
                    int at = homeActivityDatas[i].activityType;
                    if (at == (int)ActivityType.NewyearQiandao || at == (int)ActivityType.NewyearDailyTask
                        || at == (int)ActivityType.NewyearInvite || at == (int)ActivityType.Newyear2v2)
                    {
                        activityDatas.Add(homeActivityDatas[i]);
                    }
                }
                this.activityDatas = null;
                this.activityDatas = activityDatas;
                RefreshNodeState();
                break;
        }
    }
}

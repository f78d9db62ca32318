/*
 * Holds task and activity state on the client and turns server task progress into UI
 * notifications. The constructor registers one handler per task module type and builds a reward
 * table keyed by kind id from config. UpdateActivityData keeps only four activity types, pairs
 * their subtasks with config, stores them under ActivityUIType.Normal, and replaces the handlers
 * of those module types with ones that patch the stored subtasks in place. UpdateTask pairs
 * incoming progress with each config group by kind id, calls the matching handler, and then
 * broadcasts all normal-activity subtasks. acDic, taskType2SendCall and taskRewardDic are the
 * state these methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using LitJson;
using static GetData;
using static GameConstDataMgr;
using UnityEngine.UI;
using UnityEngine.Events;

public class TaskProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "TaskProxy";

    /// <summary>
    /// Maps a piece query result to a task status: only CanExchange counts as Finish, and the other
    /// three listed results read as NotFinish; UpdateActivityData uses the NotEnough entry to seed
    /// ShuiPian subtasks, and a result missing from the map throws on lookup.
    /// </summary>
    public static  Dictionary<hall_activitySvrCmd.PieceQueryError, TaskStatus> pieceTaskStatusMap = new Dictionary<hall_activitySvrCmd.PieceQueryError, TaskStatus> {
        {hall_activitySvrCmd.PieceQueryError.CanExchange,TaskStatus.Finish },
        {hall_activitySvrCmd.PieceQueryError.NotEnough,TaskStatus.NotFinish },
        {hall_activitySvrCmd.PieceQueryError.NoTime,TaskStatus.NotFinish },
        {hall_activitySvrCmd.PieceQueryError.NULL,TaskStatus.NotFinish },

    };
    //活动UI数据
    private Dictionary<ActivityUIType, ActivityUIData> acDic = new Dictionary<ActivityUIType, ActivityUIData>();
    //任务类型到推送处理方法
    private Dictionary<TaskModuleType, Action<TaskModuleType, List<RefreshTaskData>>> taskType2SendCall = new Dictionary<TaskModuleType, Action<TaskModuleType, List<RefreshTaskData>>>();

    //活动类型到任务类型
    private static Dictionary<ActivityType, TaskModuleType> acType2TaskTypeMap = new Dictionary<ActivityType, TaskModuleType>
    {
        {ActivityType.Encourage,TaskModuleType.Encourage },
        {ActivityType.Redress,TaskModuleType.Redress },
        {ActivityType.ShuiPian,TaskModuleType.ShuiPian },
        {ActivityType.Target,TaskModuleType.Target },
    };

    //活动任务类型到活动类型
    private Dictionary<TaskModuleType, ActivityType> TaskType2acTypeMap
    {
        get
        {
            // Builds a fresh reversed copy of acType2TaskTypeMap on every read; the four values
            // are distinct, so ToDictionary never meets a duplicate key.
            return acType2TaskTypeMap.ToDictionary(x => x.Value, x => x.Key);
        }
    }

    //获取任务奖励
    public ShowRewardData GetTaskReward(int kindId)
    {
        // The table is filled once in the constructor, so a kind id that is not in config yields
        // null.
        if (taskRewardDic.TryGetValue(kindId, out var reward))
        {
            return reward;
        }
        return null;
    }

    public TaskModuleType GetTaskTypeById(int kindId)
    {
        // Scans every config group for the kind id; the first group that holds it decides, and
        // that group's string key is parsed as a TaskModuleType name, giving NULL when the name
        // does not parse or no group holds the id.
        foreach (var item in GameConstDataMgr.TaskConfigData)
        {
            foreach (var item2 in item.Value)
            {
                if (item2.Key == kindId)
                {
                    if (Enum.TryParse(item.Key.ToString(), out TaskModuleType taskModuleType))
                    {
                        return taskModuleType;
                    }
                    else
                    {
                        return TaskModuleType.NULL;
                    }
                }
            }
        }
        return TaskModuleType.NULL;
    }

    //获取活动子任务刷新类型
    private List<RefreshTaskData> GetAcRefreshSubTask(ActivityUIType activityUIType)
    {
        // Flattens the subtasks of every activity stored under this UI type into one new list; it
        // returns null, not an empty list, when the UI type was never stored, and UpdateTask
        // relies on that to skip its broadcast.
        if (acDic.TryGetValue(activityUIType, out var id))
        {
            List<RefreshTaskData> RefreshTaskData = new List<RefreshTaskData>();
            foreach (var acData in id.activityDatas)
            {
                RefreshTaskData.AddRange(acData.subTask);
            }
            return RefreshTaskData;
        }
        return null;
    }

    public List<KindIdData> GetKindDataListByType(string type)
    {
        // Config groups are keyed by the module type name as a string, as in
        // TaskModuleType.ShuiPian.ToString(); the result is a new list of that group's rows, or
        // null for an unknown name.
        if (GameConstDataMgr.TaskConfigData.TryGetValue(type, out var kindIdDatas))
        {
            return kindIdDatas.Values.ToList();
        }
        else
        {
            return null;
        }
    }

    public TaskProxy()
    {
        ProxyName = NAME;
        Data = new TaskData();


#region 任务类型到处理方法
        // Each handler receives only the tasks of its own module type, already paired with config
        // by UpdateTask; Add throws on a repeated key, so each type is registered once here, and
        // UpdateActivityData later overwrites entries through the indexer.
        taskType2SendCall.Add(
        TaskModuleType.TwoVtwoTask, (TaskModuleType taskModuleType, List<RefreshTaskData> taskCompleteDetails) =>
        {
            SendNotification("RefreshRedPoint2v2Task", taskCompleteDetails);
            SendNotification("UI2v2ActivityRefreshTask", taskCompleteDetails);
            // Runs after both notifications, so listeners get the list before the 2v2 icon is
            // shown or hidden.
            Refresh2V2TaskState(taskCompleteDetails);
        }
        );

        taskType2SendCall.Add(
    TaskModuleType.AdTask, (TaskModuleType taskModuleType, List<RefreshTaskData> taskCompleteDetails) =>
    {
        SendNotification("RedPointBonusRefreshTask", taskCompleteDetails);
        SendNotification("UIBonusRefreshTask", taskCompleteDetails);
    }
    );

        taskType2SendCall.Add(
    TaskModuleType.TicketTask, (TaskModuleType taskModuleType, List<RefreshTaskData> taskCompleteDetails) =>
    {
        SendNotification("RedPointTicketRefreshTask", taskCompleteDetails);
        SendNotification("UITicketTaskRefreshTask", taskCompleteDetails);
    }
    );

        taskType2SendCall.Add(
        TaskModuleType.DaHuShareTask, (TaskModuleType taskModuleType, List<RefreshTaskData> taskCompleteDetails) =>
        {
            SendNotification("UIFengXiangRefreshTask", taskCompleteDetails);
        }
        );

        taskType2SendCall.Add(
        TaskModuleType.GameLittleTask, (TaskModuleType taskModuleType, List<RefreshTaskData> taskCompleteDetails) =>
        {
            // The UI receives the list returned by GetGameLittleHeadTask rather than the raw
            // details.
            List<RefreshTaskData> refreshTaskDatas = global::GetData.GetGameLittleHeadTask(taskCompleteDetails);
            SendNotification("UIGameTaskRefreshTask", refreshTaskDatas);
        }
        );

        taskType2SendCall.Add(
        TaskModuleType.NormalTask, (TaskModuleType taskModuleType, List<RefreshTaskData> taskCompleteDetails) =>
        {
            List<RefreshTaskData> refreshTaskDatas = global::GetData.GetNormalHeadTask(taskCompleteDetails);
            SendNotification("RefreshUITaskPanel", refreshTaskDatas);
        }
        );
        //回归任务
        taskType2SendCall.Add(
  TaskModuleType.ComeBackTask, (TaskModuleType taskModuleType, List<RefreshTaskData> taskCompleteDetails) =>
  {

      SendNotification("RedPointComeBackRefreshTask", taskCompleteDetails);
  }
  );

        //问卷任务
        taskType2SendCall.Add(
  TaskModuleType.SurveyTask, (TaskModuleType taskModuleType, List<RefreshTaskData> taskCompleteDetails) =>
  {

      SendNotification("UISurveyAwardRefreshTask", taskCompleteDetails);
      // The notification is sent before the stored survey state is updated.
      RefreshSurveyAwardState(taskCompleteDetails);
  }
  );
#endregion


        #region 任务奖励相关
        // taskRewardDic is created by its field initializer before this body runs. Each kind id
        // gets a new ShowRewardData whose list holds that row's config rewards with isLguiImage
        // set to true; if a kind id appears in more than one group, the last group's rewards are
        // kept.
        foreach (var taskType in GameConstDataMgr.TaskConfigData)
        {
            foreach (var item in taskType.Value)
            {
                ShowRewardData showReward = new ShowRewardData();
                showReward.rewardList = new List<RewardDetail>();
                for (int i = 0; i < item.Value.rewardContent.Count; i++)
                {
                    var reward = item.Value.rewardContent[i];
                    reward.isLguiImage = true;
                    showReward.rewardList.Add(reward);
                }
                taskRewardDic[item.Key] = showReward;
            }
        }
        #endregion
    }


    /// <summary>
    /// Maps kind id to reward display data; it is built in the constructor and read by
    /// GetTaskReward.
    /// </summary>
    Dictionary<int, ShowRewardData> taskRewardDic = new Dictionary<int, ShowRewardData>();


    //更新活动数据
    public void UpdateActivityData(List<ActivityData> datas)
    {

        //活动功能中使用，后面要再用需要再更改
        List<ActivityData> filterActivityDatas = new List<ActivityData>();

        // Only Encourage, Redress, Target and ShuiPian activities get through; everything else is
        // dropped from the normal activity list.
        for (int i = 0; i < datas.Count; i++)
        {
            if (FilterNormalActivity((ActivityType)datas[i].activityType))
            {
                //奖池活动任务类型
                TaskModuleType taskModuleType = acType2TaskTypeMap[(ActivityType)datas[i].activityType];

                //原处理方法
                taskType2SendCall[taskModuleType] = (taskModuleType1, taskCompleteDetails) =>
                {
                    // acDic[Normal] is read when the handler runs, not when it is installed, so it
                    // patches the list stored by the latest UpdateActivityData.
                    var normalActivities = acDic[ActivityUIType.Normal].activityDatas;
                    // Selects the activities whose type maps back from the module type the handler
                    // was called with.
                    List<ActivityData> subTaskNotify = normalActivities.FindAll(x => x.activityType == (int)TaskType2acTypeMap[taskModuleType1]);

                    foreach (var temp in subTaskNotify)
                    {
                        for (int j = 0; j < temp.subTask.Count; j++)
                        {
                            // A subtask whose kind id appears in the incoming details is replaced
                            // by the incoming pair, and unmatched subtasks stay as they were;
                            // ActivityTaskChange is then sent once for each selected activity,
                            // even when nothing in it changed.
                            var refreshTask = taskCompleteDetails.Find(x => x.kindIdData.kindId == temp.subTask[j].kindIdData.kindId);
                            if (refreshTask != null)
                            {
                                temp.subTask[j] = refreshTask;
                            }
                        }
                        SendNotification("ActivityTaskChange", temp);
                    }
                };
                // These are the config rows for this activity's module type, or null when config
                // has no group with that name.
                List<KindIdData> subTasks = GetKindDataListByType(taskModuleType.ToString());
                if (datas[i].activityType == (int)ActivityType.ShuiPian)
                {
                    //强制新手活动现实小红点
                    datas[i].isNew = true;
                    // ShuiPian discards any server subtasks and rebuilds them from config: each
                    // row becomes a detail with progress 0, pieceStatus -1 and status NotFinish,
                    // and with no config group the list stays empty.
                    datas[i].subTask = new List<RefreshTaskData>();
                    if (subTasks != null)
                    {
                        foreach (var item in subTasks)
                        {
                            var taskComplete = new TaskPieceCompleteDetail();
                            taskComplete.kindId = item.kindId;
                            taskComplete.progress = 0;
                            taskComplete.pieceStatus = -1;
                            taskComplete.status = (int)TaskProxy.pieceTaskStatusMap[hall_activitySvrCmd.PieceQueryError.NotEnough];

                            datas[i].subTask.Add(new RefreshTaskData() { taskCompleteDetail = taskComplete, kindIdData = item });
                        }

                    }
                }
                else
                {
                    //匹配任务与配表
                    List<RefreshTaskData> activitySubTasks = datas[i].subTask
     .Join(
         subTasks,
         completeTask => completeTask.taskCompleteDetail.kindId,
         configData => configData.kindId,
         (completeTask, configData) => new RefreshTaskData
         {
             taskCompleteDetail = completeTask.taskCompleteDetail,
             kindIdData = configData
         })
     .ToList();
                    // The inner join keeps only server subtasks whose kind id has a config row, in
                    // server order, and attaches that row. For example, server kind ids 7 and 9
                    // with config only for 9 leave one entry.
                    datas[i].subTask = activitySubTasks;
                }

                // The activity is stored even when its joined subtask list is empty.
                filterActivityDatas.Add(datas[i]);

            }
        }
        // Runs once after the loop, so the activity list is rebuilt and both notifications go out
        // once with the full filtered list.
        acDic[ActivityUIType.Normal] = new ActivityUIData()
        {
            activityDatas = filterActivityDatas
        };

        // Both notifications get the same list instance that acDic now holds, so later in-place
        // subtask patches are visible through it.
        SendNotification("CreateRedPointActivity", filterActivityDatas);
        SendNotification("CreateActivityUIAfterRedPoint", filterActivityDatas);

    }

    bool FilterNormalActivity(ActivityType activityType)
    {
        // Accepts exactly the four types that have entries in acType2TaskTypeMap, so the map
        // lookup in UpdateActivityData never misses.
        return activityType == ActivityType.Encourage ||
            activityType == ActivityType.Redress ||
            activityType == ActivityType.Target ||
            activityType == ActivityType.ShuiPian;
    }

    // 更新水篇数据
    public void UpdateShuiPianSubTask(List<ShuiPianData> shuiPianDatas)
    {
        List<RefreshTaskData> refreshTasks = new List<RefreshTaskData>();
        var normalActivity = GetActivityData(ActivityUIType.Normal, ActivityType.ShuiPian);
        if (normalActivity != null)
        {
            // The ShuiPian subtasks are replaced wholesale by a list built only from
            // shuiPianDatas, discarding earlier entries, including those seeded from config; when
            // no ShuiPian activity is stored, nothing changes and no notification is sent.
            normalActivity.subTask = refreshTasks;
            foreach (var shuiPianData in shuiPianDatas)
            {
                int status = (int)shuiPianData.exchangeStatus;
                // status, pieceStatus and canFinishNum hold the raw exchange status value; the
                // config data is left null.
                TaskCompleteDetail tempDetail = new TaskPieceCompleteDetail { kindId = shuiPianData.id, progress = shuiPianData.pieceCnt, status = status, pieceStatus = status, canFinishNum = (int)shuiPianData.exchangeStatus };
                normalActivity.subTask.Add(new RefreshTaskData { taskCompleteDetail = tempDetail });
            }
            SendNotification("RefreshShuiPianActivitySubTask", shuiPianDatas);
            SendNotification("ActivityTaskChange", normalActivity);
        }

    }



    private ActivityData GetActivityData(ActivityUIType activityUIType, ActivityType activityType)
    {
        if (acDic.TryGetValue(activityUIType, out var activityUIData))
        {
            // Returns the first stored activity of that type, or null when there is none or the UI
            // type is missing.
            return activityUIData.activityDatas.Find(
               x => x.activityType == (int)activityType);
        }
        return null;
    }
    //检查型活动是否已完成
    public bool CheckIsActivityDone(ActivityUIType activityUIType)
    {
        if (acDic.TryGetValue(activityUIType, out var activityUIData))
        {
            // Done means that no stored activity reports unfinished subtasks; an absent UI type or
            // an empty activity list also counts as done.
            return !activityUIData.activityDatas.Exists(x => !x.IsSubTaskDone());
        }
        return true;

    }

    public TaskData GetData { get { return Data as TaskData; } }

    /// <summary>
    /// 更新任务数据
    /// </summary>
    /// <param name="taskCompleteData"></param>
    public void UpdateTask(Dictionary<int, TaskCompleteDetail> taskCompleteData)
    {
        UpdateTask(taskCompleteData.Values.ToList());
    }

    public void UpdateTask(List<TaskCompleteDetail> taskCompleteDetails)
    {
        // Incoming details are inner-joined to each config group by kind id, so a detail reaches
        // only the handler of a group that lists it. For example, kind ids 101 in NormalTask and
        // 205 in AdTask call the NormalTask handler with [101] and the AdTask handler with [205],
        // and a kind id in no group is ignored. Groups with no match, a name that does not parse
        // or no handler are skipped.
        foreach (var kindIdDataDic in GameConstDataMgr.TaskConfigData)
        {
            //转换任务
            List<RefreshTaskData> refreshTasks = taskCompleteDetails.Join(
                kindIdDataDic.Value,
                taskList => taskList.kindId,
                dic => dic.Value.kindId,
                (taskList, dic) => new RefreshTaskData
                {
                    taskCompleteDetail = taskList,
                    kindIdData = dic.Value
                }
            ).ToList();


            //通知处理每类型任务
            if (refreshTasks != null && refreshTasks.Count > 0)
            {
                if (Enum.TryParse(kindIdDataDic.Key, out TaskModuleType taskModuleType) &&
                    taskType2SendCall.ContainsKey(taskModuleType))
                {
                    taskType2SendCall[taskModuleType]?.Invoke(taskModuleType, refreshTasks);
                }
            }

        }

        //如果是推送活动类型
        var activitySubTask = GetAcRefreshSubTask(ActivityUIType.Normal);
        // Runs after every handler, so activity subtasks patched in place above are already
        // current in this list; it is skipped until UpdateActivityData has stored normal
        // activities.
        if (activitySubTask != null)
        {
            SendNotification("RefreshNormalActivitySubTask", activitySubTask);
        }




    }

    private void Refresh2V2TaskState(List<RefreshTaskData> refreshTasks)
    {
        // Only the first entry decides, so callers must pass a non-empty list; UpdateTask does
        // this by calling handlers only when matches exist.
        var taskDetail = refreshTasks[0].taskCompleteDetail;

        // When the GameDataProxy is absent, the flag is not stored, but the icon notification is
        // still sent.
        GameDataProxy data = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;

        // UnFinish and NotFinish both show the 2v2 icon, Finish hides it, and any other status
        // leaves both the flag and the icon unchanged.
        if (taskDetail.status == (int)TaskStatus.UnFinish)
        {
            if (data != null)
            {
                data.GetData.display2v2ActivityIcon = true;
            }

            SendNotification("ShowAct2v2Icon");
            return;
        }
        else if (taskDetail.status == (int)TaskStatus.NotFinish)
        {
            if (data != null)
            {
                data.GetData.display2v2ActivityIcon = true;
            }

            SendNotification("ShowAct2v2Icon");
            return;
        }
        else if (taskDetail.status == (int)TaskStatus.Finish)
        {
            if (data != null)
            {
                data.GetData.display2v2ActivityIcon = false;
            }
            SendNotification("HideAct2v2Icon");
        }
    }

    private void RefreshSurveyAwardState(List<RefreshTaskData> refreshTasks)
    {
        // Follows the same first-entry rule as Refresh2V2TaskState: the raw status int is cast to
        // TaskStatus and stored, and SurveyInfoUpdate is sent even without a GameDataProxy.
        var taskDetail = refreshTasks[0].taskCompleteDetail;

        GameDataProxy data = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;

        if (data != null)
        {
            data.GetData.surveyAwardState = (TaskStatus)taskDetail.status;
        }

        SendNotification("SurveyInfoUpdate");
    }
}

public class ActivityUIData
{
    /// <summary>
    /// Holds the activities for one UI type; UpdateActivityData replaces the whole object for
    /// Normal.
    /// </summary>
    public List<ActivityData> activityDatas;
}

public class RefreshTaskData
{
    /// <summary>
    /// Pairs server progress for one kind id with its config row; kindIdData is null for entries
    /// built by UpdateShuiPianSubTask.
    /// </summary>
    public TaskCompleteDetail taskCompleteDetail;
    public KindIdData kindIdData;
}

/*
 * Handles server replies for the task and activity feature. Execute reads the result object and
 * dispatches on its action field. "list" rebuilds task progress in TaskProxy, and the reward
 * actions open prize popups or send a small-game effect notification. Every reply then passes
 * through UpdateActivity, which rebuilds the activity list only when the reply carries activities.
 * It stores that list in GameDataProxy and TaskProxy, then notifies the activity panel.
 */
using System.Collections.Generic;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class happyBagSvrCmd : SimpleCommand
{
    private TaskProxy taskProxy;
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        // taskProxy is fetched on every Execute, before any handler that reads it runs.
        taskProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>();
        JsonData result = (notification.Body as JsonResponse).data["result"];
        if (result["action"].ToString() == "list")
        {
            UpdateTaskComplete(result);
        }
        else if (result["action"].ToString() == "getreward" || result["action"].ToString() == "share_dahu" || result["action"].ToString() == "readaddsreward")
        {
            ShowGetReward(result);
        }
        // This runs for every action, including the ones matched above and any unknown action.
        UpdateActivity(result);
    }

    void UpdateTaskComplete(JsonData result)
    {
        if (taskProxy == null)
        {
            Debug.LogError("taskProxy is null");
            Debug.LogError(SceneMgr.Instance.CurrentSceneName);
        }
        Dictionary<int, TaskCompleteDetail> taskDic = new Dictionary<int, TaskCompleteDetail>();
        // Each task is a positional array: taskId, kindId, progress, status, completeNum.
        for (int i = 0; i < result["tasks"].Count; i++)
        {
            JsonData data1 = result["tasks"][i];
            TaskCompleteDetail _tcd = new TaskCompleteDetail();
            _tcd.taskId = data1[0].ToInt32();
            _tcd.kindId = data1[1].ToInt32();
            _tcd.progress = data1[2].ToInt32();
            _tcd.status = data1[3].ToInt32();
            _tcd.completeNum = data1[4].ToInt32();
            // Keyed by kindId; Dictionary.Add throws if two tasks share a kindId.
            taskDic.Add(_tcd.kindId, _tcd);
        }
        // A null proxy is only logged above, the dictionary is still built, and this check skips
        // the update.
        if (taskProxy == null)
        {
            Debug.LogError("taskProxy == null");
            return;
        }
        taskProxy.UpdateTask(taskDic);
    }

    void ShowGetReward(JsonData result)
    {
        // Rewards for "readaddsreward" come from the reply itself, and the popup needs a click to
        // close.
        if (result["action"].ToString() == "readaddsreward")
        {
            ShowRewardsAction(result, PrizeTipsType.NormalBtnNeedClick);
        }
        else
        {
            string kindIdStr = string.Empty;
            if (result["kindId"] != null)
            {
                kindIdStr = result["kindId"].ToInt32().ToString();
            }
            if (!string.IsNullOrEmpty(kindIdStr))
            {
                if (taskProxy.GetTaskTypeById(result["kindId"].ToInt32()) == TaskModuleType.GameLittleTask)
                {
                    //如果是小游戏则不弹窗
                    if (result["todotasks"] != null && result["todotasks"]["params"] != null && result["todotasks"]["params"]["rewards"] != null)
                    {
                        int rewardCount = result["todotasks"]["params"]["rewards"][0]["count"].ToInt32();
                        SendNotification("PlayLittleTaskFx", rewardCount);
                    }
                }
                else
                {
                    PrizeTipsType type = PrizeTipsType.NoBtn;
                    // Ad tasks get a popup that needs a click; every other task type gets the
                    // NoBtn style.
                    if (taskProxy.GetTaskTypeById(result["kindId"].ToInt32()) == TaskModuleType.AdTask)
                    {
                        type = PrizeTipsType.NormalBtnNeedClick;
                    }
                    // This reward comes from the task config in TaskProxy, not from the reply.
                    ShowRewardData showRewardData = taskProxy.GetTaskReward(result["kindId"].ToInt32());
                    ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", new PrizeTipsData()
                    {
                        prizeTipsType = type,
                        showRewardData = showRewardData,
                    }, UIManager.UIOpenAction.DestorySameLayer, false);
                }
            }
            else
            {
                // Without a kindId the rewards in the reply are shown with the NoBtn style.
                ShowRewardsAction(result, PrizeTipsType.NoBtn);
            }
        }

    }

    void ShowRewardsAction(JsonData result, PrizeTipsType prizeTipsType)
    {
        JsonData todotasks = result["todotasks"];
        if (todotasks["action"].ToString() == "show_rewards")
        {
            JsonData param = todotasks["params"];
            ShowRewardData showRewardData = new ShowRewardData();
            showRewardData.rewardList = new List<RewardDetail>();
            // Missing params or rewards still open the popup, with an empty list.
            if (param != null && param["rewards"] != null)
            {
                for (int i = 0; i < param["rewards"].Count; i++)
                {
                    JsonData reward = param["rewards"][i];
                    RewardDetail rewardDetail = new RewardDetail();
                    rewardDetail.count = reward["count"].ToInt32();
                    rewardDetail.itemId = reward["itemId"].ToString();
                    // An id found in itemConfig is listed with its configured picture and unit; an
                    // id found in neither config is dropped.
                    if (GameConstDataMgr.itemConfig.ContainsKey(rewardDetail.itemId))
                    {
                        rewardDetail.picUrl = GameConstDataMgr.itemConfig[rewardDetail.itemId].picUrl;
                        rewardDetail.isLguiImage = true;
                        rewardDetail.unit = GameConstDataMgr.itemConfig[rewardDetail.itemId].unit;
                        showRewardData.rewardList.Add(rewardDetail);
                    }
                    // Avatar ids are also checked against avatarConfig, and a match adds a second
                    // entry that names the outfit and uses the count as its duration. An id
                    // present in both configs is therefore listed twice.
                    foreach (string avatarItemId in GameConstDataMgr.avatarConfig.Keys)
                    {
                        if (rewardDetail.itemId == avatarItemId)
                        {
                            BagDetail bd = new BagDetail();
                            bd.itemKindId = int.Parse(avatarItemId.Split(':')[1]);
                            bd.itemNum = (int)rewardDetail.count;
                            bd.time = (int)rewardDetail.count;
                            showRewardData.rewardList.Add(new RewardDetail() { isLguiImage = true, picUrl = GameConstDataMgr.avatarConfig[avatarItemId].rewardPicUrl, count = rewardDetail.count, preDes = GameConstDataMgr.avatarConfig[avatarItemId].itemName + "时装", unit = "天" });
                            break;
                        }
                    }
                }
            }
            ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", new PrizeTipsData()
            {
                prizeTipsType = prizeTipsType,
                showRewardData = showRewardData,
            }, UIManager.UIOpenAction.DestorySameLayer, false);
        }
    }

    void UpdateActivity(JsonData result)
    {
        if (result["activitys"] != null)
        {
            GameDataProxy gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
            if (gameDataProxy == null)
            {
                Debug.LogError("gameDataProxy is null");
                Debug.LogError(SceneMgr.Instance.CurrentSceneName);
            }

            bool allActivityFinished = true;//所有活动是否已全部完成
            bool readNewActivity = false;//是否接收到新活动，是则为true

            JsonData actListResult = result["activitys"];
            List<ActivityData> activityDatas = new List<ActivityData>();
            if (gameDataProxy != null)
            {
                // The list is stored before it is filled; it is the same instance, so the
                // activities added below show up in GameDataProxy.
                gameDataProxy.GetData.activityDatas = activityDatas;
            }
            int actId = 0;
            for (int i = 0; i < actListResult.Count; i++)
            {
                ActivityData actData = new ActivityData();
                // Ids are assigned 0, 1, 2… in reply order and are not read from the server.
                actData.activityId = actId++;
                actData.activityName = actListResult[i]["name"].ToString();
                actData.desc = actListResult[i]["desc"].ToString();
                actData.activityType = actListResult[i]["activityType"].ToInt32();
                actData.isNew = actListResult[i]["IsNew"].ToInt32() == 1 ? true : false;
                actData.isHot = actListResult[i]["IsHot"].ToInt32() == 1 ? true : false;
                actData.startTime = actListResult[i]["startTime"].ToString();
                actData.endTime = actListResult[i]["endTime"].ToString();
                actData.subTask = new List<RefreshTaskData>();
                JsonData taskResult = actListResult[i]["taskList"];
                for (int j = 0; j < taskResult.Count; j++)
                {
                    RefreshTaskData refreshData = new RefreshTaskData();
                    TaskCompleteDetail _tcd = new TaskCompleteDetail();
                    _tcd.taskId = taskResult[j][0].ToInt32();
                    _tcd.kindId = taskResult[j][1].ToInt32();
                    _tcd.progress = taskResult[j][2].ToInt32();
                    _tcd.status = taskResult[j][3].ToInt32();
                    _tcd.completeNum = taskResult[j][4].ToInt32();
                    refreshData.taskCompleteDetail = _tcd;
                    actData.subTask.Add(refreshData);
                    // Any sub-task with status 0 marks the activities as not all finished. An
                    // empty activity list leaves the flag true.
                    if (!readNewActivity && _tcd.status == 0)
                    {
                        allActivityFinished = false;
                    }
                }
                activityDatas.Add(actData);
            }
            if (gameDataProxy != null)
            {
                gameDataProxy.GetData.isAllActivityFinish = allActivityFinished;
            }
            // TaskProxy gets the same list that is sent with CreateActivityPanel.
            taskProxy.UpdateActivityData(activityDatas);
            SendNotification(ApplicationFacade.CreateActivityPanel, activityDatas);
        }
    }
}

/*
 * Handles a server change notice. It scans result.changes for three flag strings and pushes any
 * chip, diamond and coupon values from changeDetails.item to RoleProxy. For a happybagtask change,
 * it rebuilds task progress from result.data into TaskProxy, then fires the reward UI and
 * task-count notifications. Mail and friend changes only trigger follow-up requests. Each flag
 * acts once, however often its string repeats in the list.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class update_notify5SvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        JsonData result = ((JsonResponse)notification.Body).data["result"];

        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        TaskProxy taskProxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;

        bool isHappyBagTask = false;
        bool hasMail = false;
        bool isRefreshFriend = false;
        // Unknown change strings are ignored.
        for (int i = 0; i < result["changes"].Count; i++)
        {
            string change = result["changes"][i].ToString();
            if (change == "happybagtask")
            {
                isHappyBagTask = true;
            }
            if (change == "mail")
            {
                hasMail = true;
            }
            if (change == "friend")
            {
                isRefreshFriend = true;
            }
        }

        //item
        var changeDetails = result["changeDetails"];

        //money
        if (changeDetails["item"] != null)
        {
            // Each currency is -1 when its key is absent and element 1 of its entry otherwise. All
            // three values go to UpdateMoney in a single call.
            long chip = changeDetails["item"]["user:chip"] != null ? changeDetails["item"]["user:chip"][1].ToLong() : -1;
            long diamond = changeDetails["item"]["user:diamond"] != null ? changeDetails["item"]["user:diamond"][1].ToLong() : -1;
            long coupon = changeDetails["item"]["user:coupon"] != null ? changeDetails["item"]["user:coupon"][1].ToLong() : -1;

            // When RoleProxy is missing, the error is logged and the money values are dropped.
            if (roleProxy != null)
                roleProxy.UpdateMoney(chip, diamond, coupon);
            else
                Debug.LogError("roleProxy = NULL");
        }

        List<TaskCompleteDetail> taskCompleteDetailList;
        TaskGetRewardData taskGetRewardData;

        if (isHappyBagTask)
        {
            taskCompleteDetailList = new List<TaskCompleteDetail>();

            // Each task row is positional: 0 is taskId, 1 kindId, 2 progress, 3 status and 4
            // completeNum.
            JsonData taskData = result["data"];
            // Without result.data no task update is sent, but the reward UI and the count query
            // below are still sent.
            if (taskData != null)
            {
                for (int i = 0; i < taskData.Count; i++)
                {
                    TaskCompleteDetail command = new TaskCompleteDetail();
                    JsonData d = taskData[i];
                    command.taskId = d[0].ToInt32();
                    command.kindId = d[1].ToInt32();
                    command.progress = d[2].ToInt32();
                    command.status = d[3].ToInt32();
                    command.completeNum = d[4].ToInt32();
                    taskCompleteDetailList.Add(command);
                }
                if (taskProxy != null)
                    taskProxy.UpdateTask(taskCompleteDetailList);
                else
                    Debug.LogError("taskProxy = NULL");
            }

            //任务奖励界面
            taskGetRewardData = new TaskGetRewardData();
            taskGetRewardData.action = "ui";
            // The action "ui" is the only field set on the reward data.
            SendNotification("happyBag", taskGetRewardData);

            //通知任务数量
            SendNotification("HallActivityCliCmd", new DoubleRequestArg("query", 1));
        }

        if (hasMail)
        {
            // The mail and friend refreshes are separate requests, sent after the task handling.
            SendNotification("RequestSystemMails", null);
        }
        if (isRefreshFriend )
        {
            SendNotification("SendQueryFriendInfo", "apply_interface_query");
        }
    }

}

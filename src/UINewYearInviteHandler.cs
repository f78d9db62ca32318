/*
 * Drives one invite-friend task panel with three buttons: invite, claim and claimed. InitActiity
 * and RefreshTaskState turn the activity's subtasks into a status list, and RefreshState shows the
 * button that matches the first subtask's status. OnBtnInvite opens a share. When that share
 * reports success, ShareSuccess sets a flag and, if the connection is up, HoldOnTask sends a
 * "holdon" notification. OnBtnGet sends "getreward" for the first subtask. InitPanel must run
 * before the others because RefreshState uses the buttons it looks up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 邀请好友
/// </summary>
public class UINewYearInviteHandler : MonoBehaviour
{
    /// <summary>
    /// Mgr
    /// </summary>
    LGui.LGuiRootMgr mgr = null;
    /// <summary>
    /// Only one of these three is shown at a time, chosen by the first subtask's status in
    /// RefreshState.
    /// </summary>
    LGui.LGuiBase btnYaoqing = null;
    LGui.LGuiBase btnLingqu = null;
    LGui.LGuiBase btnYiLingqu = null;
    ActivityData InviteActData = null;
    /// <summary>
    /// Set when a share started here succeeds, and cleared once HoldOnTask has sent the
    /// notification, so each share sends at most one "holdon".
    /// </summary>
    bool isInviteSuccess = false;
    /// <summary>
    /// Marks that the pending share began from this panel; ShareSuccess ignores successes without
    /// it.
    /// </summary>
    bool isInviteFromNewYear = false;
    /// <summary>
    /// RefreshState shows the guide hand only when the tab index it receives equals this value.
    /// </summary>
    private int tabIndex;

    void Start()
    {
    }

    public void InitPanel(LGui.LGuiRootMgr aMgr, int tabIndex)
    {
        this.tabIndex = tabIndex;
        mgr = aMgr;
        btnYaoqing = mgr.Get("btn_yaoqing");
        btnLingqu = mgr.Get("btn_lingqu");
        btnYiLingqu = mgr.Get("btn_yilingqu");
        // Attaches the RedPointYuanXiaoSystem red point to the claim button.
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointYuanXiaoSystem", mgr.name, btnLingqu, RedPointType.redPoint);
    }


    public void InitActiity(ActivityData actData, int tabIndex)
    {
        InviteActData = actData;
        if (InviteActData != null)
        {
            var list = new List<int>();
            for (int i = 0; i < InviteActData.subTask.Count; i++)
            {
                list.Add(InviteActData.subTask[i].taskCompleteDetail.status);
            }
            RefreshState(list, tabIndex);
        }
        else
        {
            Debug.LogError("Invite ActivityData is error");
        }
    }

    /// <summary>
    /// Replaces each subtask's detail with the changed detail that has the same kindId.
    /// RefreshState is then called without a tab index, so it gets -1 and shows no guide hand
    /// unless this panel's tabIndex is -1.
    /// </summary>
    public void RefreshTaskState(List<TaskCompleteDetail> changeDetails)
    {
        if (InviteActData != null)
        {
            for (int i = 0; i < InviteActData.subTask.Count; i++)
            {
                for (int j = 0; j < changeDetails.Count; j++)
                {
                    if (InviteActData.subTask[i].taskCompleteDetail.kindId == changeDetails[j].kindId) 
                    {
                        InviteActData.subTask[i].taskCompleteDetail = changeDetails[j];
                    }   
                }
            }
            var list = new List<int>();
            for (int i = 0; i < InviteActData.subTask.Count; i++)
            {
                list.Add(InviteActData.subTask[i].taskCompleteDetail.status);
            }
            RefreshState(list);
        }
        else
        {
            Debug.LogError("InviteActData is null");
        }
    }

    void RefreshState(List<int> state, int tabIndex = -1)
    {
        // An empty list returns before any button changes.
        if (state.Count == 0)
        {
            Debug.LogError("state.Count == 0");
            return;
        }

        // Status 0 shows invite, 1 shows claim and 2 shows claimed; any other value hides all
        // three.
        btnYaoqing.gameObject.SetActive(state[0] == 0);
        btnLingqu.gameObject.SetActive(state[0] == 1);
        btnYiLingqu.gameObject.SetActive(state[0] == 2);

        if (this.tabIndex == tabIndex)
        {
            if (state[0] == 1)
            {
                MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btnLingqu, "UI", UIHandManager.HandPriority.Center, 804);
            }
            else if (state[0] == 0)
            {
                MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btnYaoqing, "UI", UIHandManager.HandPriority.Center, 804);
            }
        }

        btnYaoqing.AddOnClick(OnBtnInvite);
        btnLingqu.AddOnClick(OnBtnGet);
    }

    void OnBtnInvite(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var acctProxy = ApplicationFacade.Instance.RetrieveProxy("AccountProxy") as AccountProxy;

        if (acctProxy == null)
            throw new Exception("AccountProxyis null.");

        // Set before sharing so the later ShareSuccess can tell this share from others.
        isInviteFromNewYear = true;
        string url = GameLocalResConfig.game2v2InviteFriendUrl;
        GameUtility.ShareUrlWithParam(null, url, "好友邀请你来玩2v2组队玩法", acctProxy.GetData.UserName + "正在房间里等你和TA一起组队来一局，速度来！（玩法:血流2v2）", "", null);
    }

    public void ShareSuccess()
    {
        if (isInviteFromNewYear)
        {
            isInviteSuccess = true;
            isInviteFromNewYear = false;
            Debug.Log("isInviteSuccess");
            // When the connection is down, isInviteSuccess stays true, so a later HoldOnTask call
            // can still send the notification.
            if (SocketGate.Instance.IsConnected && MonoSingleton<ReconnectHelper>.Instance.IsConnectSuccess)
            {
                HoldOnTask();
            }
        }
    }

    public void HoldOnTask()
    {
        // Needs the activity, at least one subtask, and a successful share that has not been
        // reported yet.
        if (InviteActData != null && InviteActData.subTask.Count != 0 && isInviteSuccess)
        {
            TaskGetRewardData taskGetRewardData = new TaskGetRewardData();
            taskGetRewardData.action = "holdon";
            taskGetRewardData.taskId = InviteActData.subTask[0].taskCompleteDetail.taskId;
            taskGetRewardData.kindId = InviteActData.subTask[0].taskCompleteDetail.kindId;
            ApplicationFacade.Instance.SendNotification("happyBag", taskGetRewardData);
            isInviteSuccess = false;
        }
    }

    /// <summary>
    /// Claims the reward for the first subtask only, with isDouble set to 0.
    /// </summary>
    void OnBtnGet(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (InviteActData != null && InviteActData.subTask.Count != 0)
        {
            TaskGetRewardData taskGetRewardData = new TaskGetRewardData();
            taskGetRewardData.taskId = InviteActData.subTask[0].taskCompleteDetail.taskId;
            taskGetRewardData.kindId = InviteActData.subTask[0].taskCompleteDetail.kindId;
            taskGetRewardData.action = "getreward";
            taskGetRewardData.isDouble = 0;
            ApplicationFacade.Instance.SendNotification("happyBag", taskGetRewardData);
        }
    }
}

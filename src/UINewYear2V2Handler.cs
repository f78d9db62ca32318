/*
 * Drives the 2v2 tab of the new-year activity panel: one button whose label and click action
 * follow the status of the activity's first sub-task. InitPanel must run first to find the button
 * and texts. InitActiity then stores the ActivityData, and RefreshTaskState later merges changed
 * task details into it; both pass statuses to RefreshState. A separate coroutine puts a deadline
 * on an enter-room wait and calls enterRoomTimerOut if waitForResult is still set when it runs
 * out.
 */
using LGui;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINewYear2V2Handler : MonoBehaviour
{
    private LGuiRootMgr mgr;
    private LGuiBase btn_get;
    private LGuiText btn_text;
    private LGuiText timeText;

    private ActivityData happy2V2ActData;

    //进入房间的计时器设置
    public bool waitForResult;
    public System.Action enterRoomTimerOut;

    private int tabIndex;

    /// <summary>
    /// Caches the widgets, registers the button with the red-point system and hides the time text;
    /// InitActiity and RefreshState rely on btn_get and btn_text found here.
    /// </summary>
    public void InitPanel(LGuiRootMgr aMgr, int tabIndex)
    {
        this.tabIndex = tabIndex;
        mgr = aMgr;
        btn_get = mgr.Get("btn_get");
        btn_text = mgr.Get("Tx_Start")as LGuiText;

        Singleton<RedPointManager>.instance.SetNodeUI(
            "RedPointYuanXiaoSystem",
            mgr.name,
            btn_get,
            RedPointType.redPoint);

        btn_get.AddOnClick(OnBtnGoTo, null, BtnAnimType.ColorBlack);
        timeText = mgr.Get("Tx_shijian2") as LGuiText;
        timeText.gameObject.SetActive(false);
    }

    public void InitActiity(ActivityData actData,int tabIndex)
    {
        happy2V2ActData = actData;
        if(happy2V2ActData != null)
        {
            List<int> state = new List<int>();
            for (int i = 0; i < happy2V2ActData.subTask.Count; i++)
            {
                state.Add(happy2V2ActData.subTask[i].taskCompleteDetail.status);
            }
            RefreshState(state,tabIndex);
        }
        else
        {
            Debug.LogError("happy2V2ActData ActivityData is error");
        }
    }

    /// <summary>
    /// Replaces each stored sub-task detail whose kindId matches an incoming one, with the last
    /// match in the list winning, then rebuilds the status list from all sub-tasks.
    /// </summary>
    public void RefreshTaskState(List<TaskCompleteDetail> changeDetails)
    {
        if(happy2V2ActData != null)
        {
            for (int i = 0; i < happy2V2ActData.subTask.Count; i++)
            {
                for (int j = 0; j < changeDetails.Count; j++)
                {
                    if (happy2V2ActData.subTask[i].taskCompleteDetail.kindId == changeDetails[j].kindId)
                    {
                        happy2V2ActData.subTask[i].taskCompleteDetail = changeDetails[j];
                    }
                }
            }

            List<int> state = new List<int>();
            for (int i = 0; i < happy2V2ActData.subTask.Count; i++)
            {
                state.Add(happy2V2ActData.subTask[i].taskCompleteDetail.status);
            }
            RefreshState(state);
        }
        else
        {
            Debug.LogError("happy2V2ActData is null");
        }
    }

    /// <summary>
    /// Only state[0], the first sub-task, decides the button: 0 opens the 2v2 panel, 1 claims the
    /// reward, and 2 shows claimed with no click action. Any other value leaves the button as it
    /// was.
    /// </summary>
    private void RefreshState(List<int> state,int tabIndex = -1)
    {
        if (state.Count == 0)
        {
            Debug.LogError("state.Count == 0");
            return;
        }
        LGuiBase guideNode = null;
        if (state[0] == 0)
        {
            guideNode = btn_get;
            btn_text.Text = "立即开战";
            btn_get.AddOnClick(OnBtnGoTo, null, BtnAnimType.ColorBlack);
        }
        else if (state[0] == 1)
        {
            guideNode = btn_get;
            btn_text.Text = "领取奖励";
            btn_get.AddOnClick(OnBtnGet, null, BtnAnimType.ColorBlack);
        }
        else if (state[0] == 2)
        {
            btn_text.Text = "已领取";
            btn_get.AddOnClick(null, null, BtnAnimType.None);
        }

        // The guide hand moves only when the caller's tab index matches the one stored in
        // InitPanel; the default -1 used by RefreshTaskState matches only a panel initialised with
        // -1.
        if (guideNode != null && this.tabIndex == tabIndex)
        {
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(guideNode, UIHandManager.UINameDef.UI, UIHandManager.HandPriority.Center, 804);
        }
    }



    public void StartTimer()
    {
        StartCoroutine("EnterRoomTimer");
    }

    public void ResetWaitForResult()
    {
        waitForResult = false;
        StopCoroutine("EnterRoomTimer");
    }

    /// <summary>
    /// The flag is checked before each one-second wait. timer reaches 4 on the fourth pass, after
    /// three waits, so the timeout fires about three seconds after StartTimer if waitForResult
    /// stayed true; clearing the flag earlier ends the loop without calling it.
    /// </summary>
    private IEnumerator EnterRoomTimer()
    {
        int timer = 0;
        while (true)
        {
            if (waitForResult == false)
            {
                break;
            }

            timer += 1;
            if (timer >= 4)
            {
                if (waitForResult == true && enterRoomTimerOut != null)
                {
                    enterRoomTimerOut();
                }
                break;
            }
            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }

    private void OnBtnGoTo(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        ApplicationFacade.Instance.CreateUIHandle(UIManager.UIName.UI2v2ActivityPanel, null, UIManager.UIOpenAction.DestorySameLayer);
        ApplicationFacade.Instance.SendNotification("Goto2v2");
    }

    /// <summary>
    /// Requests the reward for the first sub-task only, as a single, not doubled, claim sent
    /// through the happyBag notification.
    /// </summary>
    private void OnBtnGet(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        if (happy2V2ActData != null && happy2V2ActData.subTask.Count > 0)
        {
            var taskData = new TaskGetRewardData();
            taskData.taskId = happy2V2ActData.subTask[0].taskCompleteDetail.taskId;
            taskData.kindId = happy2V2ActData.subTask[0].taskCompleteDetail.kindId;
            taskData.action = "getreward";
            taskData.isDouble = 0;
            ApplicationFacade.Instance.SendNotification(ApplicationFacade.happyBag, taskData);
        }
    }
}

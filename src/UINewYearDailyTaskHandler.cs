/*
 * Fills the daily task list of the New Year panel with one item per subtask whose kindId is
 * configured in GameConstDataMgr.newYearActConfg.DailyTaskKindId. Each item shows the task's
 * reward and progress and one of three buttons chosen by status. InitActiity rebuilds the items,
 * picks a task to guide to, scrolls the list to it and may point the guiding hand at its button.
 * RefreshTaskState later merges changed details and redraws the same items. mgrs holds items only
 * for configured subtasks, so each draw turns a subtask position into an mgrs position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using System;
using LGui;

public class UINewYearDailyTaskHandler : MonoBehaviour
{

    LGuiBase itemParent;
    string SortingLayerName;
    ActivityData dailyTaskActData;
    //记录的是第几个item
    int tabIndex;
    /// <summary>
    /// Position in subTask, not in mgrs, of the task to guide to; if no task qualifies, it keeps
    /// the value from an earlier call.
    /// </summary>
    int moveIndex;
    /// <summary>
    /// Set when this handler points the hand at a task button, so a drag resets only a hand this
    /// handler placed.
    /// </summary>
    bool hasHand = false;
    LGuiRootMgr rootMgr;
    /// <summary>
    /// Only stores references; no items exist until InitActiity runs.
    /// </summary>
    public void InitPanel(LGuiRootMgr mgr,LGuiBase aItemParent, string aSortingLayerName, int tabIndex)
    {
        rootMgr = mgr;
        this.tabIndex = tabIndex;
        itemParent = aItemParent;
        SortingLayerName = aSortingLayerName;
        itemParent.AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
    }

    public void InitActiity(ActivityData actData,int _tabIndex)
    {
        // Removes the old items and their managers so that a repeat call does not stack a second
        // set.
        itemParent.DestroyChildren();
        mgrs.Clear();
        this.dailyTaskActData = actData;
        if (dailyTaskActData != null)
        {
            int index = 0;
            bool isMoved = false;
            // The first pass takes the first configured subtask in status 1, the one with the
            // getreward button; the second pass runs only if none is found and takes the first
            // configured subtask in status 0.
            for (int i = 0; i < dailyTaskActData.subTask.Count; i++)
            {
                string kindId = dailyTaskActData.subTask[i].taskCompleteDetail.kindId.ToString();
                if (GameConstDataMgr.newYearActConfg.DailyTaskKindId.ContainsKey(kindId))
                {
                    //引导完成
                    if (!isMoved && dailyTaskActData.subTask[i].taskCompleteDetail.status == 1)
                    {
                        moveIndex = i;
                        isMoved = true;
                    }
                }
            }

            if (!isMoved)
            {
                for (int i = 0; i < dailyTaskActData.subTask.Count; i++)
                {
                    string kindId = dailyTaskActData.subTask[i].taskCompleteDetail.kindId.ToString();
                    if (GameConstDataMgr.newYearActConfg.DailyTaskKindId.ContainsKey(kindId))
                    {
                        //引导进度
                        if (dailyTaskActData.subTask[i].taskCompleteDetail.status == 0)
                        {
                            moveIndex = i;
                            break;
                        }
                    }
                }
            }


            RectTransform rect = itemParent.GetComponent<RectTransform>();
            // The row height comes from the grid's cell size, so the scroll distance matches the
            // layout.
            float itemSizeY = rect.GetComponent<GridLayoutGroup>().cellSize.y;

            int newMoveIndex = moveIndex;
            if (moveIndex > 0 && moveIndex == index - 1)
            {
                newMoveIndex = moveIndex - 1;
            }
            // Moves the list by one row per preceding subtask; with moveIndex 3 and a cell height
            // of 150, y grows by 450. moveIndex also counts unconfigured subtasks. The shift is
            // added to the current position, which the panel resets in OnShow.
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, rect.anchoredPosition.y + newMoveIndex * itemSizeY);

            for (int i = 0; i < dailyTaskActData.subTask.Count; i++)
            {
                TaskCompleteDetail completeDetail = dailyTaskActData.subTask[i].taskCompleteDetail;
                string kindId = completeDetail.kindId.ToString();
                if (GameConstDataMgr.newYearActConfg.DailyTaskKindId.ContainsKey(kindId))
                {
                    var item = LGuiGlobal.Mgr.CreateModule(itemParent, "M_XinnianRenwu", 0, SortingLayerName);
                    // Names run 0, 1, 2 in creation order and serve as the item's red point node
                    // name.
                    item.gameObject.name = "M_XinnianRenwu_" + index++;
                    mgrs.Add(item);

                    Singleton<RedPointManager>.instance.SetNodeUI("RedPointYuanXiaoSystem", item.gameObject.name, item.Get("btn_get2"), RedPointType.redPoint);
                    // Passing _tabIndex lets the hand appear during this build; refreshes use the
                    // default -1 and so never move the hand.
                    RefreshOneTaskState(completeDetail, i,_tabIndex);

                }
            }

        }
        else
        {
            Debug.LogError("DailyTask ActivityData is error");
        }
        // Dragging the scroll view resets any hand this handler showed and clears the flag.
        ScrollRect.ScrollRectEvent beginDrag = new ScrollRect.ScrollRectEvent();
        beginDrag.AddListener((value) =>
        {
            if (hasHand)
            {
                MonoSingleton<UIHandManager>.Instance.HandReset();
            }
            hasHand = false;
        });
        rootMgr.Get("GridVScrollView").GetComponent<LGuiScrollRect>().SetBeginDrag(beginDrag);
    }





    /// <summary>
    /// Replaces each subtask's detail with the changed detail that has the same kindId, then
    /// redraws every item; if two changes share a kindId, the later one wins.
    /// </summary>
    public void RefreshTaskState(List<TaskCompleteDetail> changeDetails)
    {
        if (dailyTaskActData != null)
        {
            for (int i = 0; i < dailyTaskActData.subTask.Count; i++)
            {
                for (int j = 0; j < changeDetails.Count; j++)
                {
                    if (dailyTaskActData.subTask[i].taskCompleteDetail.kindId == changeDetails[j].kindId)
                    {
                        dailyTaskActData.subTask[i].taskCompleteDetail = changeDetails[j];
                    }
                }
            }

            RefreshState();
        }
        else
        {
            Debug.LogError("dailyTaskActData is null");
        }
    }

    void RefreshState()
    {
        if (dailyTaskActData != null)
        {
            for (int i = 0; i < dailyTaskActData.subTask.Count; i++)
            {
                TaskCompleteDetail completeDetail = dailyTaskActData.subTask[i].taskCompleteDetail;
                // Runs for every subtask, so each unconfigured kindId logs an error on every
                // refresh.
                RefreshOneTaskState(completeDetail, i);
            }
        }
        else
        {
            Debug.LogError("DailyTask ActivityData is error");
        }
    }


    /// <summary>
    /// Draws one subtask into its item. mgrIndex counts the configured subtasks before index,
    /// because unconfigured ones have no item. Example: with kinds configured, unconfigured,
    /// configured, index 2 maps to mgrs[1].
    /// </summary>
    void RefreshOneTaskState(TaskCompleteDetail completeDetail,int index,int _tabIndex=-1)
    {
        
        string kindId = completeDetail.kindId.ToString();
        if (GameConstDataMgr.newYearActConfg.DailyTaskKindId.ContainsKey(kindId))
        {
            KindIdData taskData = GameConstDataMgr.newYearActConfg.DailyTaskKindId[kindId];
            int mgrIndex = 0;
            for (int i = 0; i < index; i++)
            {
                if (GameConstDataMgr.newYearActConfg.DailyTaskKindId.ContainsKey(dailyTaskActData.subTask[i].taskCompleteDetail.kindId.ToString()))
                {
                    mgrIndex++;
                }
            }
            var mgr = mgrs[mgrIndex];
            if (taskData.rewardContent.Count >0)
            {
                (mgr.Get("Zuanshirenwu") as LGuiImage).ImageName = taskData.rewardContent[0].picUrl;
                (mgr.Get("Tx_neirongrenwu_1") as LGuiText).Text = taskData.rewardContent[0].count.ToString();       
            }
            (mgr.Get("Tx_neirongrenwu_2") as LGuiText).Text = taskData.desc + " " + completeDetail.progress + "/" + taskData.progressMax;
            var btn = mgr.Get("btn_get");
            var btn2 = mgr.Get("btn_get2");
            var btnGray = mgr.Get("btn_get_gray");
            (mgr.Get("text_2") as LGuiText).Text = "已领取";
            // Status 0 shows btn_get (go and play), 1 shows btn_get2 (claim) and 2 shows the gray
            // button; any other value hides all three.
            btn.gameObject.SetActive(completeDetail.status == 0);
            btn2.gameObject.SetActive(completeDetail.status == 1);
            btnGray.gameObject.SetActive(completeDetail.status == 2);
            LGuiBase handTargetBtn = null;
            if (completeDetail.status == 0)
            {
                handTargetBtn = btn;
            }
            else if (completeDetail.status == 1)
            {
                handTargetBtn = btn2;
            }
            // Only the guided task gets the hand, and only during InitActiity with a matching tab
            // index.
            if (handTargetBtn != null && moveIndex == index&&tabIndex==_tabIndex)
            {
                hasHand = true;
                MonoSingleton<UIHandManager>.Instance.TweenHand2Target(handTargetBtn, "UI", UIHandManager.HandPriority.Center, 804);
            }
            // Click handlers are bound again on every draw, carrying the current config and
            // detail.
            btn.AddOnClick(OnBtnGoToPlay, taskData);
            btn2.AddOnClick(OnBtnGet, new DoubleTaskRewardArg(completeDetail.taskId,completeDetail.kindId, 0));
        }
        else
        {
            Debug.LogError("DailyTaskKindId don't contain kindId:" + kindId);
        }
        
    }

    void OnBtnGoToPlay(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        KindIdData taskIdData = Arguments as KindIdData;
        if (taskIdData.buttonState!=null && taskIdData.buttonState.Count != 0)
        {
            string todo = taskIdData.buttonState[0].todo;
            string matchName = "xueliu";
            if (todo.Contains("xueliu"))
            {
                matchName = "xueliu";
            }
            else if (todo.Contains("xuezhan"))
            {
                matchName = "xuezhan";
            }
            else if (todo.Contains("jipinghu"))
            {
                matchName = "jipinghu";
            }
            else if (todo.Contains("erren"))
            {
                matchName = "erren";
            }
            else if (todo.Contains("dazhong"))
            {
                matchName = "dazhong";
            }
            else
            {
                matchName = "xueliu";
            }
            UIManager.DestroyUI(UINewYearActivityPanel.Name);
            ApplicationFacade.Instance.SendNotification("GoToSelectRoom", matchName);
        }

    }

    /// <summary>
    /// Sends a getreward request on the happyBag notification; isDouble is 0, as bound in
    /// RefreshOneTaskState.
    /// </summary>
    void OnBtnGet(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        DoubleTaskRewardArg doubleTaskRewardArg= Arguments as DoubleTaskRewardArg;
        TaskGetRewardData taskGetRewardData = new TaskGetRewardData();
        taskGetRewardData.taskId = doubleTaskRewardArg.taskId;
        taskGetRewardData.kindId = doubleTaskRewardArg.kindId;
        taskGetRewardData.action = "getreward";
        taskGetRewardData.isDouble = doubleTaskRewardArg.isDouble;
        ApplicationFacade.Instance.SendNotification("happyBag", taskGetRewardData);
    }


    List<LGuiRootMgr> mgrs = new List<LGuiRootMgr>();
    float itemSizeY = 147.4f;
}

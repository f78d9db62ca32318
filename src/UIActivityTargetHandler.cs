/*
 * Serves as the base for activity panels that list one row per sub-task. CreateSubTaskItem builds
 * a UIActivityTargetAchieveHandler row for each sub-task and relays its claim clicks. It picks a
 * focus row and scrolls the content toward it. It also makes any drag start reset the guide hand.
 * RefreshPanelAboutDynamic then pushes each sub-task's detail into its row and flags the focus row
 * for the hand.
 */
using System.Collections.Generic;
using UnityEngine;
using LGui;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class UIActivityTargetHandler : UIActivityHandler
{
    #region INIT
    /// <summary>
    /// Rows in the same order as activityData.subTask, so index i pairs a row with subTask[i].
    /// </summary>
    protected List<UIActivityTargetAchieveHandler> achieveHandler = new List<UIActivityTargetAchieveHandler>();
    /// <summary>
    /// Focus row: the first claimable sub-task, otherwise the first with status 0, otherwise 0.
    /// </summary>
    protected int moveIndex = 0;
    /// <summary>
    /// True while this panel's tab owns the guide hand; a drag resets the hand only then.
    /// </summary>
    protected bool hasHand = false;

    private void OnDestroy()
    {
        achieveHandler.Clear();
    }

    protected void CreateSubTaskItem(LGuiBase parent,string uiName,string ContentName,string GridVScrollViewName,string AchieveIconName,string redPointSystem)
    {
        // Marks that a claimable (status 1) sub-task was found, so later ones do not move the
        // focus.
        bool flag = false;
        for (int i = 0; i < activityData.subTask.Count; i++)
        {
            if (!flag && activityData.subTask[i].taskCompleteDetail.status == 1)
            {
                moveIndex = i;
                flag = true;
            }

            LGuiRootMgr mgr = LGuiGlobal.Mgr.CreateModule(parent, uiName, 0);
            UIActivityTargetAchieveHandler uIActivityTargetAchieveHandler = mgr.gameObject.AddComponent<UIActivityTargetAchieveHandler>();
            uIActivityTargetAchieveHandler.InitHandler(mgr, baseUI, new UIActivityTargetAchieveHandler.ActivityTargetAchieveData
            {
                kindId = kindIdDatas != null ? kindIdDatas[i] : null,
                nameSufix = nameSufix,
                tabIndex = index,
                index = i,
                _isCloseWhenReceive = isCloseWhenReceive,
                Achieve_Icon = AchieveIconName,
                redPointSystemName = redPointSystem,
            });
            // The lambda reads this panel's callback at click time, so a callback assigned after
            // the rows are built is still used.
            uIActivityTargetAchieveHandler.OnBtnGetRewardClickCall = (taskCompleteDetail, isCloseWhen) =>
            {
                OnBtnGetRewardClickCall?.Invoke(taskCompleteDetail, isCloseWhen);
            };
            achieveHandler.Add(uIActivityTargetAchieveHandler);
        }
        // With no claimable task, the focus falls to the first unfinished one.
        if (!flag)
        {
            for (int i = 0; i < activityData.subTask.Count; i++)
            {
                if (activityData.subTask[i].taskCompleteDetail.status == 0)
                {
                    moveIndex = i;
                    break;
                }
            }
        }
        RectTransform content = rootMgr.Get(ContentName).GetComponent<RectTransform>();
        var rectSize = rootMgr.Get(ContentName).GetComponent<GridLayoutGroup>().cellSize;
        
        // Scrolls one cell per row before the focus, but stops one short at the last row. For
        // example, with 5 rows and cell height 100, focus 2 moves 200 and focus 4 moves 300.
        int moveCount = moveIndex;
        if (moveIndex > 0 && moveIndex == (activityData.subTask.Count - 1))
        {
            moveCount = moveIndex - 1;
        }
        content.anchoredPosition = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y + moveCount * rectSize.y);
        ScrollRect.ScrollRectEvent scrollRectEvent = new ScrollRect.ScrollRectEvent();
        // Any drag start removes a guide hand shown by this panel.
        scrollRectEvent.AddListener((Vector2 offset) =>
        {
            if (hasHand)
            {
                MonoSingleton<UIHandManager>.Instance.HandReset();
            }
            hasHand = false;
        });
        rootMgr.Get(GridVScrollViewName).GetComponent<LGuiScrollRect>().SetBeginDrag(scrollRectEvent);
    } 


    /// <summary>
    /// 刷新界面(动态文本)
    /// </summary>
    /// <param name="switchTab">活动的tab标识</param>
    protected override void RefreshPanelAboutDynamic(int switchTab) 
    {
        // Rows are refreshed only when the task and kind lists line up.
        if (activityData.subTask.Count == 0 || activityData.subTask.Count != kindIdDatas.Count)
        {
            return;
        }
        for (int i = 0; i < achieveHandler.Count; i++)
        {
            achieveHandler[i].RefreshHandler(new UIActivityTargetAchieveHandler.ActivityTargetAchieveRefreshData
            {
                task = activityData.subTask[i].taskCompleteDetail,
                isShowHand = i == moveIndex,
                tabIndex = switchTab,
            });
        }

        // Records whether the hand could have been shown, which is only when this panel's tab is
        // the one switched to.
        hasHand = index == switchTab;
    }
    #endregion INIT
}

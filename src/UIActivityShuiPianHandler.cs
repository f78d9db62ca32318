/*
 * Builds one exchange page per sub-task of the activity, scrolls the page container so the first
 * exchangeable sub-task is in view, and refreshes each page from its task detail. InitHandler runs
 * the base initialization and then CreateSubTaskItem, which fills shuiPianHandler in sub-task
 * order. RefreshPanelAboutDynamic later reads that list by the same index, so pages,
 * activityData.subTask entries and kindIdDatas must line up one to one. moveIndex marks the page
 * that shows the hand hint, and hasHand records whether the hint is live so that the first drag of
 * the scroll view resets it. ShuiPianData and ShuiPianItemData are plain data holders.
 */
using System.Collections.Generic;
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class ShuiPianData
{
    //活动id，兑换关系依据
    public int id;
    //换取游戏券，蓝色水分食用碎片数
    public int pieceCnt;
    //兑换所需至
    public int costShuiPianNum;
    //兑换状态，1表示成功兑换，2表示兑换错误，3表示兑换次数已达上限，4代表获得奖励不需要兑换
    public hall_activitySvrCmd.PieceQueryError exchangeStatus;
    public List<ShuiPianItemData> shuiPianItemConstDatas = new List<ShuiPianItemData>();
}

public class ShuiPianItemData
{
    public int count;
    public string itemId;
    public string picUrl;
    public string des;
    public string name;
}

public class UIActivityShuiPianHandler : UIActivityHandler
{
    /// <summary>
    /// Index into activityData.subTask of the first sub-task whose status is CanExchange. It sets
    /// both the initial scroll offset and which page gets isShowHand.
    /// </summary>
    protected int moveIndex = 0;

    private LGuiText time;
    /// <summary>
    /// Set true by a refresh of this handler's own tab (index == switchTab). Cleared by the first
    /// drag of the scroll view.
    /// </summary>
    protected bool hasHand = false;
    protected List<UIActivityShuiPianPageHandler> shuiPianHandler = new List<UIActivityShuiPianPageHandler>();
    private void OnDestroy()
    {
        shuiPianHandler.Clear();
    }

    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI, object arg)
    {
        base.InitHandler(lGuiRootMgr, baseUI, arg);
        // Page creation runs after the base initialization, because it reads rootMgr, activityData
        // and kindIdDatas.
        CreateSubTaskItem();
    }


    protected override void InitComponent(LGuiRootMgr mgr)
    {
        base.InitComponent(mgr);
        gameObject.name = mgr.name + nameSufix;
        time = mgr.Get("Tx_title") as LGuiText;
    }

    protected override void RefreshPanelAboutStatic()
    {
        // Keeps only the text before the first space of each time and turns its hyphens into dots,
        // then joins start and end with a hyphen. A time with no space is used whole.
        time.Text = activityData.startTime.Split(' ')[0].Replace('-', '.') + "-" + activityData.endTime.Split(' ')[0].Replace('-', '.');
    }

    protected void CreateSubTaskItem()
    {
        bool flag = false;
        // Only the first sub-task with CanExchange sets moveIndex; when none does, it stays
        // 0.
        for (int i = 0; i < activityData.subTask.Count; i++)
        {
            // The cast assumes every sub-task detail is a TaskPieceCompleteDetail; any other type
            // throws InvalidCastException.
            if (!flag && ((TaskPieceCompleteDetail)activityData.subTask[i].taskCompleteDetail).status == (int)hall_activitySvrCmd.PieceQueryError.CanExchange)
            {
                moveIndex = i;
                flag = true;
            }

            // Every page is created under Shuipian_Pages in loop order, so the grid shows pages in
            // sub-task order.
            LGuiRootMgr shuiPian = LGuiGlobal.Mgr.CreateModule(rootMgr.Get("Shuipian_Pages"), "M_Activity_Shuipian_Page");
            UIActivityShuiPianPageHandler shuiPianPage = shuiPian.gameObject.AddComponent<UIActivityShuiPianPageHandler>();

            // kindIdDatas is indexed by sub-task position, so a kindIdDatas shorter than subTask
            // throws here.
            shuiPianPage.InitHandler(shuiPian, baseUI, new UIActivityShuiPianPageHandler.ActivityShuiPianPage()
            {
                kindId = kindIdDatas[i],
                nameSufix = nameSufix,
                tabIndex = index,
                index = i,
                _isCloseWhenReceive = isCloseWhenReceive,
                IconName = "Achieve_Icon_suipian",
                redPointSystemName = "RedPointActivitySystem"
            });

            shuiPianHandler.Add(shuiPianPage);
        }

        // The container is shifted up by whole grid cells so the chosen page starts near the top
        // of the view.
        RectTransform rectTransform = rootMgr.Get("Shuipian_Pages").GetComponent<RectTransform>();
        float offestY = rootMgr.Get("Shuipian_Pages").GetComponent<GridLayoutGroup>().cellSize.y;
        int tmpIndex = moveIndex;
        // When the chosen page is the last one, the shift stops one cell short. For example, with
        // 5 sub-tasks, moveIndex 4 and cellSize.y 200, tmpIndex is 3 and y grows by 600, which
        // leaves the previous page in view as well.
        if (moveIndex > 0 && moveIndex == activityData.subTask.Count - 1)
        {
            tmpIndex = moveIndex - 1;
        }
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y + tmpIndex * offestY);

        ScrollRect.ScrollRectEvent callback = new ScrollRect.ScrollRectEvent();
        // Resets the hand hint only while it is live, then marks it gone, so later drags do
        // nothing.
        callback.AddListener((Vector2 v) =>
        {
            if (hasHand)
            {
                UIHandManager.Instance.HandReset();
            }
            hasHand = false;
            return;
        });

        rootMgr.Get("GridVScrollView").GetComponent<LGuiScrollRect>().SetBeginDrag(callback);
    }

    protected override void RefreshPanelAboutDynamic(int switchTab)
    {
        // Nothing is refreshed when there are no sub-tasks or the sub-task and kind-id counts
        // differ; the counts and activity type are logged instead.
        if (activityData.subTask.Count==0 || activityData.subTask.Count!=kindIdDatas.Count)
        {
            Debug.LogError(activityData.subTask.Count);
            Debug.LogError(kindIdDatas.Count);
            Debug.LogError(activityData.activityType);
            Debug.LogError("UIActivityShuiPianHandler has error");
            return;
        }

        // Each page is paired with the sub-task at the same index, and only the page at moveIndex
        // is asked to show the hand.
        for (int i = 0; i < shuiPianHandler.Count; i++)
        {
            shuiPianHandler[i].RefreshHandler(new UIActivityShuiPianPageHandler.ActivityShuiPianPageRefreshData()
            {
                task = ((TaskPieceCompleteDetail)activityData.subTask[i].taskCompleteDetail),
                isShowHand = i == moveIndex,
                tabIndex = switchTab
            });
        }
        hasHand = index == switchTab;
    }

}

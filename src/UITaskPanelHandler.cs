/*
 * Drives one row of the task list. DoubleTaskRewardArg carries the task id, kind id, a 0/1 double
 * flag and the close-on-receive flag from a row's claim to the mediator's reward request.
 * InitHandler names the row by its index and prepares the claim button's looping scale tween.
 * RefreshHandler runs on every task refresh: it fills texts, progress, reward and title from the
 * task data and shows only the widget that matches the task status. A claim click raises
 * OnBtnShowRewardClickCall with the row's task detail and close flag.
 */
using LGui;
using PureMVC.Patterns.Proxy;
using System;
using Talnotia.GFrame;
using UnityEngine;

public class DoubleTaskRewardArg
{
    public int taskId;
    public int kindId;
    /// <summary>
    /// 1 requests a doubled reward and 0 a normal one; BtnGetReward copies the value into the
    /// request.
    /// </summary>
    public int isDouble;
    public bool isCloseWhenReceive;
    public DoubleTaskRewardArg(int aTaskId, int aKindId, int aIsDouble, bool aIsCloseWhenReceive = true)
    {
        this.taskId = aTaskId;
        this.kindId = aKindId;
        this.isDouble = aIsDouble;
        // aIsCloseWhenReceive defaults to true when omitted, as in the mediator's double-reward
        // path.
        this.isCloseWhenReceive = aIsCloseWhenReceive;
    }
}

public class UITaskPanelHandler : UIHandlerBase
{
    #region 组件 
    public LGuiImageNum txGet;
    public LGuiText txComplete;
    public LGuiText txChange;

    public Action<TaskCompleteDetail, bool> OnBtnShowRewardClickCall;

    #endregion

    #region 初始化部分

    public class InitTaskData
    {
        public int index;
        public bool isCloseWhenReceive; 
    }

    private bool isCloseWhenReceive;
    /// <summary>
    /// arg must be an InitTaskData; anything else leaves initD null, and the next line then throws
    /// NullReferenceException.
    /// </summary>
    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI, System.Object arg)
    {
        base.InitHandler(lGuiRootMgr, baseUI, arg);
        InitTaskData initD = arg as InitTaskData;
        this.isCloseWhenReceive = initD.isCloseWhenReceive;

        LGuiRootMgr taskMgr = lGuiRootMgr; 
        // The name, for example "Task_Common_1" for index 1, is also the red point key used in
        // RefreshHandler.
        taskMgr.gameObject.name = "Task_Common_" + initD.index;

        //显示领取的动画   
        LGuiBase Btn_Get = taskMgr.Get("btn_Get");
        // The button is turned on so the ScaleLoop tween can start, then hidden until a task
        // reaches Get status.
        Btn_Get.gameObject.SetActive(true);
        Btn_Get.SetTweenType(TweenType.ScaleLoop);
        Btn_Get.PlayTween();
        Btn_Get.gameObject.SetActive(false);
        SetDynamicNode();
    }


    #endregion

    /// <summary>
    /// Arguments is the TaskCompleteDetail bound by RefreshHandler's AddOnClick.
    /// </summary>
    private void OnBtnShowReward(LGui.LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        OnBtnShowRewardClickCall?.Invoke((TaskCompleteDetail)Arguments, isCloseWhenReceive); 
    }

    /// <summary>
    /// Looks every node up again on each refresh and caches only the three text fields between
    /// calls.
    /// </summary>
    public override void RefreshHandler(System.Object data)
    {
        RefreshData refreshD = data as RefreshData;
        RefreshTaskData taskD = refreshD.refreshTaskData;
        LGuiRootMgr taskMgr = refreshD.taskMgr;
        bool isShowHand = refreshD.isShowHand;

        TaskCompleteDetail taskCompleteDetail  = taskD.taskCompleteDetail;
        KindIdData kindD = taskD.kindIdData;

        //文本  
        txGet = taskMgr.Get("Tx_Get") as LGuiImageNum;
        txGet.Text = "立即领取";
        txComplete = taskMgr.Get("Tx_Complete") as LGuiText;
        txComplete.Text = "已完成";

        LGuiText Tx_Task_1 = taskMgr.Get("Tx_Task_1") as LGuiText;
        Tx_Task_1.Text = kindD.gameType;
        LGuiText Tx_Task_2 = taskMgr.Get("Tx_Task_2") as LGuiText;
        Tx_Task_2.Text = kindD.desc;

        LGuiBase Btn_Get = taskMgr.Get("btn_Get");
        // The claim button shows only in Get status, the completed mark only in Received, and the
        // progress bar only in Reading.
        Btn_Get.gameObject.SetActive(taskCompleteDetail.status == (int)TaskStatus.Get);

        Singleton<RedPointManager>.instance.SetNodeUI("RedPointTaskSystem", taskMgr.gameObject.name, Btn_Get, RedPointType.redPoint, baseUI.RootDynamic.transform);

        if(isShowHand == true)
        {
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(Btn_Get, AssetPackage.UI, UIHandManager.HandPriority.Center, 804, Vector3.zero, this.baseUI.RootDynamic.transform);
        }

        // Rebinding here carries the current task detail as the click argument.
        Btn_Get.AddOnClick(OnBtnShowReward, taskCompleteDetail, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        LGuiBase ReadOK = taskMgr.Get("btn_Complete");
        ReadOK.gameObject.SetActive(taskCompleteDetail.status == (int)TaskStatus.Received);

        LGuiText Tx_Progress = taskMgr.Get("Tx_Progress") as LGuiText;
        Tx_Progress.Text = taskCompleteDetail.progress + "/" + kindD.progressMax;

        LGuiBase Progress = taskMgr.Get("Progress");
        Progress.gameObject.SetActive(taskCompleteDetail.status == (int)TaskStatus.Reading); 
        // Example: progress 3 with progressMax 4 gives 0.75. Dividing by a double keeps the
        // fraction, which is rounded to two places.
        Progress.GetComponent<LGui.LGuiSlider>().ExValue = (float)Math.Round(taskCompleteDetail.progress / (double)kindD.progressMax, 2);
        LGuiImageNum ImageNum = taskMgr.Get("Num_Prize") as LGuiImageNum;
        ImageNum.Text = kindD.rewardCount + "";


        LGuiImage taskBg = taskMgr.Get("Title") as LGuiImage;
        string[] taskBgName = new string[] { "Task_Text_01", "Task_Text_02", "Task_Text_03" };
        // taskType indexes the title image array, so it has to be 0, 1 or 2.
        taskBg.ImageName = taskBgName[kindD.taskType];

        LGuiImage Icon = taskMgr.Get("Icon_Prize") as LGuiImage;
        // Uses the first reward entry's picture as the icon, so rewardContent must not be empty.
        Icon.ImageName = kindD.rewardContent[0].picUrl;

    }

    public class RefreshData
    {
        public RefreshTaskData refreshTaskData;
        public LGuiRootMgr taskMgr;
        public bool isShowHand;
    }
}

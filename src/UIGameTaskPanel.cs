/*
 * Shows the current in-game task in the top-left corner, using a 3D model picked by task type, a
 * text that shows progress, a countdown or a claim label, and a glow effect when a reward is
 * ready. RefreshTask takes the first entry of the update list, swaps the model and redraws; status
 * 0 means in progress and status 1 means complete. Timer tasks count down once per second in
 * Update and report the end through OnSendCompleteCall. Every outside effect goes through the
 * Action callbacks the mediator wires up. Once every task is done, the panel hides itself and
 * ignores further refreshes.
 */
using System;
using System.Collections.Generic;
using pb;
using PureMVC.Patterns;
using UnityEngine;
using LGui;
public class UIGameTaskPanel : ModuleUI
{
    public const string UIGameTaskMediatorName = "UIGameTaskMediatorName";


    public int currentId = 101145;
    private int headId = 101145;
    private GameObject taskModel;
    public LGuiRootMgr gameUIPanelMgr;
    public LGuiRootMgr taskhMgr;
    private LGuiBase taskAnim;
    private LGuiText taskText;
    private LGuiBase taskIcon;
    public LGuiBase renwudi;
    public GameObject fxRenwu;

    private TaskCompleteDetail taskDetail;
    private KindIdData kindIdData;

    /// <summary>
    /// Countdown state: taskTimer collects frame time up to one second, totalTime holds the seconds
    /// left, and isInTimer lets Update run the countdown.
    /// </summary>
    private float taskTimer;
    private int totalTime;
    private bool isInTimer;
    /// <summary>
    /// Set once the last task is done. It is private and never cleared in this class, so every
    /// later RefreshTask returns early.
    /// </summary>
    private bool isCompleteAll;

    private string maJinagIdleAnimation = "Majiang_Idle";
    private string maJinagMoveAnimation = "Majiang_Move";
    private string tableIdleAnimation = "Table_Idle";
    private string tableMoveAnimation = "Table_Move";
    private string timeIdleAnimation = "Time_Idle";
    private string timeMoveAnimation = "Time_Move";


    /// <summary>
    /// Codes compared with kindIdData.taskType; any type other than these falls back to the majiang
    /// model.
    /// </summary>
    public const int timerType = 6;
    public const int pengType = 7;
    public const int gameType = 5;

    public Action<TaskGetRewardData> OnBtnGetCall;
    public Action<ShowGameTaskArg> OnShowPopCall;
    public Action<ShowGameTaskArg> OnChangePopCall;
    public Action<int, int> OnSendCompleteCall;

    public Action<bool> CanReceiveRewardCallBack;
    public Action<bool> IsAllCompleteCallBack;
    public Action OnResetCallBack;
    public override void OnCreate(System.Object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        var mTaskPanel = gameUIPanelMgr.Get("TopLeft");
        // The task layout is created under the TopLeft node of the game UI root passed in as arg.
        taskhMgr = LGuiGlobal.Mgr.CreateModule((LGuiBase)mTaskPanel, "Playing_renwu", 0, gameUIPanelMgr.mSortingLayerName); 
        taskAnim = taskhMgr.Get("renwu_anim");
        taskText = taskhMgr.Get("renwutext") as LGuiText;
        taskIcon = taskhMgr.Get("renwu_icon");
        renwudi = taskhMgr.Get("renwudi");
    }
    public void Show(bool isShow)
    {
        taskhMgr.gameObject.SetActive(isShow);
    }
    private void DespawnRenwuFx()
    {
        if (fxRenwu != null)
        {
            Singleton<FXManager>.instance.DespawnFX(fxRenwu.transform);
            fxRenwu = null;
        }
    }
    private void LoadRenwuFx()
    {
        if (fxRenwu == null)
        {
            // The glow is created only while none exists and is kept until DespawnRenwuFx, so
            // repeated complete refreshes do not stack effects.
            fxRenwu = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Renwu", renwudi.transform);
            Singleton<UIManager>.instance.SetFxOrder(fxRenwu, 801,taskhMgr.mSortingLayerName);
        }
    }
    public void RefreshTask(List<RefreshTaskData> refreshTaskDatas)
    {
        if (isCompleteAll)
        {
            CanReceiveRewardCallBack?.Invoke(false);
            return;
        }
        IsAllCompleteCallBack?.Invoke(false);
        // Only the first entry is read, so the list must contain at least one item. No next quest
        // (-1) with status 2 marks everything done, yet the entry is still applied below;
        // UpdatePanel has no branch for status 2, so only the model changes.
        if (refreshTaskDatas[0].kindIdData.nextQuest == -1 && refreshTaskDatas[0].taskCompleteDetail.status == 2)
        {
            SetCompleteAllTask();
        }

        SetCurrentTask(refreshTaskDatas[0]);
        UpdatePanel();
    }
    private void SetCurrentTask(RefreshTaskData aData)
    {
        taskDetail = aData.taskCompleteDetail;
        kindIdData = aData.kindIdData;
        ChangeTaskModel(kindIdData.taskType);
    }
    private void UpdatePanel()
    {
        if (taskDetail.status == 0)
        {
            CanReceiveRewardCallBack?.Invoke(false);
            if (kindIdData.taskType == timerType)
            {
                int total = kindIdData.progressMax;
                taskText.Text = GetTimeText(total);
                // Each status-0 refresh of a timer task restarts the countdown from progressMax,
                // and the time already counted is lost.
                SetBeginToTimer(total);

                taskModel?.GetComponent<Animator>().Play(timeIdleAnimation);
            }
            else
            {
                // The text is the gameType prefix, then progress, a slash and the maximum;
                // progress 2 with a maximum of 5 ends in 2/5.
                taskText.Text = kindIdData.gameType+taskDetail.progress +"/"+ kindIdData.progressMax;
              

                if (kindIdData.taskType == gameType)
                {
                    taskModel?.GetComponent<Animator>().Play(tableMoveAnimation);
                }
                else if (kindIdData.taskType == pengType)
                {
                    taskModel?.GetComponent<Animator>().Play(maJinagMoveAnimation);
                }
            }
            // While the task is in progress, clicking the text or the icon opens the popup for the
            // current task.
            taskText.AddOnClick(new FEventHandleLGui(OnBtnPopUI), null, BtnAnimType.ColorBlack, ClickType.Open,SoundName.clickInterface);
            taskIcon.AddOnClick(new FEventHandleLGui(OnBtnPopUI), null, BtnAnimType.ColorBlack, ClickType.Open,SoundName.clickInterface);
            DespawnRenwuFx();
        }
        else if (taskDetail.status == 1)//是完成的啊！
        {
            // A finished timer task stops its countdown, so Update no longer overwrites the claim
            // label.
            if (kindIdData.taskType == timerType)
                InitTimer();

            LoadRenwuFx();
            //任务完成 切换为UI亮光
            CanReceiveRewardCallBack?.Invoke(true);
            taskText.Text = "领奖";
            TaskGetRewardData getData = new TaskGetRewardData();
            getData.taskId = taskDetail.taskId;
            getData.kindId = taskDetail.kindId;
            getData.action = "getreward";
            // The claim data is bound to the click, so a click sends this refresh's task id and
            // kind id with the action getreward.
            taskText.AddOnClick(new FEventHandleLGui(OnBtnGetReward), getData, BtnAnimType.None, ClickType.Open,SoundName.clickInterface);
            taskIcon.AddOnClick(new FEventHandleLGui(OnBtnGetReward), getData, BtnAnimType.None, ClickType.Open,SoundName.clickInterface);
            
            if (kindIdData.taskType == gameType)
            {
                taskModel?.GetComponent<Animator>().Play(tableMoveAnimation);
            }
            else if (kindIdData.taskType == pengType)
            {
                taskModel?.GetComponent<Animator>().Play(maJinagMoveAnimation);
            }
            else if (kindIdData.taskType == timerType)
            {
                taskModel?.GetComponent<Animator>().Play(timeMoveAnimation);
            }
            // An open popup is switched to the complete state.
            ChangeTips();
        }
    }

    private void Update()
    {
        if (isInTimer)
        {
            // Frame time adds up until it reaches one second. Then one second is taken off and any
            // remainder is dropped, so a single 1.3-second frame counts as just one second.
            taskTimer += Time.deltaTime;
            if (taskTimer >= 1)
            {
                totalTime = totalTime - 1;
                taskTimer = 0;

                // Completion is reported once, because InitTimer clears isInTimer. The line below
                // still runs with totalTime reset to 0, so the text reads 00:00.
                if (totalTime <= 0)
                {
                    SetCompleteTimerTask();
                }

                taskText.Text = GetTimeText(totalTime);
            }
        }
    }

    private void InitTimer()
    {
        isInTimer = false;
        totalTime = 0;
        taskTimer = 0;
    }

    private void SetBeginToTimer(int total)
    {
        isInTimer = true;
        totalTime = total;
        taskTimer = 0;
    }

    private void SetCompleteTimerTask()
    {
        InitTimer();
        OnSendCompleteCall?.Invoke(taskDetail.taskId, taskDetail.kindId);
    }

    private string GetTimeText(int aSecond)
    {
        // For example, 125 seconds gives min 2 and sec 5, shown as 02:05; minutes are not capped
        // at 59.
        int min = aSecond / 60;
        int sec = aSecond - min * 60;
        return string.Format("{0:D2}:{1:D2}", min, sec);
    }

    private void ChangeTaskModel(int currentType)
    {
        if (taskModel != null)
        {
            // The old model is destroyed at once, so the anim node holds at most one model from
            // earlier loads.
            GameObject.DestroyImmediate(taskModel);
            taskModel = null;
        }

        string modelName;
        if (currentType == timerType)
        {
            modelName = "Task_Time";
        }
        else if (currentType == gameType)
        {
            modelName = "Task_Table";
        }
        else
        {
            modelName = "Task_Majiang";
        }

        // The model loads through a callback and taskModel stays null until it returns, so the ?.
        // calls in UpdatePanel skip the animation until the model has loaded.
        FXManager.LoadFXNotFromPool("Avatar/Mj_Main/" + modelName, (name,obj) => 
        {
            if(obj == null)
            {
                Debug.LogError(name+"obj =null");
                return;
            }
            GameObject go = GameObject.Instantiate((obj as GameObject));
            go.transform.SetParent(taskAnim.gameObject.transform);
            go.transform.localEulerAngles = new Vector3(0, 0, 0);
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localScale = new Vector3(1, 1, 1);

            taskModel = go;

            Singleton<UIManager>.instance.SetFxOrder(taskModel, 801, gameUIPanelMgr.mSortingLayerName);
        });
    }

    private void SetCompleteAllTask()
    {
        taskhMgr.gameObject.SetActive(false);
        isCompleteAll = true;
        IsAllCompleteCallBack?.Invoke(true);
        // isCompleteAll is already true at this point, so the claim flag is reported as false.
        CanReceiveRewardCallBack?.Invoke(!isCompleteAll);
        DespawnRenwuFx();
    }

    private void OnBtnGetReward(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        TaskGetRewardData getData = Arguments as TaskGetRewardData;
        OnBtnGetCall?.Invoke(getData);
    }
    private void OnBtnPopUI(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ShowTips();
    }
    //任务进行中
    private void ShowTips()
    {
        // isComplete is true only when the task status is 1.
        ShowGameTaskArg arg = new ShowGameTaskArg(taskDetail.status == 1, taskDetail, kindIdData);
        OnShowPopCall?.Invoke(arg);
    }

    private void ChangeTips()
    {
        ShowGameTaskArg arg = new ShowGameTaskArg(taskDetail.status == 1, taskDetail, kindIdData);
        OnChangePopCall?.Invoke(arg);
    }

    /// <summary>
    /// Vector3.zero means there is no anchor; the little-task reward command plays no effect when
    /// it gets that value.
    /// </summary>
    public Vector3 GetPosi()
    {
        if (renwudi != null)
        {
            return renwudi.transform.position; 
        }
        return Vector3.zero;
    }
    public override void OnReset() {
        base.OnReset(); 
        DespawnRenwuFx();
        // OnResetCallBack lets the mediator clear the back-win state and reset the hover button.
        OnResetCallBack?.Invoke();
    }
    protected override void InitDataAndSetComponentState()
    {
    }


    protected override void InitPanel()
    {
    }


    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        this.AddMediator(new UIGameTaskMediator(UIGameTaskMediator.NAME, this));
    }

}

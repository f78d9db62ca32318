/*
 * Shows the task list popup. OnCreate builds three child "Task_Common" modules under the list
 * node. InitTaskCommon runs when the mediator receives refreshed task data: on its first run it
 * attaches one UITaskPanelHandler to each child, and on every run it hands each task its row. It
 * also decides whether the StartGame button appears, which happens only when every task is in
 * Reading status outside the game scene, and where the guiding hand points. Button presses and
 * showing are forwarded through Action fields the mediator fills, while disposal and hiding notify
 * the popup manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LGui;
using Talnotia.GFrame;

public class UITaskPanel : BaseUI
{
    public const string UITaskMediatorName = "UITaskMediatorName";
    public const string Name = "UITaskPanel";

    public LGuiRootMgr taskMgr;

    #region 组件
    public LGui.LGuiBase btnClose;
    /// <summary>
    /// Parent node under which the three row modules are created.
    /// </summary>
    public LGui.LGuiBase listContent;
    public LGui.LGuiBase StartGame;

    LGui.LGuiBase Box_Task;

    #endregion 组件

    #region 事件 

    public Action OnBtnCloseClickCall;
    public Action OnShowCall;
    public Action OnBtnStartGameClickCall;
    public Action OnTaskHandlerInit;

    #endregion

    /// <summary>
    /// Parallel lists: handler i drives child module i. Handlers are added only on the first
    /// InitTaskCommon.
    /// </summary>
    public List<UITaskPanelHandler> taskHandlerList = new List<UITaskPanelHandler>(); 
    public List<LGuiRootMgr> taskChildMgrList = new List<LGuiRootMgr>();

    /// <summary>
    /// Latest task list, replaced on each refresh.
    /// </summary>
    private List<RefreshTaskData> tasks = new List<RefreshTaskData>();

    /// <summary>
    /// Taken from the show argument and copied into every handler, so claiming a reward can close
    /// the panel.
    /// </summary>
    private bool isCloseWhenReceive = false;  
     
    public override int TypeZ()
    {
        return 9000;
    }

    /// <summary>
    /// Selects the LoadingTips canvas type for this panel.
    /// </summary>
    public override CanvasType GetCanvasType()
    {
        return CanvasType.LoadingTips;
    }

    #region 初始化部分 
    #region 组件初始化，按钮事件绑定

    /// <summary>
    /// showArg, when set, must be a boxed bool; any other type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        if(createUIMsg.showArg != null)
        {
            isCloseWhenReceive = (bool)createUIMsg.showArg; 
        }

        taskMgr = LGuiGlobal.Mgr.CreateModule(Root, "Task", 0, this.SortingLayerName);
        Box_Task = taskMgr.Get("Box_Task");


        btnClose = taskMgr.Get("btn_Close");
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, LGui.ClickType.Close, SoundName.clickInterface);
        listContent = taskMgr.Get("di_Task");

        StartGame = taskMgr.Get("StartGame");
        StartGame.AddOnClick(OnBtnStartGameClick, null, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);  

        // Exactly three rows are built; InitTaskCommon indexes them by position.
        for (int i = 0; i < 3; i++)
        {
            LGuiRootMgr mgr = LGuiGlobal.Mgr.CreateModule(listContent, "Task_Common", 0, "");  
            taskChildMgrList.Add(mgr);
        }
    }

    /// <summary>
    /// Before disposal, the guiding hand is reset and the popup manager is told this panel is
    /// hidden.
    /// </summary>
    public override void BeforeDispose()
    {
        MonoSingleton<UIHandManager>.Instance.HandReset(); 
        MonoSingleton<PopupManager>.Instance.HidePanelCall(UITaskPanel.Name); 
        base.BeforeDispose();
    }

    #endregion

    public override void OnShow()
    {
        EventStop.gameObject.SetActive(true);
        StopEvent(); 
        base.OnShow();
        OnShowCall?.Invoke();
    }

    public override void OnHide()
    {
        EventStop.gameObject.SetActive(false);
        base.OnHide();
        MonoSingleton<PopupManager>.Instance.HidePanelCall(UITaskPanel.Name); 
    }


    #region 刷新任务数据
    /// <summary>
    /// Requires OnCreate to have built the three child modules. Handler setup happens once, and
    /// OnTaskHandlerInit then lets the mediator subscribe to each handler's claim button.
    /// </summary>
    public void InitTaskCommon(List<RefreshTaskData> taskDetail)
    {
        if(taskHandlerList.Count == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                LGuiRootMgr mgr = taskChildMgrList[i];
                UITaskPanelHandler handler = mgr.gameObject.AddComponent<UITaskPanelHandler>();
                handler.InitHandler(mgr, this, new UITaskPanelHandler.InitTaskData { 
                    index = i,
                    isCloseWhenReceive = this.isCloseWhenReceive,
                });
                taskHandlerList.Add(handler);
            }

            OnTaskHandlerInit?.Invoke();
        }

        // Keeps the caller's list reference rather than a copy.
        tasks = taskDetail;

        // Counts tasks still in Reading status. Example: statuses Reading, Reading, Reading give 3
        // == 3, so outside the game scene StartGame shows and the hand moves to it. One task in
        // Get status gives 2 != 3 and hides the button. An empty list gives 0 == 0 and also shows
        // it.
        int finishCount = 0;
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].taskCompleteDetail.status == (int)TaskStatus.Reading)
            {
                finishCount++;
            }
        }
        if (finishCount == tasks.Count && SceneMgr.Instance.CurrentSceneName != SceneName.Game)
        {
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(StartGame, AssetPackage.UI, UIHandManager.HandPriority.Center, 804, Vector3.zero, this.RootDynamic.transform);
            StartGame.gameObject.SetActive(true); 
        }
        else
        {
            StartGame.gameObject.SetActive(false);
        }

        //查找显示手势的index
        int handShowGetIndex = -1;
        // The first task in Get status wins; later ones get no hand.
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].taskCompleteDetail.status == (int)TaskStatus.Get)
            {
                handShowGetIndex = i;
                break;
            }
        }
        // With no claimable task, the hand points at StartGame whenever the button is visible.
        if (handShowGetIndex == -1 && StartGame.gameObject.activeSelf)
        {
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(StartGame, AssetPackage.UI, UIHandManager.HandPriority.Center, 804, Vector3.zero, this.RootDynamic.transform);
        }

        // Row i gets task i. The hand flag is true only for the first Get task found above.
        for (int i = 0; i < tasks.Count; i++)
        {
            UITaskPanelHandler handler = taskHandlerList[i];
            LGuiRootMgr mgr = taskChildMgrList[i];

            handler.RefreshHandler(new UITaskPanelHandler.RefreshData
            {
                taskMgr = mgr,
                isShowHand = handShowGetIndex != -1 && handShowGetIndex == i,
                refreshTaskData = tasks[i],
            });
        }
        // With the three children built in OnCreate, every index is at most 2, so all rows are set
        // active.
        for (int i = 0; i < taskChildMgrList.Count; i++)
        {
            taskChildMgrList[i].gameObject.SetActive(i <= 2);
        }
    }
    #endregion
    #endregion


    #region 按钮响应 

    public void OnBtnClose(LGui.LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        OnBtnCloseClickCall?.Invoke();
    }

    public void OnBtnStartGameClick(LGui.LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        OnBtnStartGameClickCall?.Invoke();
    }

    #endregion


    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }

    /// <summary>
    /// Attaches the task mediator, which wires the Action fields and looks up the proxies.
    /// </summary>
    protected override void RegisterMediator()
    {
        AddMediator(new UITaskPanelMediator(UITaskPanelMediator.UITaskMediatorName, this));
    }
}

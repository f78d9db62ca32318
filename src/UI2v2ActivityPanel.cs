/*
 * Builds the 2v2 activity popup from the Xueliu2vs2 layout module and turns its button clicks into
 * public Action callbacks that UI2v2ActivityPanelMediator fills in. RefreshTask2vs2State rebinds
 * the main button from task progress. With status 0 the button opens the 2v2 flow, and with status
 * 1 it claims the reward using a TaskGetRewardData built from that task. The public waitForResult
 * flag is set by the mediator and shared with the EnterRoomTimer coroutine, which raises
 * enterRoomTimerOut about three seconds after starting if nothing has cleared the flag. Hiding or
 * resetting the panel clears the flag and stops the timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

public class UI2v2ActivityPanel : BaseUI
{
    public const string UI2v2ActivityMediatorName = "UI2v2ActivityMediatorName";

    public const string Name = "UI2v2ActivityPanel";

    #region OnCreate 创建面板时初始化
    private LGuiRootMgr ui2v2ActMgr;
    private LGuiBase diAct;

    public Action OnGoTo2v2BtnClickCall;
    public Action<TaskGetRewardData> OnGetAwardClickCall;
    public Action OnBuyClickCall;
    public Action OnShowCall;
    public Action OnHideCall;
    private LGuiBase startText;
    private LGuiBase getText;
    private LGuiBase btnGo2v2;
    private LGuiText timeText;
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // Every node used below is fetched by name from this module, so the names must match its
        // layout.
        ui2v2ActMgr = LGuiGlobal.Mgr.CreateModule(Root, "Xueliu2vs2", 0, SortingLayerName);
        // Kept so OnShow can replay the pop-up tween each time the panel opens.
        diAct = ui2v2ActMgr.Get("di_Xueliu2vs2").SetTweenType(TweenType.PopUp);

        // Close only forwards to OnBtnCloseCallBack; the mediator does the destroying.
        ui2v2ActMgr.Get("btn_Close").AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Close);
        // No click handler is attached here; RefreshTask2vs2State adds one once task progress
        // arrives.
        btnGo2v2 = ui2v2ActMgr.Get("btn_get");
        btnGo2v2.SetTweenType(TweenType.ScaleLoop);
        btnGo2v2.PlayTween();
        // The red point for the 2v2 task system is attached to the same button as the start and
        // claim actions.
        Singleton<RedPointManager>.instance.SetNodeUI("RedPoint2v2TaskSystem", ui2v2ActMgr.gameObject.name, btnGo2v2, RedPointType.redPoint);
        startText = ui2v2ActMgr.Get("Tx_Start");
        getText = ui2v2ActMgr.Get("Tx_Get");
        // Hidden at creation and not shown again anywhere in this class.
        timeText = ui2v2ActMgr.Get("Tx_Time") as LGuiText;
        timeText.gameObject.SetActive(false);
    }
    #endregion


    #region OnShow 打开面板时，刷新数据
    public override void OnShow()
    {
        EventStop.gameObject.SetActive(true);
        StopEvent();
        base.OnShow();
        diAct.PlayTween();
    }
    #endregion


    #region OnHide 关闭面板时，重置面板状态

    public override void OnHide()
    {
        EventStop.gameObject.SetActive(false);
        base.OnHide();
        // Clearing the wait state here stops a pending timeout from raising its tip after the
        // panel has closed.
        ResetWaitForResult();
    }
    #endregion

    #region 事件函数 响应交互事件
    public Action OnBtnCloseCallBack;
    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseCallBack?.Invoke();
    }

    public void OnGoTo2v2(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnGoTo2v2BtnClickCall?.Invoke();
    }

    public void OnGetAward(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnGetAwardClickCall?.Invoke((TaskGetRewardData)Arguments);
    }


    #endregion

    #region 初始化面板和数据
    protected override void InitPanel()
    {
    }
    #endregion


    #region 初始化数据内容和状态
    protected override void InitDataAndSetComponentState()
    {
    }
    #endregion


    #region 组件注册
    protected override void RegisterComponent()
    {
    }
    #endregion


    #region 面板重置
    public override void OnReset()
    {
        base.OnReset();
        ResetWaitForResult();
    }

    #endregion

    #region ⑧收集处理中介界面状态控制
    protected override void RegisterMediator()
    {
        AddMediator(new UI2v2ActivityPanelMediator(UI2v2ActivityMediatorName, this));
    }
    #endregion

    #region 刷新2v2任务进度

    /// <summary>
    /// Only the first entry is read, so the list must hold at least one item. A status other than 0
    /// or 1 leaves the texts and the click binding as they were.
    /// </summary>
    public void RefreshTask2vs2State(List<RefreshTaskData> changeDetails)
    {
        //根据任务进度刷新button的显示以及button响应的函数
        if (changeDetails[0].taskCompleteDetail.status == 0)
        {
            startText.gameObject.SetActive(true);
            getText.gameObject.SetActive(false);
            btnGo2v2.AddOnClick(OnGoTo2v2, null, BtnAnimType.ColorBlack, ClickType.Close);
        }
        else if (changeDetails[0].taskCompleteDetail.status == 1)
        {
            startText.gameObject.SetActive(false);
            getText.gameObject.SetActive(true);
            // The task and kind ids are copied from the progress entry, and the "getreward" action
            // tells the mediator's happyBag notification that this is a claim.
            var taskData = new TaskGetRewardData();
            taskData.taskId = changeDetails[0].taskCompleteDetail.taskId;
            taskData.kindId = changeDetails[0].taskCompleteDetail.kindId;
            taskData.action = "getreward";
            btnGo2v2.AddOnClick(OnGetAward, taskData, BtnAnimType.ColorBlack, ClickType.Close);
        }
    }
    #endregion

    #region 成功刷新变量和超时刷新鼠标显示
    /// <summary>
    /// Set to true by the mediator's GetLock and cleared by ResetWaitForResult. While it is true,
    /// further lock requests are ignored and EnterRoomTimer keeps counting.
    /// </summary>
    public bool waitForResult;

    public void StartTimer()
    {
        // Started by string name so that the StopCoroutine call with the same name in
        // ResetWaitForResult can stop it.
        StartCoroutine("EnterRoomTimer");
    }

    public void ResetWaitForResult()
    {
        waitForResult = false;
        StopCoroutine("EnterRoomTimer");
    }

    public Action enterRoomTimerOut; //超时的事件出发

    /// <summary>
    /// Trace: the first pass sets timer to 1 and waits 1s, and the following passes set it to 2,
    /// then 3. The fourth pass, about three seconds in, reaches 4 and fires enterRoomTimerOut. If
    /// the flag is cleared earlier, the loop exits without firing.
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

            timer++;
            if (timer >= 4 && waitForResult)
            {
                enterRoomTimerOut?.Invoke();
                break;
            }

            yield return new WaitForSeconds(1);
        }

        yield return null;
    }
    #endregion
    public override int TypeZ()
    {
        return 9000;
    }
}

/*
 * Shows the feedback form from the Feedback layout module, with a placeholder inviting
 * suggestions. The close and send clicks go to UIFeedbackPanelMediator through public Action
 * fields. Send passes the current input text unchanged, and the mediator does all checking and
 * posting. Hiding clears the input before OnHideCall runs, so the next opening starts empty.
 */
using System;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

public class UIFeedbackPanel : BaseUI
{
    public const string UIFeedbackPanelMediatorName = "UIFeedbackPanelMediatorName";

    public const string Name = "UIFeedbackPanel";

    #region OnCreate 创建面板时初始化
    /// <summary>
    /// Written into the input's placeholder in OnCreate; it invites the player to leave suggestions
    /// and feedback about the game.
    /// </summary>
    private string tipsText = "诚挚地邀请您写下对于本游戏的建议和反馈";
    private LGuiRootMgr feedbackMgr;
    private LGuiBase btnSend;
    private LGuiInput input;
    private LGuiText placeHolder;
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        feedbackMgr = LGuiGlobal.Mgr.CreateModule(Root, "Feedback", 0, SortingLayerName);

        feedbackMgr.Get("btn_Close").AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open);
        btnSend = feedbackMgr.Get("btn_Send");
        btnSend.AddOnClick(OnBtnSend, null, BtnAnimType.ColorBlack, ClickType.Open);

        input = feedbackMgr.Get("Tx_input") as LGuiInput;
        placeHolder = feedbackMgr.Get("Placeholder") as LGuiText;
        placeHolder.Text = tipsText;
    }
    #endregion


    #region 事件函数 响应交互事件
    public Action OnBtnCloseCall;
    public Action<string> OnBtnSendCall;
    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseCall?.Invoke();
    }

    public void OnBtnSend(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Sent exactly as typed, including an empty string; the mediator rejects empty text with a
        // toast.
        OnBtnSendCall?.Invoke(input.Text);
    }
    #endregion


    #region OnShow 打开面板时，执行面板中的组件函数
    public Action OnShowCall;
    public override void OnShow()
    {
        EventStop.gameObject.SetActive(true);
        StopEvent();
        base.OnShow();
        OnShowCall?.Invoke();
    }
    #endregion


    #region OnHide 关闭面板时，执行面板中的组件函数
    public Action OnHideCall;
    public override void OnHide()
    {
        EventStop.gameObject.SetActive(false);
        // Cleared on every hide, so text left after a failed send does not survive closing the
        // panel.
        input.Text = "";
        OnHideCall?.Invoke();
        base.OnHide();
    }
    #endregion

    #region 初始化数据内容和状态
    protected override void InitDataAndSetComponentState()
    {

    }
    #endregion


    #region 初始化面板和数据
    protected override void InitPanel()
    {

    }
    #endregion

    #region 组件注册
    protected override void RegisterComponent()
    {
    }
    #endregion

    #region ⑧收集处理中介界面状态控制
    protected override void RegisterMediator()
    {
        AddMediator(new UIFeedbackPanelMediator(UIFeedbackPanelMediatorName, this));
    }
    #endregion
    public override int TypeZ()
    {
        return 9000;
    }
}

/*
 * One-button system message dialog with an optional close button. Show stores the yes and no
 * callbacks from the data and sets the text. Either button first raises OnBtnClickCall, which the
 * mediator uses to destroy the dialog, then runs its own callback once and clears it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using LGui;
using UnityEngine;

public class UITipsSystemPanel : TopPopUIBase
{
    public const string UITipsSystemMediatorName = "UITipsSystemMediatorName";
    public const string Name = "UITipsSystemPanel";
    public LGuiRootMgr tipsSystemMgr;
    public LGuiText txTips;
    public LGuiImageNum txBtn;
    public LGuiBase btn;
    public LGuiBase btnClose;
    private System.Action yesCallBack;
    private System.Action noCallBack;
    /// <summary>
    /// Raised by both the confirm button and the close button.
    /// </summary>
    public System.Action OnBtnClickCall;
    public override void OnCreate(ShowUIArg showUIArg)
    {
        tipsSystemMgr = LGuiGlobal.Mgr.CreateModule(Root, "M_Tips_OneButton", 0, "");
        txTips = tipsSystemMgr.Get("Tx_Tips") as LGuiText;
        // The button label is fixed here; ShowTipsData supplies only the message text.
        txBtn = tipsSystemMgr.Get("Tx_btn") as LGuiImageNum; txBtn.Text = "确定";
        btn = tipsSystemMgr.Get("btn");
        btnClose = tipsSystemMgr.Get("btn_Close");
        Show(showUIArg.showArg as ShowTipsData);
    }
    public void Show(ShowTipsData showTipsData)
    {
        yesCallBack = showTipsData.yesCallBack;
        noCallBack = showTipsData.noCallBack;
        txTips.Text = showTipsData.text;
        btn.AddOnClick(OnBtnClick, null);
        // When the close button is hidden, noCallBack is still stored, but nothing on this panel
        // can run it.
        if (showTipsData.isShowCloseBtn)
        {
            btnClose.gameObject.SetActive(true);
            btnClose.AddOnClick(OnBtnClose, null);
        }
        else
        {
            btnClose.gameObject.SetActive(false);
        }


    }
    void OnBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnClickCall?.Invoke();
        // The callback runs once; the null check also covers data without a yes action.
        if (yesCallBack != null)
        {
            yesCallBack();
            yesCallBack = null;
        }
    }
    void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnClickCall?.Invoke();
        if (noCallBack != null)
        {
            noCallBack();
            noCallBack = null;
        }
    }


    #region 初始化
    /// <summary>
    /// 初始化数据和组件状态
    /// </summary>
    protected override void InitDataAndSetComponentState()
    {
    }

    /// <summary>
    /// 初始化面板
    /// </summary>
    protected override void InitPanel()
    {
    }

    /// <summary>
    /// 注册需要缓存的组件
    /// </summary>
    protected override void RegisterComponent()
    {
    }

    /// <summary>
    /// 注册Mediator
    /// </summary>
    protected override void RegisterMediator()
    {
        AddMediator(new UITipsSystemPanelMediator(UITipsSystemMediatorName, this));
    }
    #endregion
}

/*
 * Network loading tip that shows a text. If a timer is set, it raises countTimerOutCallBack when
 * the timer expires so the mediator can destroy the panel. The close callback taken from the data
 * runs when the panel hides and again when it disposes.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using LGui;
using UnityEngine;

public class UITipsSystemNetLoadingPanel : BaseUI
{
    public const string UITipsSystemNetLoadingMediatorName = " UITipsSystemNetLoadingMediatorName";
    public const string Name = "UITipsSystemNetLoadingPanel";

    LGuiText txLoading;
    LGuiRootMgr parent;
    System.Action closeCallBack;
    /// <summary>
    /// Raised when the timer expires; the mediator subscribes to it in its constructor.
    /// </summary>
    public System.Action countTimerOutCallBack;

    public override void OnCreate(ShowUIArg showUIArg)
    {
        parent = LGuiGlobal.Mgr.CreateModule(Root, "M_Tips_System_Net_Loading", 0, "");
        txLoading = parent.Get("Tx_Loding") as LGuiText;
        // showArg must be a ShowTipsData; the as cast gives null for any other type.
        Show(showUIArg.showArg as ShowTipsData);
    }
    public void Show(ShowTipsData showTipsData)
    {
        // A timer of zero or less registers no timeout. The registered timer's handle is not kept.
        if (showTipsData.timer > 0.0f)
        {
            Timer.Register(showTipsData.timer,
            () =>
            {
                countTimerOutCallBack?.Invoke();

            }, null, false, false, null, true);
        }
        // Replaces, rather than adds to, any earlier close callback.
        closeCallBack = showTipsData.noCallBack;
        txLoading.Text = showTipsData.text;
    }

    public override void OnHide()
    {
        base.OnHide();

        if (closeCallBack != null)
        {
            closeCallBack();
        }
    }

    public override void BeforeDispose()
    {

        if (closeCallBack != null)
        {
            closeCallBack();
        }

        base.BeforeDispose();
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
        AddMediator(new UITipsSystemNetLoadingPanelMediator(UITipsSystemNetLoadingMediatorName, this));
    }
    #endregion

    public override int TypeZ()
    {
        return ZType.type2000;
    }
}

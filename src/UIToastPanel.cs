/*
 * Toast that shows a string, widens its background to fit the text, and raises countTimerOutCall
 * after 2 seconds so the mediator can destroy it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using LGui;
using UnityEngine;

public class UIToastPanel : BaseUI
{
    public const string UIToastMediatorName = " UIToastMediatorName";
    public const string Name = "UIToastPanel";
    public LGuiRootMgr toastMgr;
    public LGuiText txTips;
    public LGuiBase bg;
    public System.Action countTimerOutCall;
    public override void OnCreate(ShowUIArg showUIArg)
    {
        toastMgr = LGuiGlobal.Mgr.CreateModule(Root, "M_Toast_01", 0, "");
        txTips = toastMgr.Get("Text") as LGuiText;
        bg = toastMgr.Get("Bg");
        // showArg is cast directly to string, so an argument of any other type throws here.
        InitToast((string)showUIArg.showArg);
    }
    public void InitToast(string text)
    {
        txTips.Text = text;
        // Half of the estimated text width is font size times length over 2. With font size 30 and
        // 10 characters, x is 150 and the background becomes 150 * 2 + 200 = 500 wide; its height
        // is kept.
        float x = txTips.FontSize * text.Length / 2;
        Vector2 size = bg.GetComponent<RectTransform>().sizeDelta;
        bg.GetComponent<RectTransform>().sizeDelta = new Vector2(x * 2 + 200, size.y);
        // The timer is handed to AddTimer on the base class.
        AddTimer(Timer.Register(2, () =>
        {
            countTimerOutCall?.Invoke();
        }));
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
        AddMediator(new UIToastPanelMediator(UIToastMediatorName, this));
    }
    #endregion

    public override int TypeZ()
    {
        return ZType.type2000;
    }
}

/*
 * Owns the trustee notice view: it wires the cancel button, fills its two fixed labels, and shows
 * or hides the M_Playing_Auto_off object. Clicking the button sends SendTuoGuan through the
 * application facade. Each Show(true) sends its own BI report, separate from the one the mediator
 * may send just before it.
 */
using UnityEngine;
using DG.Tweening;
using LGui;

public class UITuoGuanPanel : ModuleUI
{
    public const string UITuoGuanMediatorName = "UITuoGuanMediatorName";

    private LGuiRootMgr gameUIPanelMgr;

    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        gameUIPanelMgr.Get("btn_Auto_off").AddOnClick(OnBtnClick,null,BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        (gameUIPanelMgr.Get("Tx_Auto_off_1") as LGuiImageNum).Text = "取消托管";
        (gameUIPanelMgr.Get("Tx_Auto_off_2") as LGuiText).Text = "系统将摸打或胡牌，不做其他操作（如吃碰杠等）";
        // Show, InitPanel and OnReset all toggle myGameObj, so it must be assigned here before any
        // of them runs.
        myGameObj = gameUIPanelMgr.Get("M_Playing_Auto_off").gameObject;

    }

    protected override void InitPanel()
    {
        Show(false);
    }

    protected override void InitDataAndSetComponentState()
    {

    }

    public void Show(bool isShow)
    {
        myGameObj.SetActive(isShow);
        if (isShow)
        {
            //取消托管 BI上报
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(21011.ToString(), null);
        }
    }

    public void OnBtnClick(LGuiBase ReceiveObj, object Arguments,object backArg)
    {
        ApplicationFacade.Instance.SendNotification(EventConst.SendTuoGuan);
        //取消托管 BI上报
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(21012.ToString(), null);
    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new UITuoGuanMediator(UITuoGuanMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        // RoundResult reaches this method through the mediator, so the notice is closed at the end
        // of each round.
        Show(false);
    }
}

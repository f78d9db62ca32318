/*
 * An in-game dropdown menu with auto (trustee), settings and help entries. The auto and settings
 * entries each pair a button and a text label on one handler, so either one can be tapped. The
 * menu starts hidden and is hidden again on reset. The auto handler closes the menu before
 * requesting trustee mode.
 */
using UnityEngine;
using PureMVC;
using LGui;

public class UIMenuPanel : ModuleUI
{
    public const string UIMenuMediatorName = "UIMenuMediatorName";
	//********OnCreat参数LGuiBase ******************************
	public LGuiRootMgr menuMgr;
    public LGuiBase btnAuto;
    public LGuiBase btnSetting;
    public LGuiBase btnHelp;

	public override void OnCreate(object arg)
	{
		menuMgr= arg as LGuiRootMgr;

		// myGameObj is the "btn_menu" child, so Show toggles that object only.
		myGameObj = menuMgr.Get("btn_menu").gameObject;

		btnAuto = menuMgr.Get("btn_auto");
        btnAuto.AddOnClick(OnBtnAuto, null, BtnAnimType.ColorBlack);
        
        menuMgr.Get("text_1").AddOnClick(OnBtnAuto, null, BtnAnimType.None);

        btnSetting = menuMgr.Get("btn_setting");
        btnSetting.AddOnClick(OnBtnSetting, null, BtnAnimType.ColorBlack);

        menuMgr.Get("text_2").AddOnClick(OnBtnSetting, null, BtnAnimType.None);

        btnHelp = menuMgr.Get("btn_help");
        btnHelp.AddOnClick(OnBtnHelp, null, BtnAnimType.ColorBlack);

        // The help button is wired but hidden at creation, so its handler runs only if something
        // reactivates it.
        btnHelp.gameObject.SetActive(false);
	}

    private void OnBtnAuto(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The order is: hide the menu first, then request trustee mode, then report to analytics.
        ApplicationFacade.Instance.SendNotification("HideMenu");
        ApplicationFacade.Instance.SendNotification("SendSetTrustee");
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIDataID.PlayingClickMenuAuto.ToString());
    }

    private void OnBtnSetting(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Unlike OnBtnAuto, this handler sends no HideMenu.
        ApplicationFacade.Instance.CreateUIHandle("UISettingPanel", null, UIManager.UIOpenAction.DestorySameLayer);
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIDataID.PlayingClickMenuSetting.ToString());
    }

    private void OnBtnHelp(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ApplicationFacade.Instance.CreateUIHandle("UIHelpPanel", null, UIManager.UIOpenAction.DestorySameLayer);
    }

    protected override void InitPanel()
	{
		// The menu starts hidden.
		Show(false);
	}

	protected override void InitDataAndSetComponentState()
	{
	}

	public void Show(bool isShow)
	{
		myGameObj.gameObject.SetActive(isShow);
	}
	protected override void RegisterComponent()
	{
	}

	protected override void RegisterMediator()
	{
		AddMediator(new UIMenuMediator(UIMenuMediatorName, this));
	}

	public override void OnReset()
	{
		base.OnReset();
		Show(false);
	}
}

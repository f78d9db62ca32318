/*
 * Builds a room-info sub-panel under the parent module's "Center" node, fills its texts from a
 * FriendRoomInfo, and forwards clicks on the ready and invite buttons to public Action fields that
 * the owner assigns. OnCreate must receive an LGuiRootMgr and run before Show or RefreshPanel,
 * because both of those use mgr and the cached text fields. RegisterMediator attaches a
 * UIFriendRoomInfoMediator under the constant name.
 */
using LGui;
using System;

public class UIFriendRoomInfoPanel : ModuleUI
{
	public const string Name = "UIFriendRoomInfoPanel";
	public const string UIFriendRoomInfoMediatorName = "UIFriendRoomInfoMediatorName";

	public LGuiRootMgr mgr;
	private LGuiText titleText;
	private LGuiText fanghao;
	private LGuiText jushu;
	private LGuiText wanfaguize;
	private LGuiBase btnJiesan;
	public LGuiBase zhunbei;
	private LGuiImageNum zhunbeiText;
	private LGuiBase yaoqing;

	public Action onShowCall;
	public Action onReadyClickCall;
	public Action onInviteClickCall;

	public override void OnCreate(object arg)
	{
		// The arg must be an LGuiRootMgr: any other type makes the cast yield null, and the next
		// line then throws.
		LGuiRootMgr mgrparent = arg as LGuiRootMgr;
		LGuiBase parent = mgrparent.Get("Center");

		mgr = LGuiGlobal.Mgr.CreateModule(parent, "Haoyoufang_zhunbei", 0, mgrparent.mSortingLayerName);
		titleText = mgr.Get("new text") as LGuiText;
		fanghao = mgr.Get("tx_fanghao_shuzi") as LGuiText;
		jushu = mgr.Get("tx_jushu_shuzi") as LGuiText;
		wanfaguize = mgr.Get("tx_wanfaguize") as LGuiText;
		btnJiesan = mgr.Get("Btn_jiesan");

		zhunbei = mgr.Get("btn_get");
		zhunbei.AddOnClick(OnBtnReadyClick, null);
		zhunbeiText = mgr.Get("Tx_get_1") as LGuiImageNum;
		zhunbeiText.Text = "准备";

		yaoqing = mgr.Get("btn_weixinyaoqing");
		yaoqing.AddOnClick(OnBtnInviteClick, null);
		// The invite button is visible only while the SDK reports IsWxInstall as true.
		yaoqing.gameObject.SetActive(MonoSingleton<TalnotiaSDK>.Instance.IsWxInstall);
	}

	public override void OnShow()
	{
		base.OnShow();
	}

	public void Show(bool isShow)
	{
		// The whole module object is toggled, but onShowCall fires only when showing, never when
		// hiding.
		mgr.gameObject.SetActive(isShow);
		if (isShow)
		{
			onShowCall?.Invoke();
		}
	}

	public void RefreshPanel(FriendRoomInfo info)
	{
		titleText.Text = info.playModeDesc;
		fanghao.Text = info.ftId;
		jushu.Text = info.roundCount.ToString();
		// Each entry is followed by a space, so ["a","b"] gives "a b " and an empty list clears
		// the text.
		string st = "";
		for (int i = 0; i < info.descList.Count; i++)
		{
			st += info.descList[i] + " ";
		}
		wanfaguize.Text = st;
	}

	private void OnBtnReadyClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		onReadyClickCall?.Invoke();
	}

	private void OnBtnInviteClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		onInviteClickCall();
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
		AddMediator(new UIFriendRoomInfoMediator(UIFriendRoomInfoMediatorName, this));
	}
}

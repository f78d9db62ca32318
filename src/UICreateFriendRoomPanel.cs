using System;
using System.Collections.Generic;
using LGui;

/// <summary>
/// Create-friend-room screen: the play modes, the chosen mode's options (radio groups or check
/// boxes), a voice switch and the create button. UICreateFriendRoomMediator requests the configs
/// and options and collects the choices through the calls below.
/// </summary>
public class UICreateFriendRoomPanel : BaseUI
{
    public const string UICreateFriendRoomMediatorName = "UICreateFriendRoomMediatorName";
    public const string Name = "UICreateFriendRoomPanel";

    public Action OnShowCall;
    public Action OnBtnCloseClickCall;
    public Action<bool> OnBtnYuyinClickCall;
    public Action OnBtnCreateClickCall;
    public Action<int> OnRequestOptionCall;
    public Action<int, int, bool> OnChangeOptionCall;
    public Action OnClearOptionDicCall;

    LGuiRootMgr mgr;
    LGuiBase modeParent, optionParent, yuyinCheck;
    readonly List<LGuiRootMgr> modeTabs = new List<LGuiRootMgr>();

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "Haoyoufang_cjfj", 0, SortingLayerName);
        modeParent = mgr.Get("Wanfa");
        optionParent = mgr.Get("Xuanxiang");
        mgr.Get("btn_Close").AddOnClick((o, a, b) => OnBtnCloseClickCall?.Invoke(), null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        mgr.Get("btn_chuangjian").AddOnClick((o, a, b) => OnBtnCreateClickCall?.Invoke(), null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        // Voice starts switched on, as the mediator sets it when it registers.
        yuyinCheck = mgr.Get("icon_yuyin_gou");
        yuyinCheck.gameObject.SetActive(true);
        mgr.Get("btn_yuyin").AddOnClick((o, a, b) =>
        {
            yuyinCheck.gameObject.SetActive(!yuyinCheck.gameObject.activeSelf);
            OnBtnYuyinClickCall?.Invoke(yuyinCheck.gameObject.activeSelf);
        }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
    }

    public override void OnShow()
    {
        base.OnShow();
        OnShowCall?.Invoke();
    }

    /// <summary>
    /// One tab per play mode; the first is chosen at once, so its options come without a click.
    /// </summary>
    public void RefreshRoomConfig(List<FriendRoomConfig> configs)
    {
        modeParent.DestroyChildren();
        modeTabs.Clear();
        for (int i = 0; i < configs.Count; i++)
        {
            LGuiRootMgr tab = LGuiGlobal.Mgr.CreateModule(modeParent, "M_Hyf_wanfa", 0, SortingLayerName);
            (tab.Get("Tx_name") as LGuiText).Text = configs[i].name;
            tab.Get("btn_wanfa").AddOnClick((o, a, b) => SelectMode((int)a), i, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            modeTabs.Add(tab);
        }
        if (configs.Count > 0) SelectMode(0);
    }

    void SelectMode(int index)
    {
        for (int i = 0; i < modeTabs.Count; i++) modeTabs[i].Get("select").gameObject.SetActive(i == index);
        OnRequestOptionCall?.Invoke(index);
    }

    /// <summary>
    /// Rebuilds the option rows. The collected choices are cleared first and refilled with the
    /// defaults: in a radio group the detail marked default (else the first), and each check box
    /// marked default.
    /// </summary>
    public void RefreshRoomOption(List<FriendRoomOption> options)
    {
        OnClearOptionDicCall?.Invoke();
        optionParent.DestroyChildren();
        for (int t = 0; t < options.Count; t++)
        {
            FriendRoomOption option = options[t];
            LGuiRootMgr row = LGuiGlobal.Mgr.CreateModule(optionParent, "M_Hyf_xuanxiang", 0, SortingLayerName);
            (row.Get("Tx_name") as LGuiText).Text = option.name;
            var items = new List<LGuiRootMgr>();
            int radioDefault = Math.Max(0, option.details.FindIndex(d => d.isCheckedDefaut));
            for (int d = 0; d < option.details.Count; d++)
            {
                LGuiRootMgr item = LGuiGlobal.Mgr.CreateModule(row.Get("Content"), "M_Hyf_xuanxiang_item", 0, SortingLayerName);
                (item.Get("Tx_desc") as LGuiText).Text = option.details[d].desc;
                var argu = new FriendRoomOptionClickArgu { optionTypeIndex = t, optionDetailIndex = d, optionMgrs = items, isRadio = option.isRadio };
                item.Get("btn").AddOnClick(OnOptionClick, argu, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
                items.Add(item);
                bool isChecked = option.isRadio ? d == radioDefault : option.details[d].isCheckedDefaut;
                item.Get("icon_gou").gameObject.SetActive(isChecked);
                if (isChecked) OnChangeOptionCall?.Invoke(t, d, true);
            }
        }
    }

    /// <summary>
    /// A radio detail becomes the group's only mark; a check box flips.
    /// </summary>
    void OnOptionClick(LGuiBase receiveObj, object arguments, object backArg)
    {
        var argu = (FriendRoomOptionClickArgu)arguments;
        LGuiBase mark = argu.optionMgrs[argu.optionDetailIndex].Get("icon_gou");
        bool isChecked = argu.isRadio || !mark.gameObject.activeSelf;
        if (argu.isRadio) foreach (var item in argu.optionMgrs) item.Get("icon_gou").gameObject.SetActive(false);
        mark.gameObject.SetActive(isChecked);
        OnChangeOptionCall?.Invoke(argu.optionTypeIndex, argu.optionDetailIndex, isChecked);
    }

    public override int TypeZ()
    {
        return 9000;
    }

    protected override void InitPanel() { }
    protected override void InitDataAndSetComponentState() { }
    protected override void RegisterComponent() { }

    protected override void RegisterMediator()
    {
        AddMediator(new UICreateFriendRoomMediator(UICreateFriendRoomMediatorName, this));
    }
}

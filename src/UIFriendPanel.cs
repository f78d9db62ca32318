/*
 * Shows the friend-room entrance module with a close button and two entry buttons; AddEntry wires
 * each entry button to open its screen through ApplicationFacade and places an effect prefab on
 * it.
 */
using LGui;

/// <summary>
/// Friend-room entrance from the hall: opens the create-room or the join-room screen.
/// </summary>
public class UIFriendPanel : BaseUI
{
    public const string Name = "UIFriendPanel";
    LGuiRootMgr mgr;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "Haoyoufang", 0, SortingLayerName);
        mgr.Get("btn_Close").AddOnClick((o, a, b) => UIManager.DestroyUI(Name, true), null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        AddEntry("btn_chuangjian", FXPrefabName.Fx_UI_Haoyoufang_chuangjianfangjian, UICreateFriendRoomPanel.Name);
        AddEntry("btn_jiaru", FXPrefabName.Fx_UI_Haoyoufang_jiarufangjian, UIJoinFriendRoomPanel.Name);
    }

    void AddEntry(string button, string fx, string screen)
    {
        LGuiBase btn = mgr.Get(button);
        // The lambda captures screen for each call, so each button opens the screen passed with it
        // rather than the last one wired.
        btn.AddOnClick((o, a, b) => ApplicationFacade.Instance.CreateUIHandle(screen), null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        // The effect is parented to the button and sorted at 802, above the 801 that UIFxManager
        // gives pop-up effects and the top canvas at 800.
        Singleton<UIManager>.instance.SetFxOrder(Singleton<FXManager>.instance.GetFXPrefab(fx, btn.transform), 802, SortingLayerName);
    }

    public override int TypeZ()
    {
        return 9000;
    }

    protected override void InitPanel() { }
    protected override void InitDataAndSetComponentState() { }
    protected override void RegisterComponent() { }
    protected override void RegisterMediator() { }
}

/*
 * Builds the join module and reads the typed room number when the join button is clicked. If the
 * box is blank it shows a short tip; otherwise it sends
 * FriendRoomNotification.SendFriendRoomRequest with action enter_friend_table and that number.
 */
using LGui;

/// <summary>
/// Join-friend-room screen: the player types the room number and asks the server to enter that
/// friend table (GameCliCmd "enter_friend_table").
/// </summary>
public class UIJoinFriendRoomPanel : BaseUI
{
    public const string Name = "UIJoinFriendRoomPanel";
    LGuiInput roomInput;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        LGuiRootMgr mgr = LGuiGlobal.Mgr.CreateModule(Root, "Haoyoufang_jrfj", 0, SortingLayerName);
        roomInput = mgr.Get("input_fanghao") as LGuiInput;
        mgr.Get("btn_Close").AddOnClick((o, a, b) => UIManager.DestroyUI(Name, true), null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        mgr.Get("btn_jiaru").AddOnClick((o, a, b) => Join(), null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
    }

    void Join()
    {
        // Null counts as empty and surrounding spaces are cut, so " 1234 " is sent as "1234" and "
        // " is refused like an empty box.
        string ftId = roomInput.Text == null ? "" : roomInput.Text.Trim();
        if (ftId.Length == 0)
        {
            // The tip lasts 1.5 seconds, has isStopEvent false and opens with DestorySameLayer;
            // the early return below means no request is sent.
            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
            {
                isStopEvent = false,
                timer = 1.5f,
                loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                text = "请输入房间号",
            }, UIManager.UIOpenAction.DestorySameLayer);
            return;
        }
        ApplicationFacade.Instance.SendNotification(FriendRoomNotification.SendFriendRoomRequest, new FriendRoomRequestData { action = "enter_friend_table", ftId = ftId });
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

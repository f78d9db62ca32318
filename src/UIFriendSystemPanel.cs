/*
 * Hosts the friend system as a pop-up with three views. Each view pairs a left tab button with a
 * UIHandlerBase component added at runtime to its content root. CreateCommonView appends the
 * handler and the tab in the same call, so _uiHandlers[i] and _leftTabs[i] belong to the same
 * view. They are looked up by casting a FriendViewType to int, so the InitView order (FriendList,
 * AddFriend, ApplyFriend) has to match the enum values. Mediator data goes through RefreshList,
 * tab clicks go through SelectLeftTab, and JudgeShowHand points a guide hand at the second tab
 * while the friend list is active and empty.
 */
using System.Collections.Generic;
using UnityEngine;
using LGui;
using PureMVC.Patterns.Observer;
using PureMVC.Interfaces;
using System;

public class UIFriendSystemPanel : BaseUI
{
    public const string UIFriendSystemMediatorName = "UIFriendSystemMediatorName";
    public const string Name = "UIFriendSystemPanel";

    LGuiRootMgr friendMgr;
    LGuiBase friend_Group;
    public System.Action OnShowCall;
    public System.Action OnHideCall;
    public Action OnBtnCloseClickCall;
    public Action<Vector2> OnBtnMaskClickCall;

    /// <summary>
    /// Tab modules in creation order; index i matches _uiHandlers[i].
    /// </summary>
    public List<LGuiRootMgr> _leftTabs = new List<LGuiRootMgr>();
    List<UIHandlerBase> _uiHandlers = new List<UIHandlerBase>();
    LGuiBase tabParent;
    /// <summary>
    /// Once this is true, the guide hand is not pointed at the tab again for this panel instance.
    /// </summary>
    bool IsAleardyShowHand = false;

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
        base.AddMediator(new UIFriendSystemMediator(UIFriendSystemMediatorName, this));
    }

    public override int TypeZ()
    {
        return 9000;
    }

    /// <summary>
    /// Builds the module, the close button and all three views; only the FriendList view starts
    /// active.
    /// </summary>
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        friendMgr = LGuiGlobal.Mgr.CreateModule(Root, "HaoyouUI", 0, SortingLayerName);
        friend_Group = friendMgr.Get("di_Haoyou").SetTweenType(TweenType.PopUp);
        friendMgr.Get("btn_Close").AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        tabParent = friendMgr.Get("VContent_2");
        InitView();
    }

    public void InitView()
    {
        CreateCommonView(FriendViewType.FriendList, true);
        CreateCommonView(FriendViewType.AddFriend);
        CreateCommonView(FriendViewType.ApplyFriend, false, true);
    }

    /// <summary>
    /// An unknown view type returns before anything is added, which keeps the two lists aligned.
    /// </summary>
    void CreateCommonView(FriendViewType viewType, bool isActive = false, bool needAddRedPoint = false)
    {
        LGuiBase viewRoot = null;
        UIHandlerBase viewHandler = null;
        string tabName = "";
        switch (viewType)
        {
            case FriendViewType.FriendList:
                viewRoot = friendMgr.Get("Haoyouliebiao");
                viewHandler = viewRoot.gameObject.AddComponent<UIFriendListHandler>();
                viewHandler.InitHandler(friendMgr,this);
                tabName = "好友列表";
                break;
            case FriendViewType.AddFriend:
                viewRoot = friendMgr.Get("Tianjiahaoyou");
                viewHandler = viewRoot.gameObject.AddComponent<UIAddFriendViewHandler>();
                viewHandler.InitHandler(friendMgr,this);
                tabName = "添加好友";
                break;
            case FriendViewType.ApplyFriend:
                viewRoot = friendMgr.Get("Haoyoushenqing");
                viewHandler = viewRoot.gameObject.AddComponent<UIApplyFriendViewHandler>();
                viewHandler.InitHandler(friendMgr,this);
                tabName = "麻友申请";
                break;
            default:
                return;
        }
        // The root's active state matches the select_1 and normal_1 states that CreateLeftTab sets
        // from the same isActive.
        viewRoot.gameObject.SetActive(isActive);
        _uiHandlers.Add(viewHandler);
        CreateLeftTab(viewType, tabName, isActive,needAddRedPoint);
    }

    void CreateLeftTab(FriendViewType viewType, string tabName, bool isActive, bool needAddRedPoint = false)
    {
        // Each tab module shows either select_1 or normal_1, never both; normal_1 carries the
        // click that switches to this view type.
        var tab = LGuiGlobal.Mgr.CreateModule(tabParent, "M_haoyouzuo_btn", 0, SortingLayerName);
        // The type's integer gives each tab a distinct object name, which JudgeShowHand later uses
        // to look up tab 1's element.
        tab.gameObject.name = "M_haoyouzuo_btn" + (int)viewType;
        if (needAddRedPoint)
        {
            var content = tab.Get("Content");
            content.gameObject.name = "Content" + (int)viewType;
            // Only the ApplyFriend tab is created with needAddRedPoint. Its Content element is
            // renamed per type before it is attached to the red point node.
            Singleton<RedPointManager>.instance.SetNodeUI("RedPointFriendSystem ", Name, content, RedPointType.redPoint);
        }
        var select = tab.Get("select_1");
        select.AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        select.gameObject.SetActive(isActive);
        (tab.Get("text_select_1") as LGuiText).Text = tabName;
        var normal = tab.Get("normal_1");
        normal.AddOnClick(OnBtnTab, viewType, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        normal.gameObject.SetActive(!isActive);
        (tab.Get("text_normal_1") as LGuiText).Text = tabName;
        _leftTabs.Add(tab);
    }
    /// <summary>
    /// The loop finds the handler whose position equals the view type's integer and refreshes both
    /// that handler and the friend-list tab label. If no handler sits at that position, nothing
    /// updates, but JudgeShowHand still runs.
    /// </summary>
    public void RefreshList(List<FriendInfoData> friendList, FriendViewType friendViewType)
    {
        if (friendList != null)
        {
            int index = (int)friendViewType;
            for (int i=0; i< _uiHandlers.Count; i++)
            {
                if (index == i)
                {
                    _uiHandlers[i].RefreshHandler(friendList);
                    RefreshFriendListCount(friendList, friendViewType);
                    break;
                }
            }
            JudgeShowHand(friendViewType);
        }
        else
        {
            Debug.LogError("RefreshList friendList = null, friendViewType = " + friendViewType);
        }
    }

    public void OnBtnClose(LGuiBase ReceiveObj, System.Object Arguments, object backArg)
    {
        OnBtnCloseClickCall?.Invoke();
    }
    public void OnBtnTab(LGuiBase ReceiveObj, System.Object Arguments, object backArg)
    {
        // Arguments is the FriendViewType that CreateLeftTab passed when it attached this handler
        // to normal_1.
        FriendViewType argument = (FriendViewType)Arguments;
        SelectLeftTab(argument);
    }
    public void OnBtnMaskClick(LGuiBase ReceiveObj, System.Object Arguments, object backArg)
    {
        OnBtnMaskClickCall?.Invoke((Vector2)backArg);
    }
    /// <summary>
    /// Shows the chosen tab's selected state and handler and hides all the others. It calls
    /// RefreshSelf on the shown handler, so a handler whose data arrived while it was inactive gets
    /// built now. Any open friend-entry panel is closed afterwards.
    /// </summary>
    void SelectLeftTab(FriendViewType argument)
    {
        for (int i = 0; i < _leftTabs.Count; ++i)
        {
            if (i == (int)argument)
            {
                _leftTabs[i].Get("select_1").gameObject.SetActive(true);
                _leftTabs[i].Get("normal_1").gameObject.SetActive(false);
                _uiHandlers[i].gameObject.SetActive(true);
                _uiHandlers[i].RefreshSelf();
                JudgeShowHand(argument);
            }
            else
            {
                _leftTabs[i].Get("select_1").gameObject.SetActive(false);
                _leftTabs[i].Get("normal_1").gameObject.SetActive(true);
                _uiHandlers[i].gameObject.SetActive(false);
            }
        }
        HideFriendListMoreDetail();
    }

    /// <summary>
    /// Depends on the FriendList handler being first in _uiHandlers; if it is not, the cast yields
    /// null and nothing happens.
    /// </summary>
    public void HideFriendListMoreDetail()
    {
        if (_uiHandlers != null && _uiHandlers.Count > 0)
        {
            UIFriendListHandler friendItemHandler = _uiHandlers[0] as UIFriendListHandler;
            if (friendItemHandler != null)
            {
                friendItemHandler.HideAllFriendItemMoreDetail();
            }
        }
    }

    /// <summary>
    /// Only the FriendList tab gets a count, and status 1 and 2 both count as online. For statuses
    /// 0, 1, 2, 0, 1 the parts passed are the tab label, a newline, "3", "/" and "5". An empty list
    /// restores the plain label.
    /// </summary>
    private void RefreshFriendListCount(List<FriendInfoData> friendList, FriendViewType friendViewType)
    {
        if(friendViewType != FriendViewType.FriendList)
        {
            return;
        }
        if(friendList == null)
        {
            return;
        }

        int index = (int)friendViewType;
        if(_leftTabs.Count > index)
        {
            LGuiText selectText = _leftTabs[index].Get("text_select_1") as LGuiText;
            LGuiText normalText = _leftTabs[index].Get("text_normal_1") as LGuiText;
            if(friendList.Count == 0)
            {
                selectText.Text = "好友列表";
                normalText.Text = "好友列表";
            }
            else
            {
                int onLineNum = 0;
                for (int i = 0; i < friendList.Count; i++)
                {
                    if (friendList[i].status == 1 || friendList[i].status == 2)
                    {
                        onLineNum += 1;
                    }
                }
                string tempText = StringUtils.GetPathString(new string[] { "好友列表", "\n", onLineNum.ToString(), "/", friendList.Count.ToString() });
                selectText.Text = tempText;
                normalText.Text = tempText;
            }
        }
    }

    /// <summary>
    /// Only the friend list handler's state decides here. When it is active and has no data, the
    /// hand tweens to the second tab once per panel. In every other case, including a later
    /// non-empty refresh, the hand is reset; calls made for the other views check the friend list
    /// too.
    /// </summary>
    void JudgeShowHand(FriendViewType friendViewType)
    {
        if (_uiHandlers != null && _uiHandlers.Count > 0)
        {
            UIFriendListHandler friendItemHandler = _uiHandlers[0] as UIFriendListHandler;
            if (friendItemHandler != null)
            {
                // activeSelf checks the handler's own object, so the friend list counts as active
                // only while its tab is selected.
                if (friendItemHandler.gameObject.activeSelf == true && friendItemHandler.IsEmpty())//好友列表是空的
                {
                    if(IsAleardyShowHand == false && _leftTabs != null && _leftTabs.Count > 1)
                    {
                        IsAleardyShowHand = true;
                        MonoSingleton<UIHandManager>.Instance.TweenHand2Target(_leftTabs[1].Get(_leftTabs[1].name), SortingLayerName, UIHandManager.HandPriority.Center, 804);
                    }
                }
                else
                {
                    MonoSingleton<UIHandManager>.Instance.HandReset();
                }
            }
        }
    }

    /// <summary>
    /// Registers the search and invite modules on the same module root under this panel's name; the
    /// mediator calls this from OnRegister.
    /// </summary>
    public void RegisterChildModule()
    {
        ApplicationFacade.Instance.CreateUIModule("UISearchFriendMediatorName", friendMgr.gameObject, friendMgr, Name);
        ApplicationFacade.Instance.CreateUIModule("UIInviteFriendMediatorName", friendMgr.gameObject, friendMgr, Name);
    }

    public override void OnShow()
    {
        base.OnShow();
        // EventStop stays enabled while the panel is shown. Its clicks go to OnBtnMaskClick, which
        // casts backArg to Vector2 and hands it to OnBtnMaskClickCall.
        EventStop.gameObject.SetActive(true);
        friend_Group.PlayTween();
        OnShowCall?.Invoke();
        EventStop.AddOnClick(OnBtnMaskClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
    }

    public override void OnHide()
    {
        // OnHideCall runs before base.OnHide, and EventStop is switched off last.
        OnHideCall?.Invoke();
        base.OnHide();
        EventStop.gameObject.SetActive(false);
    }
}

/*
 * Shows the team-up list of the world chat panel. OnCreate builds the LGui module, shifts it on
 * notched screens and wires the background and channel buttons; RegisterMediator attaches a
 * UIWorldChatMediator that sets the public callbacks. Group-channel messages arrive through
 * EnterNewChatMsg, are held up to 15 in teamUpData and drawn by RefreshTeamUpList with one
 * reusable row handler per message, while status replies reach rows through RefreshGroupState.
 * Join clicks travel from a row to OnTeamUpJoinBtnCallback, and while shown the panel sends a
 * speed-up notice every 6 seconds until hide or dispose.
 */
using System;
using System.Collections.Generic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

public class UIWorldChatPanel : BaseUI
{
    public const string UIWorldChatMediatorName = "UIWorldChatMediatorName";
    public const string Name = "UIWorldChatPanel";

    public Action OnShowCall;

    /// <summary>
    /// Cap on stored group-channel messages; EnterNewChatMsg drops the first entry once this many
    /// are held.
    /// </summary>
    int Max_Chat_Count = 15;
    /// <summary>
    /// Messages in arrival order; entry i is drawn by teamUpHanderList[i].
    /// </summary>
    List<WorldChatData> teamUpData = new List<WorldChatData>();

    /// <summary>
    /// Row handlers are created on demand and reused; they are hidden rather than destroyed until
    /// BeforeDispose.
    /// </summary>
    private List<UIWorldChatTeamUpItemHandler> teamUpHanderList = new List<UIWorldChatTeamUpItemHandler>();
    private List<UIChatItemHandler> friendChatHanderList = new List<UIChatItemHandler>();
    private List<UIChatItemHandler> worldNormalChatHanderList = new List<UIChatItemHandler>();

    LGuiRootMgr mgr;
    LGuiBase normalChannelBtn;

    LGuiBase groupVcontent;
    LGuiBase friendVcontent;
    LGuiBase worldVcontent;

    public Action<string> OnTeamUpJoinBtnCallback;

    public Action OnHideCallback;

    public Action OnBgClickCloseClickClose;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "M_kuaijiezudui", 0, SortingLayerName);

        if (MonoSingleton<DeviceInfoManager>.Instance.IsNotchScreen())
        {//刘海屏适配-向右偏移异形屏高度
            float notchHeight = MonoSingleton<DeviceInfoManager>.Instance.GetNotchHeight();
            // A zero or negative notch height leaves the module in place; with x at 0 and a height
            // of 80 the new x is 80.
            if (notchHeight > 0)
            {
                Vector3 anchoredPosition = mgr.GetComponent<RectTransform>().anchoredPosition;
                mgr.GetComponent<RectTransform>().anchoredPosition = new Vector2(anchoredPosition.x + notchHeight, anchoredPosition.y);
            }
        }

        groupVcontent = mgr.Get("VContent");

        mgr.Get("BG").AddOnClick(OnBgClickClose, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        mgr.Get("kuaijie_bg").AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        InitChannelBtn();
    }

    public void InitChannelBtn()
    {
        //普通按钮
        normalChannelBtn = mgr.Get("btn_zonghe");
        // The channel type is passed as the click argument and cast back in OnChannelBtnClick.
        normalChannelBtn.AddOnClick(OnChannelBtnClick, BROADCAST_TYPE_CHAT.GROUP_CHANNEL, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }

    public void RefreshWorldChatList()
    {

    }

    public void OnBgClickClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnBgClickCloseClickClose != null)
        {
            OnBgClickCloseClickClose();
        }
    }

    public void OnChannelBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        BROADCAST_TYPE_CHAT channelType = (BROADCAST_TYPE_CHAT)Arguments;
        SelectChannel(channelType);
    }

    /// <summary>
    /// 点击组队列表的加入自动加入一个房间
    /// </summary>
    /// <param name="groupid"></param>
    public void OnTeamUpItemClickJoinBtn(string groupid)
    {
        if (OnTeamUpJoinBtnCallback != null)
        {
            OnTeamUpJoinBtnCallback(groupid);
        }
    }

    /// <summary>
    /// Only the group channel has content here; the friend and world cases do nothing.
    /// </summary>
    public void SelectChannel(BROADCAST_TYPE_CHAT chatType)
    {
        switch (chatType)
        {
            case BROADCAST_TYPE_CHAT.GROUP_CHANNEL:
                groupVcontent.gameObject.SetActive(true);
                break;
            case BROADCAST_TYPE_CHAT.FRIEND_CHANNEL:
                break;
            case BROADCAST_TYPE_CHAT.WORLD_CHANNEL:
                break;
        }
    }

    /// <summary>
    /// 进入一个新的聊天消息
    /// </summary>
    /// <param name="chatdata"></param>
    public void EnterNewChatMsg(WorldChatData chatdata)
    {
        // A null message is ignored, and a message of any channel type other than the group
        // channel is dropped without being stored.
        if(chatdata != null)
        {
            int type = chatdata.channelType;
            switch (type)
            {
                case (int)BROADCAST_TYPE_CHAT.GROUP_CHANNEL:
                    {
                        // At 15 entries the first one is removed before the new one is added, so
                        // the count stays 15.
                        if (teamUpData.Count >= Max_Chat_Count)
                        {
                            teamUpData.RemoveAt(0);
                        }
                        teamUpData.Add(chatdata);
                        RefreshTeamUpList(teamUpData);
                        break;
                    }
                default:
                    {
                        break;//没有数据需要刷新
                    }
            }
        }
    }


    /// <summary>
    /// 刷新组队youxi
    /// </summary>
    /// <param name="chatDatas"></param>
	public void RefreshTeamUpList(List<WorldChatData> chatDatas)
    {
        // Each row counts as 158 units tall; the total is compared with the scroll view's height
        // below.
        int chatCount = chatDatas.Count;
        float hight = 158f;
        float totalHight = ((RectTransform)mgr.Get("GridVScrollView_2v2kuaijie").transform).sizeDelta.y;
        float contenthight = hight * chatCount;

        // When the list grew, only rows for the new indices are built; older indices still hold
        // the same messages because growth only appends. Once the list is at its cap, a new
        // message shifts every entry and the else branch rewrites all rows.
        if (chatDatas.Count > teamUpHanderList.Count)
        {
            for (int i = teamUpHanderList.Count; i < chatDatas.Count; i++)
            {
                // TimeSpan.Hours is the hour part of the span, not the total hours, so this hides
                // posts 3 to 23 hours old but not older ones at exactly 24 hours and above.
                bool isOld = (DateTime.Now.Subtract(chatDatas[i].receiveTime).Hours) > 2;
                LGuiRootMgr itemMgr = LGuiGlobal.Mgr.CreateModule(groupVcontent, "M_kjzd", 0, SortingLayerName);
                // A row hidden here is shown again only when a later refresh goes through the else
                // branch.
                itemMgr.gameObject.SetActive(!isOld);
                UIWorldChatTeamUpItemHandler handler = itemMgr.gameObject.AddComponent<UIWorldChatTeamUpItemHandler>();
                if (handler != null)
                {
                    handler.Init(itemMgr);
                    handler.RefreshInfo(chatDatas[i]);
                    handler.SetJoinBtnCallback(OnTeamUpItemClickJoinBtn);
                }
                teamUpHanderList.Add(handler);
            }
        }
        else if (chatDatas.Count <= teamUpHanderList.Count)
        {
            // Every existing row is reactivated and refilled, including rows hidden when they were
            // created; rows past the message count are hidden.
            for (int i = 0; i < teamUpHanderList.Count; i++)
            {
                if (i < chatDatas.Count)
                {
                    teamUpHanderList[i].gameObject.SetActive(true);
                    teamUpHanderList[i].RefreshInfo(chatDatas[i]);
                }
                else
                {
                    teamUpHanderList[i].gameObject.SetActive(false);
                }
            }
        }

        // Moves the content so the last rows are in view: 6 rows make 948, and with a 600-tall
        // view the y offset becomes 348.
        if (contenthight > totalHight)
        {
            groupVcontent.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(groupVcontent.transform.GetComponent<RectTransform>().sizeDelta.x, contenthight - totalHight);
        }

        // Rebuilds the layout at once so row positions are correct in this frame rather than the
        // next.
        LayoutRebuilder.ForceRebuildLayoutImmediate(groupVcontent.CachedRectTransform);
        mgr.Get("VViewport").SetRaycastTarget(true);
    }
    public void RefreshGroupState(string groupId, int errorCode, bool isFull)
    {
        // Every row whose groupId equals the given id is updated, so duplicates all change;
        // groupId must not be null, since Equals is called on it.
        foreach (var item in teamUpHanderList)
        {
            if (groupId.Equals(item.groupId))
            {
                item.RefreshBtnState(errorCode, isFull);
            }
        }
    }

    public void StartSpeedUpNotice()
    {
        // Cancelling first keeps repeated shows from stacking invokes; the notice then repeats
        // every 6 seconds.
        this.CancelInvoke("SendSpeedUpNotice");
        this.InvokeRepeating("SendSpeedUpNotice", 0, 6);
    }

    private void StopSpeedUpNotice()
    {
        this.CancelInvoke("SendSpeedUpNotice");
    }
    
    public void SendSpeedUpNotice()
    {
        ApplicationFacade.Instance.SendNotification("speedUpNotice5");
    }
    

    public override void OnShow()
    {
        base.OnShow();
        SelectChannel(BROADCAST_TYPE_CHAT.GROUP_CHANNEL);
        SendSpeedUpNotice();
        StartSpeedUpNotice();
        // The mediator's handler replays stored messages after the group channel has been
        // selected.
        if (OnShowCall!=null)
        {
            OnShowCall();
        }
    }

    public override void OnHide()
    {
        // The repeating notice stops before the hide callback lets the mediator clear its join
        // request.
        StopSpeedUpNotice();
        MonoSingleton<PopupManager>.Instance.ClosePanelCall(Name);
        base.OnHide();
        if (OnHideCallback != null)
        {
            OnHideCallback();
        }
    }

    public override int TypeZ()
    {
        return 9000;
    }

    public override void Show()
    {
        base.Show();
        EventStop.gameObject.SetActive(true);
        StopEvent();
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
        // Passing this panel as the view component is what lets the mediator's constructor wire
        // the panel callbacks.
        this.AddMediator(new UIWorldChatMediator(UIWorldChatMediatorName, this));
    }

    public override void BeforeDispose()
    {
        StopSpeedUpNotice();
        // Rows are destroyed at once and both lists cleared, so no handler keeps a reference to a
        // destroyed row.
        foreach (var item in teamUpHanderList)
        {
            DestroyImmediate(item.gameObject);
        }
        teamUpHanderList.Clear();
        teamUpData.Clear();
        base.BeforeDispose();
    }
}

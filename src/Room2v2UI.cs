/*
 * Drives the two-player team room screen: it builds the view from the "2v2" module, fills the
 * captain and teammate slots with chip counts, names, ready labels and avatars, and lists the
 * selectable rooms in a scroll view. Buttons never act on their own; each click is forwarded to a
 * public System.Action field that the registered Room2v2UIMediator or other listeners assign.
 * Server-driven refreshes arrive through RefreshMemberInfo, RefreshChangciScrollview and
 * ShowMemberChat, while openTypeList tracks which child pop-ups are open. Hide and BeforeDispose
 * both go through RoomDestory, which cancels timers, stops the leave wait and destroys the room
 * items.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LGui;
using UnityEngine;
using System;

public class Room2v2UI : BaseUI
{
    public const string Name = "Room2v2UI";
    public LGuiRootMgr mgr;
    private LGuiBase vPaomaDeng;
    private LGuiBase btn_out;
    private LGuiScrollView vScrollView;
    private LGuiBase vScContent;
    private LGuiBase vQuickStartBtn;
    private LGuiImageNum vPiPeiText;
    private LGuiBase vGreyQuickStartBtn;
    private LGuiBase vGreyZhaojiBtn;
    private LGuiBase vInviteFriendBtn;
    private LGuiBase vOtherUnEnterObj;
    private LGuiBase vOtherEnterObj;
    /// <summary>
    /// Effect objects tracked here are handed back to FXManager and the list is cleared in
    /// TimerReset.
    /// </summary>
    public List<GameObject> vFxObjList = new List<GameObject>();

    /// <summary>
    /// Uniform local scale applied on all three axes to both avatars.
    /// </summary>
    float mAvatarScale = 500;
    private GameObject mCaptainAvatarObj;
    private AvatarManager vCaptainAvatar;
    private GameObject mTeamMateAvatarObj;
    private AvatarManager vTeamMateAvatar;
    /// <summary>
    /// Set only when the local user is found in the member list, so it keeps its previous value if
    /// the user is missing from an update.
    /// </summary>
    public bool IsSelfCaptain = true;
    //聊天
    LGuiBase mDuihua1;
    LGuiText mDuihuaText1;
    /// <summary>
    /// Hides the captain's chat bubble after two seconds; a new message cancels it first so an
    /// older timer cannot close a newer bubble.
    /// </summary>
    Timer mDelayTimer1;

    LGuiBase mDuihua2;

    LGuiText mDuihuaText2;

    /// <summary>
    /// Same role as mDelayTimer1, for the teammate's bubble.
    /// </summary>
    Timer mDelayTimer2;

    LGuiBase mTestPanel;
    LGuiBase mTestInputBtn;
    LGuiBase audioIcon;
    LGuiBase audioIcon_2;

    /// <summary>
    /// Receives the group ID on each member refresh and is looked up from the test panel in
    /// InitTestPanel.
    /// </summary>
    public LGuiInput mTestGroupidText;
    private LGuiInput mTestGroupidInput;
    #region 来回动画相关报错42058
    Animation anim;
    public System.Action OnPlayOutAnimCall;
    public System.Action OnPlayInAnimCall;
    public float inAnimLen;
    /// <summary>
    /// Read nowhere in the shown code.
    /// </summary>
    private float outAnimLen;

    
    public RoomItem mSelectRoomItem;


    /// <summary>
    /// Makes UpdateInfo raise OnUpdateInfoCall at most once per showing; Hide clears it.
    /// </summary>
    private bool isUpdateInfo = false;
    public bool isAleadyReqEnter;

    /// <summary>
    /// Keeps LeaveRoomTimer looping; ResetWaitForLeaveResult clears it and stops the coroutine.
    /// </summary>
    public bool waitForLeaveResult = false;
    #endregion

    /// <summary>
    /// Set by UpdateChangciItemInfo for a recommended item and by RefreshSelectRoomItem for a room
    /// ID match, so whichever ran last wins.
    /// </summary>
    public RoomItem selectRoomItem;

    /// <summary>
    /// Maps each listed room to the module built for its row; used to move the highlight and to
    /// destroy the rows. A RoomItem listed twice keeps only its last row here.
    /// </summary>
    public Dictionary<RoomItem, LGuiRootMgr> roomItemRootDic = new Dictionary<RoomItem, LGuiRootMgr>();

    public System.Action OnStartCall;
    public System.Action<Vector2> OnBtnMaskClickCall;
    public System.Action leaveRoomTimerOut;
    public System.Action<object> OnSetReadyStateCall;
    public System.Action<object> EnterRoomClickCall;
    public System.Action<object> InviteFriendClickCall;
    public System.Action OnBtnOutClickCall;
    public System.Action<object> OnRoomItemSelectCall;
    public System.Action OnMessageBtnClickCall;
    public System.Action OnDuiJuBtnClickCall;
    public System.Action OnQuickChatClickCall;
    public System.Action OnDrumUpClickCall;
    public System.Action OnShowCall;
    public System.Action OnUpdateInfoCall;

    public string openType = "";

    /// <summary>
    /// Notification names of the pop-ups that count as open, with no duplicates thanks to ShowPop.
    /// </summary>
    public List<string> openTypeList = new List<string>();      //打开类型列表

    public List<string> WhiteList = new List<string>();      //可弹出界面白名单

    /// <summary>
    /// Maps a hide notification to the show name it closes, for ClosePop; only two keys are filled.
    /// </summary>
    Dictionary<string, string> mNewsOneToOne = new Dictionary<string, string>();


    /// <summary>
    /// -1 means no avatar loaded yet; Hide resets both IDs to -1 so the next show reloads the
    /// models.
    /// </summary>
    int mCaptainRoleItemID = -1;
    int mTeammateRoleItemID = -1;

    public override int TypeZ()
    {
        return 11000;
    }

    public override CanvasType GetCanvasType()
    {
        return CanvasType.all;
    }

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        InitUI();
    }

    protected override void Start()
    {
        base.Start();
        ApplicationFacade.Instance.SendNotification("UpdateMoney");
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
        AddMediator(new Room2v2UIMediator(Room2v2UIMediator.NAME, this));
    }

    /// <summary>
    /// UpdateInfo runs before OnShowCall, so listeners see the data request already sent.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        UpdateInfo();
        OnShowCall?.Invoke();
    }
    /// <summary>
    /// The hand guide is stopped by name, which works because it is always started with the string
    /// overload of StartCoroutine.
    /// </summary>
    public override void BeforeDispose()
    {
        StopCoroutine("HandGuide");
        MonoSingleton<UIHandManager>.Instance.HandReset(); 
        RoomDestory();
        base.BeforeDispose();
    }

    /// <summary>
    /// Order matters: the module must exist before any mgr.Get lookup, and the clip length is read
    /// from the same Animation that PlayInAnim plays.
    /// </summary>
    private void InitUI()
    {
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "2v2", 0, SortingLayerName);
        anim = mgr.GetComponent<Animation>();
        inAnimLen = mgr.GetComponent<Animation>().GetClip("2v2_In").length;

        btn_out = mgr.Get("btn_out");
        vScrollView = mgr.Get("GridVScrollView_2v2") as LGuiScrollView;
        vScContent = mgr.Get("VContent");
        vQuickStartBtn = mgr.Get("btn_pipei");
        vPiPeiText = mgr.Get("Tx_pipei") as LGuiImageNum;

        vGreyQuickStartBtn = mgr.Get("btn_pipei_gray");
        vGreyZhaojiBtn = mgr.Get("btn_zhaoji_gray");

        vInviteFriendBtn = mgr.Get("jiahao");
        // A null argument is registered, so InviteFriendClickCall always receives null from this
        // button.
        vInviteFriendBtn.AddOnClick(InviteFriendClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        mgr.Get("xiaoxi").AddOnClick(OnMessageBtnClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        mgr.Get("icon_duiju").AddOnClick(OnDuiJuBtnClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        mgr.Get("icon_kuaijie").AddOnClick(OnQuickChatBtnClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);

        drumpUpBtn = mgr.Get("btn_zhaoji");

        drumpUpBtn.gameObject.SetActive(true);
        drumpUpBtn.AddOnClick(OnDrumUpBtnClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);

        audioIcon = mgr.Get("audioIcon");
        audioIcon_2 = mgr.Get("audioIcon_2");
        vOtherUnEnterObj = mgr.Get("Duiyou");
        vOtherEnterObj = mgr.Get("Duizhang2");
        // Starts with the empty teammate slot shown until RefreshMemberInfo reports a teammate.
        vOtherUnEnterObj.gameObject.SetActive(true);
        vOtherEnterObj.gameObject.SetActive(false);
        vPaomaDeng = mgr.Get("paomadeng");
        vPaomaDeng.gameObject.SetActive(false);

        // SetTweenType returns the node, so the bubble is stored already set to pop up when
        // PlayTween is called.
        mDuihua1 = mgr.Get("duihua1").SetTweenType(TweenType.PopUp);
        mDuihuaText1 = mgr.Get("duihuaText_1") as LGuiText;
        mDuihua2 = mgr.Get("duihua2").SetTweenType(TweenType.PopUp);
        mDuihuaText2 = mgr.Get("duihuaText_2") as LGuiText;

        InitShopUI();

        // The avatar parents are created once under CenterRoot and reused, so later InitUI calls
        // do not duplicate them.
        if (mTeamMateAvatarObj == null)
        {
            mTeamMateAvatarObj = new GameObject("TeamMate");
            mTeamMateAvatarObj.transform.SetParent(CenterRoot.transform, false);
        }
        if (mCaptainAvatarObj == null)
        {
            mCaptainAvatarObj = new GameObject("Captain");
            mCaptainAvatarObj.transform.SetParent(CenterRoot.transform, false);
        }

        RegisterChildPanel();
        InitTestPanel();
    }

    public void HideInvite()
    {
        mgr.Get("Tx_duiyou").gameObject.SetActive(false);
        mgr.Get("jiahao").gameObject.SetActive(false);
        mgr.Get("Txdi").gameObject.SetActive(false);
    }

    public void PlayInAnim()
    {

        OnPlayInAnimCall?.Invoke();
        anim.Play("2v2_In");
    }

    private void PlayOutAnim()
    {
    }

    /// <summary>
    /// Started by method name, so the background swap runs as the coroutine below.
    /// </summary>
    public void ChangeBG(string bgName)
    {
        StartCoroutine("ChangeBGCourtine", bgName);
    }
    /// <summary>
    /// Chooses the hand guide target: the match button when two members are present, otherwise the
    /// drum-up button.
    /// </summary>
    bool isMemberFull = false;
    GameObject bg;
    private LGuiBase drumpUpBtn;

    /// <summary>
    /// The loop runs for counts 10 down to 0, eleven one-second waits, so the hand pointer appears
    /// about 11 seconds after the start unless StopCoroutine("HandGuide") runs first.
    /// </summary>
    private IEnumerator HandGuide()
    {
        for (int count = 10; count >= 0; count--)
        {
            yield return new WaitForSeconds(1f);
        }
        if (isMemberFull)
        {
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(vQuickStartBtn, "UI", UIHandManager.HandPriority.Bottom);
        }
        else
        {
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(drumpUpBtn, "UI", UIHandManager.HandPriority.Bottom);
        }
    }
    /// <summary>
    /// Scales the new image to the height of EventStop while keeping its aspect ratio; a 1000x500
    /// image with an EventStop height of 750 becomes 1500x750.
    /// </summary>
    private IEnumerator ChangeBGCourtine(string bgName)
    {
        
        LGuiImage img = LGuiGlobal.Mgr.CreateImage(BGRoot.gameObject,"bg", bgName, true);
        
        img.SizeDelta = new Vector2(img.SizeDelta.x * EventStop.SizeDelta.y / img.SizeDelta.y, EventStop.SizeDelta.y);
        // The old background is destroyed only after the frame ends, so the new image is in place
        // before the old one is removed.
        yield return new WaitForEndOfFrame();
        if (bg != null)
        {
            DestroyImmediate(bg);
        }
        bg = img.gameObject;
    }

    private void InitShopUI()
    {
        btn_out.AddOnClick(BtnOutClick, null,BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }

    /// <summary>
    /// The data request is sent on every call, but the listener callback only on the first call
    /// after creation or Hide.
    /// </summary>
    public void UpdateInfo()
    {
        ApplicationFacade.Instance.SendNotification("game_dataCliCmd");

        if (isUpdateInfo)
        {
            return;
        }
        isUpdateInfo = true;

        OnUpdateInfoCall?.Invoke();
    }
    #region 子面板功能
    /// <summary>
    /// 子面板功能
    /// </summary>
    private void RegisterChildPanel()
    {
        // Each child module is created under this screen's module and tagged with Name as its
        // owner.
        ApplicationFacade.Instance.CreateUIModule("UIRoom2v2ChatMediatorName", mgr.gameObject, mgr, Name);
        ApplicationFacade.Instance.CreateUIModule("UIRoom2v2LiuShuiMediatorName", mgr.gameObject, mgr, Name);
        ApplicationFacade.Instance.CreateUIModule("UIRoom2v2DrumUpMediatorName", mgr.gameObject, mgr, Name);

        RegsiterChildPanelEvent();
    }

    private void RegsiterChildPanelEvent()
    {
        EventStop.AddOnClick(OnBtnMaskClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        // Keys are hide notifications and values the show names ClosePop removes from
        // openTypeList.
        mNewsOneToOne["HideChatList"] = "ShowChatList";//隐藏聊天界面
        mNewsOneToOne["HideQuickChat"] = "ShowQuickChat";//隐藏快捷聊天

        // Only these names are ever copied into openType by ShowPop.
        WhiteList.Add("ShowChatList");//可弹出界面白名单
        WhiteList.Add("ShowQuickChat");//可弹出界面白名单

        Disable();
    }
    #endregion

    /// <summary>
    /// Rebuilds both member slots from one group snapshot; selfUid decides which entry is the local
    /// user and therefore whether this client plays the captain role.
    /// </summary>
    public void RefreshMemberInfo(Room2v2GroupData data,long selfUid)
    {
        if (data == null || data.userList == null)
        {
            Debug.LogError("room2v2UI RefreshMemberInfo, data = null");
            return;
        }
        // Resets the teammate slot to empty first; only a non-captain entry in the list turns it
        // back on, so a captain-only list shows the invite state.
        ShowEnterTeamMateState(false);
        // Exactly two entries count as full; this drives the drum-up buttons below and the
        // HandGuide target.
        isMemberFull = data.userList.Count == 2;

        for (int i = 0; i < data.userList.Count; i++)
        {
            if (data.userList[i].isCaptain)
            {
                if (data.userList[i].userId == selfUid)
                {
                    IsSelfCaptain = true;
                    RefreshPiPeiInfo(data.userList[i]);
                }
                RefreshUserInfo(data.userList[i], data.userList[i].isCaptain, data.userList[i].userId == selfUid);

                if (data.userList[i].avatar != null && data.userList[i].avatar.Count > 0)
                {
                    // Only the first avatar entry is used; an empty or null list leaves the
                    // current model in place.
                    SetCaptainAvatar(data.userList[i].avatar[0].itemKindId);
                }
            }
            
            else
            {
                if (data.userList[i].userId == selfUid)
                {
                    IsSelfCaptain = false;
                    RefreshPiPeiInfo(data.userList[i]);
                }

                ShowEnterTeamMateState(true);
                RefreshUserInfo(data.userList[i], false, data.userList[i].userId == selfUid);
                if (data.userList[i].avatar != null && data.userList[i].avatar.Count > 0)
                {
                    SetTeamMateAvatar(data.userList[i].avatar[0].itemKindId);
                }
            }
        }
        // Zero or negative means no recommendation, leaving the current highlight as it is.
        if (data.RecommandRoomId > 0)
        {
            RefreshSelectRoomItem(data.RecommandRoomId);
        }

        if (mTestGroupidText != null)
        {
            mTestGroupidText.Text = data.groupID;
        }

        // The captain sees the active drum-up button until the team is full, then the grey one; a
        // non-captain sees neither.
        if (IsSelfCaptain)
        {
            if (isMemberFull)
            {
                vGreyZhaojiBtn.gameObject.SetActive(true);
                drumpUpBtn.gameObject.SetActive(false);
            }
            else
            {
                vGreyZhaojiBtn.gameObject.SetActive(false);
                drumpUpBtn.gameObject.SetActive(true);
            }
            
        }
        else
        {
            vGreyZhaojiBtn.gameObject.SetActive(false);
            drumpUpBtn.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// Binds the match button to the local user's entry: the captain's click goes to
    /// EnterRoomClickCall, the teammate's to OnSetReadyStateCall, each with this data as the
    /// argument.
    /// </summary>
    public void RefreshPiPeiInfo(Room2v2GroupUserData data)
    {
        if (IsSelfCaptain)
        {
            StartCoroutine("HandGuide");
            vPiPeiText.Text ="开始匹配";

            vQuickStartBtn.AddOnClick(EnterRoomClick, data,BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        }
        else
        {

            // A teammate who is already ready (readyState 1) needs no prompt, so the hand guide is
            // stopped; otherwise it is restarted.
            if (data.readyState == 1)
            {
                StopCoroutine("HandGuide");
            }
            else
            {
                StartCoroutine("HandGuide");
            }
            // The label follows readyState, so the same button toggles the ready state.
            vPiPeiText.Text =(data.readyState == 1)?"取消准备":"准备" ;
            vQuickStartBtn.AddOnClick(OnSetReadyStateClick, data,BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        }
    }

    /// <summary>
    /// Both branches show the active button and hide the grey one; userChip is not read.
    /// </summary>
    public void UpdatePiPeiBtnState(long userChip)
    {
        if (IsSelfCaptain)
        {
            vGreyQuickStartBtn.gameObject.SetActive(false);
            vQuickStartBtn.gameObject.SetActive(true);
        }
        else
        {
            vGreyQuickStartBtn.gameObject.SetActive(false);
            vQuickStartBtn.gameObject.SetActive(true);
        }
    }

    public void ShowCaptainInfo(PlayerData data)
    {

    }


    public void ShowTeamMateInfo()
    {
        
    }

    /// <summary>
    /// Node names are built with style "1" for the captain slot and "2" for the teammate slot, so
    /// both slots share this code.
    /// </summary>
    void RefreshUserInfo(Room2v2GroupUserData data,bool isCaptain,bool isSelf)
    {
        string style = isCaptain ? "1" : "2"; 
        string gold = StringUtils.GetPathString("Tx_jinbi_", style);
        (mgr.Get(gold) as LGuiText).Text = data.chip.ToString();

        string icon_gold = StringUtils.GetPathString("duizhang_Jinbi _", style);
        // The gold icon is hidden for the local user and shown for the other member.
        mgr.Get(icon_gold).gameObject.SetActive(!isSelf);

        string name = StringUtils.GetPathString("Tx_mingzi_", style);
        (mgr.Get(name) as LGuiText).Text = data.userName;

        if (isCaptain)
        {
            string captain = StringUtils.GetPathString("icon_duizhang_",style);
            mgr.Get(captain).gameObject.SetActive(isCaptain);
        }

        string userState = StringUtils.GetPathString("Tx_weizhunbei_",style);
        (mgr.Get(userState) as LGuiText).Text = ((data.readyState == 1) || isCaptain) ? "已准备" : "未准备";


        string headerIcon = StringUtils.GetPathString("duizhang_ren_", style);
        var lguiBase = mgr.Get(headerIcon);
        // The header node may be missing in the module, hence the null check before hiding it.
        if (lguiBase != null)
        {
            lguiBase.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Skips reloading when the same item ID is requested again; the AvatarManager is created on
    /// first use.
    /// </summary>
    public void SetCaptainAvatar(int itemId)
    {
        
        if (vCaptainAvatar == null)
        {
            vCaptainAvatar = new AvatarManager();
        }
        if (mCaptainRoleItemID == itemId)
        {
            return;
        }
        mCaptainRoleItemID = itemId;

        vCaptainAvatar.InitAndShowAvatarPrefab(itemId, new AavatarBasicInfo()
        {
            localScale = new Vector3(mAvatarScale, mAvatarScale, mAvatarScale),
            localPosi = new Vector3(60, -269f, 0),
            localEulerAngles = new Vector3(0, 180, 0)
        },
            new ShowAavatarInfo()
            {
                parentNode = mCaptainAvatarObj.transform,
                avatarAnimType = AvatarAnimType.NULL,
                sortLayerName = SortingLayerName,
                shadowName = "Avatar/Effects/Fx_Role_Shadow_Main",
            });
    }

    public void SetTeamMateAvatar(int itemId)
    {
        if (vTeamMateAvatar == null)
        {
            vTeamMateAvatar = new AvatarManager();
        }
        if (mTeammateRoleItemID == itemId)
        {
            return;
        }
        mTeammateRoleItemID = itemId;

        vTeamMateAvatar.InitAndShowAvatarPrefab(itemId, new AavatarBasicInfo() {
            localScale = new Vector3(mAvatarScale, mAvatarScale, mAvatarScale),
            localPosi = new Vector3(400, -269f, 0),
            localEulerAngles = new Vector3(0, 180, 0)
        },
                new ShowAavatarInfo()
                {
                    parentNode = mTeamMateAvatarObj.transform,
                    avatarAnimType = AvatarAnimType.NULL,
                    sortLayerName = SortingLayerName,
                    shadowName = "Avatar/Effects/Fx_Role_Shadow_Main",
                });
    }


    /// <summary>
    /// True shows the teammate model and the filled slot; false hides the model and shows the empty
    /// slot.
    /// </summary>
    void ShowEnterTeamMateState(bool state)
    {
        if (mTeamMateAvatarObj != null)
        {
           mTeamMateAvatarObj.SetActive(state);
        }
        
        vOtherUnEnterObj.gameObject.SetActive(!state);
        vOtherEnterObj.gameObject.SetActive(state);       
    }

    /// <summary>
    /// Shows the chat bubble of the sender's slot for two seconds: contentType 0 shows the text,
    /// any other value shows the audio icon and a fixed label instead.
    /// </summary>
    public void ShowMemberChat(Room2v2ChatData data,bool isCapatain)
    {
        if (isCapatain)
        {
            if (mDelayTimer1 != null)
            {
                mDelayTimer1.Cancel(false);
            }
            mDuihua1.gameObject.SetActive(true);
            if (data.contentType == 0)
            {
                audioIcon.gameObject.SetActive(false);
                mDuihuaText1.Text = data.chat;
            }else
            {
                audioIcon.gameObject.SetActive(true);
                mDuihuaText1.Text = "正在说话";
            }

            // The tween replays on each message, so a new message pops up again even if the bubble
            // was already visible.
            mDuihua1.PlayTween();
            mDelayTimer1 = Timer.Register(2f, () =>
            {
                mDuihua1.gameObject.SetActive(false);
                Timer.Cancel(mDelayTimer1);
            });
        }
        else
        {
            if (mDelayTimer2 != null)
            {
                mDelayTimer2.Cancel(false);
            }
            mDuihua2.gameObject.SetActive(true);
            if (data.contentType == 0)
            {
                
                audioIcon_2.gameObject.SetActive(false);
                mDuihuaText2.Text = data.chat;
            }
            else
            {
                audioIcon_2.gameObject.SetActive(true);
                mDuihuaText2.Text = "正在说话";
            }
            mDuihua2.PlayTween();
            mDelayTimer2 = Timer.Register(2f, () =>
            {
                mDuihua2.gameObject.SetActive(false);
                Timer.Cancel(mDelayTimer2);
            });
        }
    }
    #region 刷新场次列表相关
    /// <summary>
    /// 刷新场次列表相关
    /// </summary>
    /// <param name="roomList"></param>
    /// <param name="playMode"></param>
    public void RefreshChangciScrollview(List<RoomItem> roomList = null, string playMode = "")
    {
        if (vScContent != null && vScrollView != null)
        {
            vScContent.DestroyChildren();
            roomItemRootDic.Clear();

            if (roomList != null)
            {
                if (roomList != null)
                {
                    int dataCount = roomList.Count;
                    float itemH = 152;
                    
                    // Each row is 152 high, so five rooms give a content height of 760.
                    vScContent.CachedRectTransform.sizeDelta =  new Vector2(vScContent.CachedRectTransform.sizeDelta.x,itemH * dataCount);

                    vScrollView.ScrollVarInit(false, dataCount);
                    for (int i = 0; i < roomList.Count; i++)
                    {
                        LGuiRootMgr lGuiRootMgr = null;
                    
                        lGuiRootMgr = LGuiGlobal.Mgr.CreateModule(vScContent, "Xueliu2v2changci",0,SortingLayerName);

                        LGuiBase uit = lGuiRootMgr.Get("Xueliu2v2changci");

                        // The row is renamed with its index suffix, for example "_0", "_1", so
                        // each row has a distinct name in the list.
                        lGuiRootMgr.ChangeLguiBaseName("Xueliu2v2changci", "Xueliu2v2changci" + "_" + i);

                        vScrollView.AddVarItem(uit, uit.SizeDelta);
                        UpdateChangciItemInfo(lGuiRootMgr, roomList[i]);
                        roomItemRootDic[roomList[i]] = lGuiRootMgr;
                    }
                }
            }
        }
    }
    
    
    /// <summary>
    /// Fills one room row: the coin range text, base chip, player count, lock cover, recommended
    /// highlight and background image, and binds the row click to this room.
    /// </summary>
    void UpdateChangciItemInfo(LGuiRootMgr parent,RoomItem item)
    {

        if (parent == null)
            return;
        LGuiText tx_jinbi = parent.Get("Tx_money") as LGuiText;
        // A negative maxCoin means no upper limit; the row shows only the minimum.
        if (item.maxCoin < 0)//最高准入-1
        {
            // Minimums of 10000 and above are divided by 10000 with the larger unit, others by
            // 1000; minCoin 20000 shows 2 and minCoin 5000 shows 5.
            float min = item.minCoin >= 10000 ? item.minCoin / 10000f : item.minCoin / 1000f;
            string minUnit = item.minCoin >= 10000 ? "万" : "千";
            tx_jinbi.Text = min + minUnit + "以上";
        }     
        else
        {

            float min = item.minCoin >= 10000 ? item.minCoin / 10000f : item.minCoin / 1000f;
            string minUnit = item.minCoin >= 10000 ? "万" : "千";
            float max = item.maxCoin / 10000f;
            // The maximum is always shown in units of 10000: maxCoin 50000 shows 5, and maxCoin 0
            // shows N.
            string maxValue = item.maxCoin > 0 ? max + "" : "N";
            tx_jinbi.Text = min + minUnit + "-" + maxValue + "万";
        }
        LGuiImageNum score = parent.Get("Score") as LGuiImageNum;
        score.Text = item.baseChip + "";
        LGuiText playerNum = parent.Get("Tx_people") as LGuiText;
        // Locked rooms show no player count.
        playerNum.Text = !item.isLocked ? item.playerNum + "人" : "";
        var changci_hei = parent.Get("changcidi_hei");//锁定
        var changci = parent.Get("changcidi");
        LGuiBase pitch = parent.Get("Pitch");

        changci_hei.gameObject.SetActive(item.isLocked);
        pitch.gameObject.SetActive(item.isRecommend);
        if(item.isRecommend)
        {
            // A later recommended row in the list replaces an earlier one as the selection.
            selectRoomItem = item;
        }
        LGuiImage img = changci as LGuiImage;
        img.ImageName = GameConstDataMgr.room2v2UIResDic[item.name];
        img.AddOnClick(OnRoomSelectClick, item, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }

    /// <summary>
    /// Moves the highlight to the row whose room has this ID and hides it on all others; with no
    /// match every highlight is off and selectRoomItem is unchanged.
    /// </summary>
    public void RefreshSelectRoomItem(long roomid)
    {
        foreach (var kvp in roomItemRootDic)
        {
            LGuiBase maskLgui = kvp.Value.Get("Pitch");
            if (kvp.Key != null && kvp.Key.roomId == roomid)
            {
                maskLgui.gameObject.SetActive(true);
                selectRoomItem = kvp.Key;
            }
            else
            {
                maskLgui.gameObject.SetActive(false);
            }
        }
    }

    #endregion

    #region  点击函数

    public void OnBtnMaskClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The unboxing cast needs backArg to hold a Vector2; any other value or null throws.
        OnBtnMaskClickCall?.Invoke((Vector2)backArg);
    }

    void EnterRoomClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        EnterRoomClickCall?.Invoke(Arguments);
    }

    void OnSetReadyStateClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnSetReadyStateCall?.Invoke(Arguments);
    }

    void InviteFriendClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        InviteFriendClickCall?.Invoke(Arguments);
    }

    void BtnOutClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnOutClickCall?.Invoke();
    }

    void OnRoomSelectClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnRoomItemSelectCall?.Invoke(Arguments);
    }

    void OnMessageBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnMessageBtnClickCall?.Invoke();
    }

    void OnDuiJuBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnDuiJuBtnClickCall?.Invoke();
    }

    void OnQuickChatBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnQuickChatClickCall?.Invoke();
    }

    void OnDrumUpBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnDrumUpClickCall?.Invoke();
    }
    #endregion

    #region 子UI 相关
    /// <summary>
    /// Marks a pop-up as open: the EventStop mask is shown even for a repeat, but a name already in
    /// openTypeList is not added twice.
    /// </summary>
    public void ShowPop(string notifyName)
    {
        EventStop.gameObject.SetActive(true);

        bool isBB = false;

        for (int i = 0; i < openTypeList.Count; i++)
        {
            if (openTypeList[i] == notifyName)
            {
                isBB = true;
                break;
            }
        }
        if (isBB)
        {
            return;
        }

        openTypeList.Add(notifyName);

        // Only whitelisted names become openType; others are tracked in the list without changing
        // it.
        for (int i = 0; i < WhiteList.Count; i++)
        {
            if (notifyName == WhiteList[i])
            {
                openType = notifyName;
                break;
            }
        }
    }

    /// <summary>
    /// notifyName must be one of the keys mapped in RegsiterChildPanelEvent; any other name makes
    /// the indexer throw KeyNotFoundException.
    /// </summary>
    public void ClosePop(string notifyName)
    {
        string leavePopName = mNewsOneToOne[notifyName];

        HandleList(leavePopName);

        Disable();
    }

    /// <summary>
    /// Removes only the first matching entry, which is enough because ShowPop never adds
    /// duplicates.
    /// </summary>
    public void HandleList(string removeName)
    {
        for (int i = 0; i < openTypeList.Count; i++)
        {
            if (removeName == openTypeList[i])
            {
                openTypeList.Remove(openTypeList[i]);
                break;
            }
        }
    }

    public void Disable()
    {
    }

    /// <summary>
    /// Walks the list from the end so removals do not shift entries that are still to be checked.
    /// </summary>
    public void ClearPopList()
    {
        bool isB = false;

        for (int i = openTypeList.Count - 1; i >= 0; i--)
        {
            // The five named pop-ups get their hide notification and stay in the list here; the
            // continue statements skip the removal below.
            if (openTypeList[i] == "ShowHuInfo")
            {
                isB = true;
                ApplicationFacade.Instance.SendNotification("HideHuInfo");
                continue;
            }
            else if (openTypeList[i] == "ShowLiuShui")
            {
                isB = true;
                ApplicationFacade.Instance.SendNotification("HideLiuShui");
                continue;
            }
            else if (openTypeList[i] == "ShowTableChat")
            {
                isB = true;
                ApplicationFacade.Instance.SendNotification("HideTableChat");
                continue;
            }
            else if (openTypeList[i] == "ShowMenu")
            {
                isB = true;
                ApplicationFacade.Instance.SendNotification("HideMenu");
                continue;
            }
            else if (openTypeList[i] == "ShowGameTaskPop")
            { 
                isB = true;
                ApplicationFacade.Instance.SendNotification("HideGameTaskPop");
                continue;
            }
            // Any other entry is dropped from the list without a notification.
            openTypeList.Remove(openTypeList[i]);
        }

        if (!isB)
            Disable();
    }

    #endregion

    #region 测试set
    private void InitTestPanel()
    {
        mTestPanel = mgr.Get("Testpanel");
        // The test panel is hidden at start, but its controls are still looked up and wired.
        mTestPanel.gameObject.SetActive(false);
        mTestGroupidText = mgr.Get("groupIdText2") as LGuiInput;
        mTestGroupidInput = mgr.Get("groupidInput") as LGuiInput;
        mTestInputBtn = mgr.Get("testInputBtn");
        mTestInputBtn.AddOnClick(OnBtnTestInputClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
    }

    public void OnBtnTestInputClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var groupid = mTestGroupidInput.Text;
        // An empty input sends nothing; otherwise the field is cleared and the entered group ID is
        // sent with the enter request.
        if (!string.IsNullOrEmpty(groupid))
        {
            mTestGroupidInput.Text = "";
            ApplicationFacade.Instance.SendNotification("RequestEnter2v2Room", groupid);
        }
    }
    #endregion

    public void EnterGame()
    {
        SceneMgr.Instance.TransferToScene(SceneName.Game, null, true);
    }

    public void StartTimer()
    {
        StartCoroutine("LeaveRoomTimer");
    }
    /// <summary>
    /// Fires leaveRoomTimerOut if waitForLeaveResult is still set when the counter reaches 4, that
    /// is after three one-second waits; if the flag is already false at the start, nothing fires.
    /// </summary>
    private IEnumerator LeaveRoomTimer()
    {
        int timer = 0;
        while (waitForLeaveResult)
        {

            timer++;
            if (timer >= 4)
            {
                // The flag is checked again so a result that arrived during the last wait does not
                // trigger the timeout.
                if (waitForLeaveResult)
                {
                    leaveRoomTimerOut?.Invoke();
                }
                break;
            }

            yield return new WaitForSeconds(1f);
        }
        yield return null;
        
    }

    public void ResetWaitForLeaveResult()
    {
        waitForLeaveResult = false;
        StopCoroutine("LeaveRoomTimer");
    }

    /// <summary>
    /// Shared cleanup for Hide and BeforeDispose: timers and effects, the leave wait, then the room
    /// rows.
    /// </summary>
    public void RoomDestory()
    {
        TimerReset();
        ResetWaitForLeaveResult();
        foreach (var kvp in roomItemRootDic)
        {
            // Rows are destroyed immediately so a rebuild in the same frame does not find the old
            // objects.
            DestroyImmediate(kvp.Value.gameObject);
        }
        roomItemRootDic.Clear();
    }

    void TimerReset() {
        foreach (var gameObj in vFxObjList) {
            Singleton<FXManager>.instance.DespawnFX(gameObj.transform);
        }
        vFxObjList.Clear();

        if (mDelayTimer1 != null)
        {
            mDelayTimer1.Cancel(false);
        }

        if (mDelayTimer2 != null)
        {
            mDelayTimer2.Cancel(false);
        }
    }

    /// <summary>
    /// Besides cleanup, clears the once-per-showing flags and avatar IDs so the next show requests
    /// data and reloads both models.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        isUpdateInfo = false;
        isAleadyReqEnter = false;
        mCaptainRoleItemID = -1;
        mTeammateRoleItemID = -1;
        RoomDestory();
    }
}

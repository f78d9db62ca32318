/*
 * Connects the 2v2 room view (Room2v2UI) to the PureMVC notification system. The constructor wires
 * the view's button and animation events to handlers that send notifications or open other panels.
 * OnRegister, and every later OnShowCall from the view, run InitData, which fetches the proxies,
 * applies the worn background and replays the entry animation. HandleNotification applies
 * server-driven updates (room list, members, chat, game entry) back onto the view. The view's
 * selectRoomItem, curFreeGive and the captain and animation flags are shared by these paths. A
 * teach guide runs once, when the player is known to be captain and the entry animation has
 * finished, in whichever order those two arrive.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using LGui;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Mediator for the 2v2 room view. Most handlers read roleProxy, roomProxy and accountProxy, which
/// stay null until InitData runs, so view callbacks must not fire before OnRegister.
/// </summary>
public class Room2v2UIMediator : Mediator
{
    /// <summary>
    /// Proxies resolved by InitData. It throws if any of them is missing, so they are non-null
    /// after a successful InitData.
    /// </summary>
    private RoleProxy roleProxy;
    private RoomProxy roomProxy;
    private AccountProxy accountProxy;
    private TeachGuideProxy teachGuideProxy;


    /// <summary>
    /// Daily free-give state from the latest RefreshRoom2v2List body. It stays null until a list
    /// arrives, which disables the free-give branch of the enter-room click.
    /// </summary>
    private DailyFreeGive curFreeGive = null;

    /// <summary>
    /// Name of the background last applied to the view. It is compared against the worn background
    /// so ChangeBG runs only when the name actually changes.
    /// </summary>
    private string bgName;

    /// <summary>
    /// Original click handlers kept in fields so the teach guide can swap in one-shot wrappers and
    /// later restore these exact delegates, either from the wrapper or from ResetTeach.
    /// </summary>
    private Action<object> roomSelectClickCall;
    private Action<object> inviteClickCall;
    private Action<object> enterRoomClickCall;
    private Action zhaoJiClickCall;

    /// <summary>
    /// Set once the teach guide has been started, so neither the animation path nor the member-info
    /// path starts it a second time.
    /// </summary>
    private bool initShowTeach;
    /// <summary>
    /// Becomes true when the entry-animation timer fires, and is never cleared here. The
    /// member-info path uses it to start the guide only after the animation.
    /// </summary>
    private bool playIn = false;
    /// <summary>
    /// Only ever set to true, when a member-info update lists this user as captain.
    /// </summary>
    private bool isCaptain;
    public static string NAME = "Room2v2UIMediator";
    public Room2v2UIMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Without a view nothing is wired, and GetRoomUI would be null for any later use.
        if (viewComponent == null) return;
        // Room item click. Locked items only show a tip. Non-captains get the captain-only tip,
        // and clicking the already selected room shows a confirm tip. Otherwise a change request
        // is sent for the clicked room.
        roomSelectClickCall=(arg =>
        {
            var roomItem = (RoomItem)arg;
            if (roomItem.isLocked)
            {
                ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, new LoadingTipsData()
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "该场次尚未开启"
                });
                return;
            }
            // Chips are read before the captain check but are only used on the captain branch.
            long myChip = this.roleProxy.GetData.chip;
            if (GetRoomUI.IsSelfCaptain)
            {
                if (GetRoomUI.selectRoomItem != null && GetRoomUI.selectRoomItem.roomId==roomItem.roomId)
                {
                    ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, new LoadingTipsData()
                    {
                        isStopEvent = false,
                        timer = 1.5f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                        text = StringUtils.GetLocalText("ConfirmTextTips")
                    });
                    return;
                }

                // The selection is updated locally only when chips fall inside the room's range.
                // For example, with minCoin 1000 and maxCoin 10000, 5000 chips highlight the item
                // and store it before the request. With 500 chips only the change request is sent,
                // and the local selection keeps the previous room.
                if (myChip >= roomItem.minCoin && myChip <= roomItem.maxCoin)
                {
                    GetRoomUI.RefreshSelectRoomItem(roomItem.roomId);
                    GetRoomUI.selectRoomItem = roomItem;
                    SendNotification("RequestChangeRoom2v2Room", roomItem.roomId);
                }
                else
                {
                    SendNotification("RequestChangeRoom2v2Room", roomItem.roomId);
                }
            }
            else
            {
                ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, new LoadingTipsData()
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = StringUtils.GetLocalText("OnlyCaptainCanChooseTips")
                });
            }
        });

        // Builds the share URL parameters as two [key, value] lists, groupid paired with the
        // current group ID and applyUid paired with this user's ID, then hands them to the share
        // call.
        inviteClickCall = (arg =>
        {
            var roomUrlStr = GameLocalResConfig.game2v2InviteFriendUrl;
            
            var urlParamGroupID = new List<string>();
            urlParamGroupID.Add("groupid");
            urlParamGroupID.Add(this.roomProxy.GetData.room2v2GroupData.groupID);
            
            var urlParamUID = new List<string>();
            urlParamUID.Add("applyUid");
            urlParamUID.Add(this.accountProxy.GetData.userId.ToString());
            
            var urlParamPair = new List<List<string>>();
            urlParamPair.Add(urlParamGroupID);
            urlParamPair.Add(urlParamUID);
            GameUtility.ShareUrlWithParam(null, roomUrlStr,
                "好友邀请你来玩2v2组队玩法", this.accountProxy.GetData.UserName + "正在房间里等你和TA一起组队来一局，速度来！（玩法:血流2v2）",
                "", urlParamPair);
        });

        // Matching click with three outcomes, tried in order. (1) A daily free give remains, and
        // chips are below both the room minimum and 2000: the callback opens the free-give panel.
        // (2) Chips are still below the minimum: the callback re-requests the room change. (3)
        // Otherwise the callback sends a captain ready request. For example, with minCoin 3000,
        // 1500 chips and one give left lead to (1), while 2500 chips lead to (2) because 2500 is
        // not below 2000. With no selected room the click does nothing.
        enterRoomClickCall = (room =>
        {
            if (GetRoomUI.selectRoomItem != null)
            {
                long myChip = this.roleProxy.GetData.chip;
                //检测是否可以领取免费金币
                if (curFreeGive != null && curFreeGive.freeGiveCountLeft > 0 && myChip < GetRoomUI.selectRoomItem.minCoin && myChip < 2000)
                {
                    EnterTableManager.SelectRoomData tmpData = new EnterTableManager.SelectRoomData();
                    tmpData.selectRoomId = GetRoomUI.selectRoomItem.roomId;
                    tmpData.modeName = GetRoomUI.selectRoomItem.modeName;
                    MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(tmpData, tmpData, () =>
                    {
                        //领取每日免费金币
                        ShowFreeDailyAward();
                    });
                    return;
                }

                if (myChip < GetRoomUI.selectRoomItem.minCoin)
                {
                    EnterTableManager.SelectRoomData tmpData = new EnterTableManager.SelectRoomData();
                    tmpData.selectRoomId = GetRoomUI.selectRoomItem.roomId;
                    tmpData.modeName = GetRoomUI.selectRoomItem.modeName;
                    MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(tmpData, tmpData, () =>
                    {
                        SendNotification("RequestChangeRoom2v2Room", GetRoomUI.selectRoomItem.roomId);
                    });
                    return;
                }

                EnterTableManager.SelectRoomData tmpData1 = new EnterTableManager.SelectRoomData();
                tmpData1.selectRoomId = GetRoomUI.selectRoomItem.roomId;
                tmpData1.modeName = GetRoomUI.selectRoomItem.modeName;
                // The ready request takes its room ID from the room proxy's selectRoomId, not from
                // the view's selectRoomItem.
                MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(tmpData1, tmpData1, () =>
                {
                    //准备2V2组队
                    SendNotification("RequestReady2v2Room",
                        new Room2v2RequestReadyData()
                        {
                            readyState = 1,
                            isCaptain = true,
                            roomID = this.roomProxy.GetData.selectRoomId
                        }
                    );
                });
            }
        });

        // Opens the call-teammates panel. It is kept in a field so teach step 4 can replace it and
        // then restore it.
        zhaoJiClickCall = (() =>
        {
            this.SendNotification("ShowDrumpUpPanel");
        });

        // While the entry animation plays, input is blocked at animation priority and unblocked
        // after inAnimLen seconds. The same timer marks playIn and may start the teach guide if
        // captaincy is already known.
        GetRoomUI.OnPlayInAnimCall += (() =>
        {
            this.SendNotification("PopUpStopEvent", UIStopEventMediator.ControlEventStopPriority.animation);
            Timer.Register(GetRoomUI.inAnimLen, () =>
            {
                this.SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.animation);
                this.playIn = true;
                //入场动画播放完毕
                if (this.isCaptain && !this.initShowTeach)
                {
                    this.ShowTeachGuide();
                    this.initShowTeach = true;
                }
            });
        });

        GetRoomUI.OnBtnMaskClickCall += (backArg =>
        {
            // An empty openType means no popup is open. Chat popups also get their hide
            // notification before HandleList closes the current popup.
            if (GetRoomUI.openType != "")
            {
                //隐藏房间聊天的弹窗
                if (GetRoomUI.openType == "ShowQuickChat")
                {
                    this.SendNotification("HideQuickChat");
                }
                else if (GetRoomUI.openType == "ShowChatList")
                {
                    this.SendNotification("HideChatList");
                }
                GetRoomUI.HandleList(GetRoomUI.openType);
            }
        });

        //一段时间接受不到离开返回，回避大厅
        GetRoomUI.leaveRoomTimerOut += (() =>
        {
            // Leave-result timeout: resets the wait flag, clears the scheme parameters through the
            // SDK singleton, returns to the hall view and drops pending add-friend data.
            GetRoomUI.ResetWaitForLeaveResult();
            MonoSingleton<TalnotiaSDK>.Instance.ClearParamFromScheme();
            this.JumpToHappyUI();
            this.roomProxy.GetData.ClearNeedAddFriendData();
        });

        // Assigned with = rather than +=, so teach step 2 can replace the handler outright and
        // ResetTeach can put it back.
        GetRoomUI.EnterRoomClickCall = enterRoomClickCall;

        // With a room selected, the leave steps are passed as the RequestEnterTable callback and
        // run only when that manager invokes it. With no room selected, the same steps run
        // immediately.
        GetRoomUI.OnBtnOutClickCall += (() =>
        {
            if (GetRoomUI.selectRoomItem != null)
            {
                EnterTableManager.SelectRoomData selectRoomData = new EnterTableManager.SelectRoomData();
                selectRoomData.selectRoomId = GetRoomUI.selectRoomItem.roomId;
                selectRoomData.modeName = GetRoomUI.selectRoomItem.modeName;
                MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(selectRoomData, selectRoomData, () =>
                {
                    MonoSingleton<TalnotiaSDK>.Instance.ClearParamFromScheme();
                    this.SendNotification("RequestLeave2v2Room");
                    ApplicationFacade.Instance.CreateUIHandle(HappyRoomUI.Name);
                    this.roomProxy.GetData.ClearNeedAddFriendData();
                });
            }
            else
            {
                MonoSingleton<TalnotiaSDK>.Instance.ClearParamFromScheme();
                this.SendNotification("RequestLeave2v2Room");
                ApplicationFacade.Instance.CreateUIHandle(HappyRoomUI.Name);
                this.roomProxy.GetData.ClearNeedAddFriendData();
            }
        });

        GetRoomUI.OnSetReadyStateCall += (data =>
        {
            //数据格式：readyState  服务器数据判定 
            var curReadyState = (data as Room2v2GroupUserData).readyState == (int)Room2v2GroupUserData.ReadyState.Ready
                ? (int)Room2v2GroupUserData.ReadyState.Unready
                : (int)Room2v2GroupUserData.ReadyState.Ready;
            // Sends the opposite of the member's current state. A member currently Ready sends
            // Unready, and any other value sends Ready.
            this.SendNotification("RequestReady2v2Room", new Room2v2RequestReadyData()
            {
                readyState = curReadyState
            });
        });

        // Only while the view is active: stores the 2v2 game type on the room data and requests
        // the room list for it.
        GetRoomUI.OnUpdateInfoCall += (() =>
        {
            if (GetRoomUI.IsActive)
            {
                this.roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xueliu2v2_room"];
                var data = GameConstDataMgr.gameTypeDic["xueliu2v2_room"];
                ApplicationFacade.Instance.SendNotification("room_listCliCmd", data);
            }
        });

        GetRoomUI.InviteFriendClickCall = inviteClickCall;

        // The select handler is subscribed with +=, but teach step 1 and ResetTeach later assign
        // with =, which replaces every subscriber with a single delegate.
        GetRoomUI.OnRoomItemSelectCall += roomSelectClickCall;

        GetRoomUI.OnDuiJuBtnClickCall += (() =>
        {
            this.SendNotification("ReqTableRecord", this.accountProxy.GetData.userId);
            this.SendNotification("ShowDuiJuPanel");
        });

        GetRoomUI.OnQuickChatClickCall += (() =>
        {
            this.SendNotification("ShowQuickChat");
        });

        GetRoomUI.OnMessageBtnClickCall += (() =>
        {
            this.SendNotification("ShowChatList");
        });

        GetRoomUI.OnDrumUpClickCall = zhaoJiClickCall;

        // Re-showing the view reruns InitData, which refetches proxies, rechecks the background
        // and replays the entry animation.
        GetRoomUI.OnShowCall += (() =>
        {
            InitData();
        });
    }

    /// <summary>
    /// Returns null when the view component is missing or is not a Room2v2UI.
    /// </summary>
    protected Room2v2UI GetRoomUI
    {
        get { return ViewComponent as Room2v2UI;}
    }


    public override void OnRegister()
    {
        base.OnRegister();
        // Runs InitData after registration, so the proxies exist before any view callback needs
        // them.
        InitData();
    }

    /// <summary>
    /// Each proxy is looked up by name and must exist, otherwise an exception stops initialisation.
    /// bgName starts null, so the first call applies the worn background, and later calls skip
    /// ChangeBG if the name is unchanged.
    /// </summary>
    private void InitData()
    {
        roleProxy = Facade.RetrieveProxy(RoleProxy.NAME) as RoleProxy;
        if (roleProxy == null)
        {
            throw new Exception("RoleProxy is null.");
        }
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }
        accountProxy = Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
        if (accountProxy == null)
        {
            throw new Exception("AccountProxyis null.");
        }
        teachGuideProxy = (Facade.RetrieveProxy(TeachGuideProxy.NAME) as TeachGuideProxy);
        if (teachGuideProxy == null)
        {
            throw new Exception(TeachGuideProxy.NAME + "is null.");
        }

        if (this.bgName != this.roleProxy.GetData.wearingBGData.bgName)
        {
            this.bgName = this.roleProxy.GetData.wearingBGData.bgName;
            GetRoomUI.ChangeBG(this.roleProxy.GetData.wearingBGData.bgName);
        }
        
        // Runs on every InitData, whether called from OnRegister or from OnShowCall.
        GetRoomUI.PlayInAnim();
    }

    /// <summary>
    /// Shows the guide for the step stored in the teach proxy. Each step swaps one view callback
    /// for a wrapper that first restores the original delegate, then advances. onNext records the
    /// step, resets hover buttons and recurses, so the guide moves from step 1 to 4 one click at a
    /// time. Steps outside 1 to 4 add no hover data but still send ShowTeachTips, with an empty
    /// list.
    /// </summary>
    private void ShowTeachGuide()
    {
        List<TeachGuideHoverData> teachGuideHoverDatas = new List<TeachGuideHoverData>();
        TeachGuideHoverData tgHData;
        HoverBtnManger.HoverBtnData hoverBtnData;
        int curStep = this.teachGuideProxy.GetCurStep(TeachGuideViewType.Room2v2UI);
        Action onNext = (() =>
        {
            this.teachGuideProxy.AddStep(TeachGuideViewType.Room2v2UI);
            MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
            //添加下一步或者结束
            ShowTeachGuide();
        });
        switch (curStep)
        {
            case 1:
                //过滤所有场次点击，点击后进行下一步
                if (GetRoomUI.roomItemRootDic != null)
                {
                    // One-shot wrapper: the first room click restores the normal select handler
                    // and advances. The clicked item is not passed on, so that click does not
                    // select a room.
                    GetRoomUI.OnRoomItemSelectCall = (_ =>
                    {
                        GetRoomUI.OnRoomItemSelectCall = roomSelectClickCall;
                        onNext();
                    });

                    // Every room item in roomItemRootDic gets a hover entry, so any room can be
                    // clicked to finish step 1. hasHand is false here even though handTargetName
                    // is set.
                    foreach (var item in GetRoomUI.roomItemRootDic)
                    {
                        tgHData = new TeachGuideHoverData();
                        hoverBtnData = new HoverBtnManger.HoverBtnData();
                        hoverBtnData.btnName = item.Value.name;
                        hoverBtnData.mgr = item.Value;
                        hoverBtnData.fromLayer = "Main";
                        hoverBtnData.fromOrder = 801;
                        hoverBtnData.hasHand = false;
                        hoverBtnData.handTargetName = "changcidi";
                        tgHData.hoverBtnData = hoverBtnData;
                        tgHData.fromRootParent = GetRoomUI.mgr.transform;
                        teachGuideHoverDatas.Add(tgHData);
                    }
                }
                else
                {
                    Debug.LogError("roomItemRootDic is null");
                }
                break;
            case 2:
                //过滤点击
                GetRoomUI.EnterRoomClickCall = _ =>
                {
                    GetRoomUI.EnterRoomClickCall = enterRoomClickCall;
                    onNext();
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport("19983");
                };
                hoverBtnData = new HoverBtnManger.HoverBtnData();
                hoverBtnData.btnName = "btn_pipei";
                hoverBtnData.mgr = GetRoomUI.mgr;
                hoverBtnData.fromLayer = "Main";
                hoverBtnData.fromOrder = 801;
                hoverBtnData.hasHand = true;
                tgHData = new TeachGuideHoverData();
                tgHData.hoverBtnData = hoverBtnData;
                tgHData.fromRootParent = GetRoomUI.mgr.transform;
                teachGuideHoverDatas.Add(tgHData);
                break;
            case 3:
                // Step 3 uses the same pattern on the invite button. The guided click only
                // advances and reports, without opening the share.
                GetRoomUI.InviteFriendClickCall = _ =>
                {
                    GetRoomUI.InviteFriendClickCall = inviteClickCall;
                    onNext();
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport("19982");
                };
                hoverBtnData = new HoverBtnManger.HoverBtnData();
                hoverBtnData.btnName = "jiahao";
                hoverBtnData.mgr = GetRoomUI.mgr;
                hoverBtnData.fromLayer = "Main";
                hoverBtnData.fromOrder = 801;
                hoverBtnData.hasHand = true;
                tgHData = new TeachGuideHoverData();
                tgHData.hoverBtnData = hoverBtnData;
                tgHData.fromRootParent = GetRoomUI.mgr.transform;
                teachGuideHoverDatas.Add(tgHData);
                break;
            case 4:
                // Step 4 uses the same pattern on the call-teammates button. The guided click
                // restores the handler, advances and reports, without sending ShowDrumpUpPanel.
                GetRoomUI.OnDrumUpClickCall = (() =>
                {
                    GetRoomUI.OnDrumUpClickCall = zhaoJiClickCall;
                    onNext();
                    //关闭呼叫队友界面打BI
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport("19981");
                });
                hoverBtnData = new HoverBtnManger.HoverBtnData();
                hoverBtnData.btnName = "btn_zhaoji";
                hoverBtnData.mgr = GetRoomUI.mgr;
                hoverBtnData.fromLayer = "Main";
                hoverBtnData.fromOrder = 801;
                hoverBtnData.hasHand = true;
                tgHData = new TeachGuideHoverData();
                tgHData.hoverBtnData = hoverBtnData;
                tgHData.fromRootParent = GetRoomUI.mgr.transform;
                teachGuideHoverDatas.Add(tgHData);
                break;
        }

        // Sent for every step value, including steps that produced no hover data.
        this.SendNotification("ShowTeachTips",
            new CommonUITeachData()
            {
                viewType = TeachGuideViewType.Room2v2UI,
                step = curStep,
                teachGuideHoverDatas = teachGuideHoverDatas
            });
    }

    /// <summary>
    /// Puts back the original delegate for the given guide step. A step value outside 1 to 4
    /// changes nothing.
    /// </summary>
    void ResetTeach(int step)
    {
        switch (step)
        {
            case 1:
                GetRoomUI.OnRoomItemSelectCall = roomSelectClickCall;
                break;
            case 2:
                GetRoomUI.EnterRoomClickCall = enterRoomClickCall;
                break;
            case 3:
                GetRoomUI.InviteFriendClickCall = inviteClickCall;
                break;
            case 4:
                GetRoomUI.OnDrumUpClickCall = zhaoJiClickCall;
                break;
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// Every name returned here is routed to HandleNotification. A name with no matching case there
    /// is received and ignored.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        var noteList = new List<string>();
        noteList.Add(NotificationNames.EnterGame);
        noteList.Add(NotificationNames.ReqEnterGame);
        noteList.Add(NotificationNames.RefreshRoom2v2List);
        noteList.Add(NotificationNames.Room2v2MemberReadyStateChange);
        noteList.Add(NotificationNames.Room2v2MemberLeave);
        noteList.Add(NotificationNames.RefreshRoom2v2MemberInfo);
        noteList.Add(NotificationNames.Room2v2Chat);
        noteList.Add(NotificationNames.ShowChatList);
        noteList.Add(NotificationNames.ShowQuickChat);
        noteList.Add(NotificationNames.RefreshSelectRoomItem);
        noteList.Add(NotificationNames.HideChatList);
        noteList.Add(NotificationNames.HideDuiJuPanel);
        noteList.Add(NotificationNames.HideQuickChat);
        noteList.Add(NotificationNames.GetLockReturn);
        noteList.Add(NotificationNames.RefreshDaily);
        noteList.Add(NotificationNames.NotifySchemeParamUpdate);
        noteList.Add(NotificationNames.CancelEnterRoom);
        noteList.Add(NotificationNames.Room2v2BackToMain);
        noteList.Add(NotificationNames.WearChangeBG);
        noteList.Add(NotificationNames.TeachPopRoom2v2UI);
        noteList.Add(NotificationNames.Reset2v2Teach);
        return noteList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotificationNames.Reset2v2Teach:
                // The body must be a boxed int step number, or the cast throws.
                ResetTeach((int)notification.Body);
                break;
            case NotificationNames.TeachPopRoom2v2UI:
                this.ShowTeachGuide();
                break;
            // Re-applies the background only while the view is active and only if the worn
            // background name differs from the last applied one.
            case NotificationNames.WearChangeBG:
                if (this.GetRoomUI.IsActive && this.bgName != this.roleProxy.GetData.wearingBGData.bgName)
                {
                    this.bgName = this.roleProxy.GetData.wearingBGData.bgName;
                    GetRoomUI.ChangeBG(this.roleProxy.GetData.wearingBGData.bgName);
                }
                break;
            case NotificationNames.Room2v2BackToMain:
                if (this.GetRoomUI.IsActive)
                {
                    MonoSingleton<TalnotiaSDK>.Instance.ClearParamFromScheme();
                    JumpToHappyUI();
                    this.roomProxy.GetData.ClearNeedAddFriendData();
                }
                break;
            case NotificationNames.EnterGame:
                if (this.GetRoomUI.IsActive)
                {
                    // The special body value opens a two-button tip. Yes calls EnterGame on the
                    // view, and No returns to the hall. Any other body, including null, takes the
                    // direct-entry branch.
                    if (notification.Body != null && ((string) notification.Body).Equals("user5"))
                    {
                        //检测处于别的游戏中的错误
                        ApplicationFacade.Instance.CreateUIHandle(UITipsPlayingPanel.Name, new TwoBtnTipsData()
                        {
                            text = "你已经在其他游戏中，是否返回对局",
                            yesCallBack = () =>
                            {
                                this.GetRoomUI.EnterGame();
                            },
                            noCallBack = (() =>
                            {
                                JumpToHappyUI();
                            })
                        });
                    }
                    else
                    {
                        //通知直接跳转
                        if (roomProxy.GetData.room2v2GroupData.isEnterGameCharge)
                        {
                            // When the group data's isEnterGameCharge flag is set, the game scene
                            // is loaded directly and the flag is cleared once loading completes.
                            // Otherwise the view handles entry.
                            Action<SceneSession> sceneLoadComplete = (session) => 
                            {
                                roomProxy.GetData.room2v2GroupData.isEnterGameCharge=false;
                            };
                            SceneMgr.Instance.TransferToScene(SceneName.Game, sceneLoadComplete);
                        }
                        else
                        {
                            this.GetRoomUI.EnterGame();
                        }
                    }
                }
                break;
            case NotificationNames.ReqEnterGame:
                if (this.GetRoomUI.IsActive)
                {
                    // Only the captain answers this request, with a ready request for the view's
                    // selected room.
                    if (this.GetRoomUI.IsSelfCaptain)
                    {
                        this.SendNotification("RequestReady2v2Room",
                            new Room2v2RequestReadyData()
                            {
                                readyState = (int)Room2v2GroupUserData.ReadyState.Ready,
                                isCaptain = true,
                                roomID = GetRoomUI.selectRoomItem.roomId
                            }
                        );
                    }
                }
                break;
            case NotificationNames.RefreshRoom2v2List:
                // The free-give state is replaced only when the body is a Room with a non-null 2v2
                // list. Other bodies are ignored.
                Room roomItems = notification.Body as Room;
                if (roomItems != null && roomItems.room2v2Items != null)
                {
                    this.curFreeGive = roomItems.dailyFreeGive;
                    HandlerRefreshRoom2v2List(roomItems.room2v2Items);
                }

                break;
            case NotificationNames.RefreshRoom2v2MemberInfo:
                Room2v2GroupData data = notification.Body as Room2v2GroupData;
                long myId = this.accountProxy.GetData.userId;
                // The loop stops at this user's entry only if it is the captain. Non-captains scan
                // the whole list without changing any state.
                foreach (var item in data.userList)
                {
                    if (item.userId == myId && item.isCaptain)
                    {
                        this.isCaptain = true;
                        // The guide starts here only if the entry animation already finished.
                        // Otherwise the animation timer starts it, since isCaptain is already true
                        // by then.
                        if (!this.initShowTeach && playIn)
                        {
                            //房主并且入场动画已经播放完毕
                            this.ShowTeachGuide();
                            this.initShowTeach = true;
                        }
                        break;
                    }
                }
                // The view is refreshed for every member update, captain or not. The match button
                // state is then recomputed from the current chips.
                GetRoomUI.RefreshMemberInfo(data, myId);
                GetRoomUI.UpdatePiPeiBtnState(this.roleProxy.GetData.chip);

                //邀请好友回流
                JudgeSendAddFriend(data);
                break;
            case NotificationNames.Room2v2Chat:
                Room2v2ChatData info = notification.Body as Room2v2ChatData;
                HandlerChatInfo(info);
                break;
            case NotificationNames.RefreshSelectRoomItem:
                //提示消息
                ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, new LoadingTipsData()
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "场次切换成功"
                });
                // The body must be a boxed int room ID.
                GetRoomUI.RefreshSelectRoomItem((int)notification.Body);
                break;
            // Show and hide share one handler each, and the notification name tells the view which
            // popup to act on.
            case NotificationNames.ShowQuickChat:
            case NotificationNames.ShowChatList:
                this.GetRoomUI.ShowPop(notification.Name);
                break;
            case NotificationNames.HideQuickChat:
            case NotificationNames.HideChatList:
                this.GetRoomUI.ClosePop(notification.Name);
                break;
            case NotificationNames.RefreshDaily:
                if (this.GetRoomUI.IsActive)
                {
                    //刷新房间列表请求
                    var gameTypeData = GameConstDataMgr.gameTypeDic["xueliu2v2_room"];
                    this.SendNotification("room_listCliCmd", gameTypeData);
                }
                break;
            case NotificationNames.NotifySchemeParamUpdate:
                //分享到世界进世界一起玩好友带回来的自动进二人组队的参数
                if (this.GetRoomUI.IsActive)
                {
                    // The group ID comes only from the scheme parameters. When none is pending,
                    // the string stays empty and no enter request is sent.
                    string groupIdFromWorlShareToOaPlay = "";
                    if (MonoSingleton<TalnotiaSDK>.Instance.IsExcuteGroupIdFromSchemeParam())
                    {
                        groupIdFromWorlShareToOaPlay = MonoSingleton<TalnotiaSDK>.Instance.GetGroupIdFromSchemeParam();
                    }

                    if (!string.IsNullOrEmpty(groupIdFromWorlShareToOaPlay))
                    {
                        ApplicationFacade.Instance.SendNotification(NotificationNames.RequestEnter2v2Room,groupIdFromWorlShareToOaPlay);
                    }
                }
                break;
            case NotificationNames.CancelEnterRoom:
                if (this.GetRoomUI.IsActive)
                {
                    CancelLocReturn();
                }
                break;
        }
    }

    /// <summary>
    /// 房间列表更新处理
    /// </summary>
    /// <param name="roomlist"></param>
    void HandlerRefreshRoom2v2List(List<RoomItem> roomlist)
    {
        // Runs only while the view is active. It refreshes the room list, then tries to join a
        // group once.
        if (!GetRoomUI.IsActive)
        {
            return;
        }
        GetRoomUI.RefreshChangciScrollview(roomlist);

        // Group ID priority: a pending scheme parameter first, then the current group's ID, and if
        // that is null or empty, the ID saved from world chat. For example, with no scheme
        // parameter and an empty groupID, a world-chat ID of "g1" is the one sent.
        string groupIdFromUrlParam = "";
        if (MonoSingleton<TalnotiaSDK>.Instance.IsExcuteGroupIdFromSchemeParam())
        {
            groupIdFromUrlParam = MonoSingleton<TalnotiaSDK>.Instance.GetGroupIdFromSchemeParam();
        }
        else
        {
            groupIdFromUrlParam = this.roomProxy.GetData.room2v2GroupData.groupID;
            
            Debug.Log(groupIdFromUrlParam);
        }
        
        if (String.IsNullOrEmpty(groupIdFromUrlParam))
        {
            //世界聊天是否有喜欢好友的信息
            Debug.Log("ReqGroupIdFromWorldChat groupid:"+groupIdFromUrlParam);
            groupIdFromUrlParam = this.roomProxy.GetData.ReqGroupIdFromWorldChat;
        }

        
        Debug.Log("RequestEnterCall groupid:"+groupIdFromUrlParam);
        // isAleadyReqEnter makes the enter request happen only once per view, even though the list
        // refreshes repeatedly. The world-chat ID is cleared after use. The request is sent even
        // when the resolved ID is still empty.
        if (!GetRoomUI.isAleadyReqEnter)
        {
            GetRoomUI.isAleadyReqEnter = true;
            ApplicationFacade.Instance.SendNotification(NotificationNames.RequestEnter2v2Room,groupIdFromUrlParam);
            this.roomProxy.GetData.ReqGroupIdFromWorldChat=string.Empty;
        }
    }

    /// <summary>
    /// Shows the chat bubble for each group member whose ID matches the speaker, passing that
    /// member's captain flag. Chat from a speaker not in the group shows nothing.
    /// </summary>
    void HandlerChatInfo(Room2v2ChatData data)
    {
        if (data == null)
        {
            return;
        }
        if (this.roomProxy.GetData.room2v2GroupData.userList != null &&
            this.roomProxy.GetData.room2v2GroupData.userList.Count > 0)
        {
            for (int i = 0; i < this.roomProxy.GetData.room2v2GroupData.userList.Count; i++)
            {
                if (this.roomProxy.GetData.room2v2GroupData.userList[i].userId == data.speakerUid)
                {
                    //打开附近玩家聊天列表界面后
                    GetRoomUI.ShowMemberChat(data,this.roomProxy.GetData.room2v2GroupData.userList[i].isCaptain);
                }
            }
        }
    }

    void ShowFreeDailyAward()
    {
        // Relies on curFreeGive and selectRoomItem being non-null, which the enter-room click
        // checks before calling. The panel gets the remaining, maximum and per-give amounts
        // together with the selected room for entry.
        DailyFreeGiveData dailyFreeGiveData = new DailyFreeGiveData();
        dailyFreeGiveData.leftCount = curFreeGive.freeGiveCountLeft;
        dailyFreeGiveData.maxCount = curFreeGive.dailyFreeGiveCountConf;
        dailyFreeGiveData.giveAmount = curFreeGive.dailyFreeGiveAmountConf;

        EnterTableManager.SelectRoomData tmpData = new EnterTableManager.SelectRoomData();
        tmpData.selectRoomId = GetRoomUI.selectRoomItem.roomId;
        tmpData.modeName = GetRoomUI.selectRoomItem.modeName;
        ApplicationFacade.Instance.CreateUIHandle(UIDailyGivePanel.Name, new FreeGiveTipsData()
        {
            is2v2=true,
            enterGameSelectRoom = tmpData,
            isEnterGame = true,
            dailyFreeGiveData = dailyFreeGiveData,
            yesCallBack = () =>
            {
                // Accepting sends the receive request. Declining does nothing.
                this.SendNotification("SendDailyFreeGive", "recieve");
            },
            noCallBack = () =>
            {
            }
        });
    }

    void CancelLocReturn()
    {
        // Acts only while a leave result is pending and the room data reports IsInLoc. It opens
        // the hall view without destroying the 2v2 view.
        if (GetRoomUI.waitForLeaveResult && this.roomProxy.GetData.IsInLoc)
        {
            MonoSingleton<TalnotiaSDK>.Instance.ClearParamFromScheme();
            ApplicationFacade.Instance.CreateUIHandle(HappyRoomUI.Name);
            this.roomProxy.GetData.ClearNeedAddFriendData();
        }
    }

    void JumpToHappyUI()
    {
        // The 2v2 view is destroyed before the hall view is created.
        UIManager.DestroyUI(Room2v2UI.Name, true);
        ApplicationFacade.Instance.CreateUIHandle(HappyRoomUI.Name);
    }

    /// <summary>
    /// 是否发送组队好友请求
    /// </summary>
    void JudgeSendAddFriend(Room2v2GroupData groupdata)
    {
        // A team-up invite is sent only when the room data flags one as pending and holds the
        // target user. It carries the new group's ID. ClearNeedAddFriendData is called right after
        // sending, the same call used by the leave paths.
        if (this.roomProxy != null && this.roomProxy.GetData.IsNeedSendInivteFriend &&
            this.roomProxy.GetData.Room2v2ReqInivteFriendData != null)
        {
            FriendReqTeamUpData requestTeamUpdata = new FriendReqTeamUpData();
            requestTeamUpdata.uid = this.roomProxy.GetData.Room2v2ReqInivteFriendData.userId;
            requestTeamUpdata.content = "血流2v2";
            requestTeamUpdata.groupId = groupdata.groupID;
            requestTeamUpdata.gameMode = "xueliu";
            requestTeamUpdata.gameId = 201;
            requestTeamUpdata.roomType = GameRoomType.TwoVsTwoRoom;
            this.SendNotification(NotificationNames.SendInviteFriend, requestTeamUpdata);
            this.roomProxy.GetData.ClearNeedAddFriendData();
        }
    }
    
}

/*
 * Connects the main-screen view's buttons to mode selection, quick room entry, side panels and
 * click analytics, and updates that screen from facade notifications. The constructor resolves the
 * proxies through InitProxy. When a view is supplied, it installs the lifetime callbacks (open,
 * show, hide, destroy) plus the handlers that last for the whole life of the view. Every show
 * re-reads proxy data, rebinds the per-show button handlers in InitMainUIBtnState and sends the
 * server queries. TeachPop swaps some buttons to tutorial handlers and clears the reset flags, and
 * ResetTeach puts the stored Actions back and sets the flags again. bgName, isBackWinShow and
 * popMgr carry state between show-time refreshes and notification handling.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;

public class MainUIMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string NAME = "MainUIMediator";
    /// <summary>
    /// These proxies are filled once by InitProxy in the constructor. Handlers below use them
    /// without re-checking; InitProxy throws when a result it checks is null.
    /// </summary>
    RoleProxy roleProxy;
    GameDataProxy gameProxy;
    AccountProxy accProxy;
    RoomProxy roomProxy;
    TeachGuideProxy teachGuideProxy;
    TaskProxy taskProxy;
    JuBaoPenProxy jubaopenProxy;
    /// <summary>
    /// True while the xueliu/xuezhan buttons are meant to carry their normal handlers, so
    /// InitMainUIBtnState rebinds them on each show. TeachPop clears it in the Choose step and in
    /// the non-Guangdong QuickStart/More step, which keeps a tutorial handler from being
    /// overwritten on show. ResetTeach sets it again.
    /// </summary>
    bool isTeachBtnReset = true;
    /// <summary>
    /// Does the same job for the "more" button. TeachPop clears it only in the Guangdong branch,
    /// and ResetTeach sets it back in that branch.
    /// </summary>
    bool isTeachBtnMoreReset = true;
    /// <summary>
    /// These four Actions are built once in the constructor and kept as the normal handlers.
    /// InitMainUIBtnState, ResetTeach and the tutorial handlers in TeachPop reassign or invoke them
    /// to restore normal behaviour.
    /// </summary>
    private Action BtnXueLiuClick;
    private Action BtnXueZhanClick;
    private Action BtnFastClick;
    private Action BtnMoreClick;
    /// <summary>
    /// Set when the quit button is clicked. While true, the tips-playing show/hide notifications
    /// are acted on, and several panel buttons also send HideTipsPlaying. The
    /// OnUITipsPlayingPanelHide case clears it.
    /// </summary>
    private bool isBackWinShow;
    /// <summary>
    /// Root manager of the tips-playing panel, taken from the OnUITipsPlayingPanelShow body during
    /// the quit flow. HoverBtnInMainUI uses its parent transform, position and sorting layer to
    /// lift buttons above that panel.
    /// </summary>
    private LGui.LGuiRootMgr popMgr;
    /// <summary>
    /// Holds the recommended room read when a quick entry actually runs, not when the button was
    /// clicked.
    /// </summary>
    RoomItem selectRoomItem = null;
    /// <summary>
    /// Name of the background the view currently shows. ChangeBG is only called when the worn
    /// background's name differs from it. A worn background with this same starting name therefore
    /// causes no change.
    /// </summary>
    string bgName = "Bg_0629";
    /// <summary>
    /// Runs the base constructor, then InitProxy, which can throw. The callbacks are wired only
    /// when a view component is given, so a mediator built without a view has no handlers and no
    /// lifetime hooks.
    /// </summary>
    public MainUIMediator(string mediatorName, object viewComponent = null)
          : base(mediatorName, viewComponent)
    {
        InitProxy();
        if (viewComponent != null)
        {
            // Each mode button plays the out animation and does its work in the completion
            // callback. That work is: release the animation event block, pick the game type by its
            // gameTypeDic key, hide MainUI, mark the avatar for the main-to-room animation, and
            // open RoomUI on the right.
            GetMainPanel.OnBtnXueLiuHongZhongClickCall = () =>
                GetMainPanel.PlayOutAnim(() =>
               {
                   // Releases the animation-priority event block. The matching PopUpStopEvent is
                   // sent from OnPlayAnimCall at the end of this constructor.
                   SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.animation);
                   roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xueliuhongzhong6"];
                   UIManager.HideUI(nameof(MainUI));
                   if (roleProxy != null)
                   {
                       // Stores main2RoomAnim before RoomUI opens. When the player comes back,
                       // OnOpenCallBack replaces it with room2MainAnim because the last UI name is
                       // "RoomUI".
                       roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.main2RoomAnim;
                   }
                   SendNotification("OpenRoomUI", RoomUI.RoomType.RoomRight);
               });
            GetMainPanel.OnBtnGuiYangClickCall = () =>
                GetMainPanel.PlayOutAnim(() =>
               {
                   SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.animation);
                   roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["guiyang"];
                   UIManager.HideUI(nameof(MainUI));
                   if (roleProxy != null)
                   {
                       roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.main2RoomAnim;
                   }
                   SendNotification("OpenRoomUI", RoomUI.RoomType.RoomRight);
               });

            // Kept in a field instead of being assigned straight to the view, because TeachPop
            // replaces the xueliu button handler and ResetTeach/InitMainUIBtnState must be able to
            // put this one back.
            BtnXueLiuClick = () =>
                GetMainPanel.PlayOutAnim(() =>
               {
                   SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.animation);
                   roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xueliu"];
                   UIManager.HideUI(nameof(MainUI));
                   if (roleProxy != null)
                   {
                       roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.main2RoomAnim;
                   }
                   SendNotification("OpenRoomUI", RoomUI.RoomType.RoomRight);
               });
            BtnXueZhanClick = () =>
                GetMainPanel.PlayOutAnim(() =>
               {
                   SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.animation);
                   roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xuezhan"];
                   UIManager.HideUI(nameof(MainUI));
                   // Reads RoleProxy again from the facade by its type name and stores it in the
                   // shared field. From here on, the null check and every later handler use
                   // whatever this lookup returned.
                   roleProxy = Facade.RetrieveProxy(nameof(RoleProxy)) as RoleProxy;
                   if (roleProxy != null)
                   {
                       roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.main2RoomAnim;
                   }
                   SendNotification("OpenRoomUI", RoomUI.RoomType.RoomRight);
               });
            // Quick entry into the hall's recommended room. It does nothing when there is no
            // recommendation. When the JuBaoPen proxy reports the panel must be shown, entry is
            // deferred to the panel's endCall; otherwise the table is requested at once.
            BtnFastClick = () =>
            {
                if (roomProxy.GetData.hallRecommendRoom == null) return;
                if (jubaopenProxy != null && jubaopenProxy.InNeedShowJuBaoPen())
                {
                    var subMenuJupop = new JuBaoPenStartEndParam();
                    // Tells the JuBaoPen panel it was opened on the way into a room, so its
                    // endCall performs the entry below.
                    subMenuJupop.isShowFromEnterRoom = true;

                    subMenuJupop.endCall += () =>
                    {
                        roomProxy.ClearLoc();
                        // The recommendation is read again when endCall runs, so a room refreshed
                        // while the panel was open is the one entered.
                        selectRoomItem = roomProxy.GetData.hallRecommendRoom;
                        var param = new EnterTableManager.SelectRoomData()
                        {
                            selectRoomId = selectRoomItem.roomId,
                            modeName = selectRoomItem.modeName
                        };
                        // The same SelectRoomData instance is passed as both arguments of
                        // RequestEnterTable.
                        MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(param, param);

                        // After entry, JuBaoPen is queried again with getNewbeeCard true and
                        // todayFirstPop false. The show-time query in GetServerMsg sends
                        // getNewbeeCard false.
                        var subQueryJupop = new QueryJubaopenParam();
                        subQueryJupop.getNewbeeCard = true;
                        subQueryJupop.todayFirstPop = false;
                        SendNotification("QueryJubaopenMessage", subQueryJupop);
                    };

                    ApplicationFacade.Instance.CreateUIHandle(nameof(UIJubaopenPanel), subMenuJupop);
                }
                else
                {
                    roomProxy.ClearLoc();
                    selectRoomItem = roomProxy.GetData.hallRecommendRoom;
                    var param = new EnterTableManager.SelectRoomData()
                    {
                        selectRoomId = selectRoomItem.roomId,
                        modeName = selectRoomItem.modeName
                    };
                    MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(param, param);
                }
            };

            // Unlike the mode buttons, this keeps the current game type and avatar animation type
            // and does not hide MainUI. It only releases the event block and opens RoomUI in
            // RoomMore mode.
            BtnMoreClick = () =>
            {
                GetMainPanel.PlayOutAnim(() =>
               {
                   SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.animation);
                   SendNotification("OpenRoomUI", RoomUI.RoomType.RoomMore);
               });
            };

            // Teardown when the view is destroyed: hide the avatar, stop the popup timer, remove
            // the hat registered under MainUI and the avatar registered under LoadingUI, then hide
            // the marquee.
            GetMainPanel.OnDestroyCallBack += () =>
            {
                SendNotification("OnMainDestory");
                if (roleProxy != null)
                {
                    roleProxy.GetData.HideAvatar();
                }
                MonoSingleton<PopupManager>.Instance.CancelTimer();
                MonoSingleton<JxwAvatarManager>.Instance.RemoveHat(nameof(MainUI));
                MonoSingleton<JxwAvatarManager>.Instance.RemoveAvatar(nameof(LoadingUI));
                SendNotification("HidePaoMaDeng");
            };

            // The = assignment drops any earlier handler, tutorial ones included. The += then
            // appends the click report, and multicast delegates run in the order added, so entry
            // is attempted first and the report is sent second.
            GetMainPanel.OnFastBtnClickCall = BtnFastClick;
            GetMainPanel.OnFastBtnClickCall += () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstmainRoomFastBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
            };

            GetMainPanel.OnBtnMoreClickCall = BtnMoreClick;
            GetMainPanel.OnBtnMoreClickCall += () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstmainRoommoreBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
            };

            // These two are attached with += once in the constructor and never reassigned in this
            // class, unlike the per-show handlers in InitMainUIBtnState.
            GetMainPanel.OnYuleBtnClickCall += () =>
             {
                 ApplicationFacade.Instance.CreateUIHandle(nameof(HappyRoomUI));
             };

            GetMainPanel.OnHaoyoufangBtnClickCall += () =>
             {
                 ApplicationFacade.Instance.CreateUIHandle(nameof(UIFriendPanel));
             };


            GetMainPanel.OnBtnOutClickCall += () =>
            {
                // Set before QuitGameCheck is sent, so the tips-playing show/hide notifications
                // that follow are handled as part of the quit flow.
                isBackWinShow = true;
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstMainquityBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
                SendNotification("QuitGameCheck");
            };


            // Lighter than the destroy hook. It hides the avatar, stops the popup timer and hides
            // the marquee, but leaves the registered hat and avatar in place.
            GetMainPanel.OnHideCall += () =>
            {
                SendNotification("OnMainHide");
                if (roleProxy != null)
                {
                    roleProxy.GetData.HideAvatar();
                }
                MonoSingleton<PopupManager>.Instance.CancelTimer();
                SendNotification("HidePaoMaDeng");
            };

            // lastUIName is the screen being left. Each missing dependency is logged and ends the
            // callback without showing the avatar. "RoomUI" maps to room2MainAnim and
            // "GameUIPanel" to start2MainAnim. Any other name keeps the stored type, for example
            // main2Other set by the shop or bag buttons.
            GetMainPanel.OnOpenCallBack += (string lastUIName) =>
            {
                if (roleProxy == null)
                {
                    Debug.LogError("roleProxy is null");
                    return;
                }
                if (roleProxy.GetData.wearingAvatarData == null)
                {
                    Debug.LogError("roleProxy.GetData.wearingAvatarData is null");
                    return;
                }
                if (GetMainPanel.mgr == null)
                {
                    Debug.LogError("mgr is null");
                    return;
                }
                if (GetMainPanel.mgr.Get("RoleRotate") == null)
                {
                    Debug.LogError("RoleRotate get is null");
                    return;
                }
                switch (lastUIName)
                {
                    case "RoomUI":
                        roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.room2MainAnim;
                        break;
                    case "GameUIPanel":
                        roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.start2MainAnim;
                        break;
                }

                // The NULL initial value is overwritten at once by the type the switch above may
                // have just set.
                var avatarAnimType = AvatarAnimType.NULL;
                avatarAnimType = roleProxy.GetData.wearingAvatarData.avatarAnimType;
                roleProxy.GetData.ShowAvatar(new ShowAavatarInfo
                {
                    parentNode = GetMainPanel.CenterRoot.gameObject.transform,
                    rotateController = GetMainPanel.mgr.Get("RoleRotate").gameObject,
                    avatarAnimType = avatarAnimType,
                    shadowName = "Avatar/Effects/Fx_Role_Shadow_Main",
                    sortLayerName = GetMainPanel.SortingLayerName,
                });
            };

            // Every show runs in this order: announce OnMainShow, refresh from proxy data, rebind
            // buttons and play the in-animation, send the server queries, refresh the bind-mobile
            // and survey buttons, and finally decide whether queued popups may start.
            GetMainPanel.OnShowCall += delegate
            {
                SendNotification("OnMainShow");
                InitMainUIFromData();
                InitMainUIBtnState();
                GetServerMsg();
                RefreshMobileInfo();
                RefreshSurveyState();
                // Popups start when the MainUI tutorial is finished. They also start at step 4
                // when the scheme group id has not been executed or the 2v2 switch is off. For
                // example, at step 4 with the switch on and the group id executed, the condition
                // is false and popups are closed.
                if (teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI)
                    ||
                    (teachGuideProxy.GetCurStep(TeachGuideViewType.MainUI) == 4
                    &&
                    (!MonoSingleton<TalnotiaSDK>.Instance.IsExcuteGroupIdFromSchemeParam() || !GameLocalResConfig.game2v2Switch)
                    ))
                {
                    MonoSingleton<PopupManager>.Instance.StartToPopupUiInitiative();
                }
                else
                {
                    MonoSingleton<PopupManager>.Instance.ClosePopupUiInitiative();
                }
            };

            // Opens the daily mascot panel and reports the click. During the quit flow it also
            // sends HideTipsPlaying.
            GetMainPanel.OnJwxClickCall += delegate
            {
                ApplicationFacade.Instance.CreateUIHandle(nameof(UIMascotDailyPanel));
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstMainDouBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
                if (isBackWinShow)
                {
                    SendNotification("HideTipsPlaying");
                }
            };

            // Looks AccountProxy up by name instead of using accProxy. If the mobile is not bound,
            // it opens the verify panel in BIND mode. If it is bound, it shows a 1.5-second common
            // tip that does not block events; the tip says the number is already bound.
            GetMainPanel.OnBindMobileCall += () =>
            {
                AccountProxy p = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
                if (p != null)
                {
                    if (!p.GetData.IsBindMobile)
                    {
                        ApplicationFacade.Instance.CreateUIHandle(nameof(UIMobileVerifyPanel), TalnotiaSDK.SmsCodeType.BIND);
                    }
                    else
                    {
                        ApplicationFacade.Instance.CreateUIHandle(nameof(UITipsLoadingPanel), new LoadingTipsData { isStopEvent = false, timer = 1.5f, loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips, text = "您已经绑定了手机号" });
                    }
                }
            };

            /*==================== 屏蔽UI事件 ====================*/
            GetMainPanel.OnPlayAnimCall += () => { SendNotification("PopUpStopEvent", UIStopEventMediator.ControlEventStopPriority.animation); };
        }
    }

    /// <summary>
    /// Every handler dereferences this cast. It is null when the view component is absent or is not
    /// a MainUI.
    /// </summary>
    public MainUI GetMainPanel { get { return ViewComponent as MainUI; } }

    public override void OnRegister() { base.OnRegister(); }
    /// <summary>
    /// Each proxy comes from RetrieveProxyAndRegister and is followed by a throw when the value it
    /// tests is null. Because of this, construction fails early instead of leaving handlers to meet
    /// a missing proxy later.
    /// </summary>
    void InitProxy()
    {
        roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        if (roleProxy == null) { throw new Exception("RoleProxyis null."); }

        gameProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
        if (gameProxy == null) { throw new Exception(GameDataProxy.NAME + "is null."); }

        roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        if (roomProxy == null) { throw new Exception(RoomProxy.NAME + "is null."); }

        accProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
        if (roomProxy == null) { throw new Exception("AccountProxyis null."); }

        teachGuideProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TeachGuideProxy>();
        if (teachGuideProxy == null) { throw new Exception(TeachGuideProxy.NAME + "is null."); }

        jubaopenProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<JuBaoPenProxy>();
        if (jubaopenProxy == null) { throw new Exception(JuBaoPenProxy.NAME + "is null."); }

        taskProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>();
        if (taskProxy == null) { throw new Exception(TaskProxy.NAME + "is null."); }
    }

    /// <summary>
    /// The hand tween runs before gameTypeData is reset to "xueliu" at the end. If the player
    /// returns after choosing xuezhan, PlayHandUI sees "xuezhan" and points at btn_xuezhan, while a
    /// later PlayPlayHandTween sees "xueliu".
    /// </summary>
    void InitMainUIFromData()
    {
        if (!MonoSingleton<PopupManager>.Instance.isInPopup)
        {
            PlayHandUI();
        }
        SendNotification("ShowTeachTips", new CommonUITeachData
        {
            viewType = TeachGuideViewType.MainUI,
            step = teachGuideProxy.GetCurStep(TeachGuideViewType.MainUI),
        });
        // Passes the worn item id to WearAvatar, which returns early when the item has no config
        // or is already current.
        if (roleProxy.GetData.wearingAvatarData != null)
        {
            WearAvatar(roleProxy.GetData.wearingAvatarData.itemKindId);
        }
        if (roleProxy.GetData.wearingBGData != null)
        {
            // Compares against the cached name, so a background changed while the view was
            // inactive (skipped in WearChangeBG) is applied here on the next show.
            if (bgName != roleProxy.GetData.wearingBGData.bgName)
            {
                bgName = roleProxy.GetData.wearingBGData.bgName;
                GetMainPanel.ChangeBG(bgName);
            }
        }
        // Opens the marquee panel with StayOtherSameLayer. The hide and destroy hooks remove it
        // again through HidePaoMaDeng.
        ApplicationFacade.Instance.CreateUIHandle(nameof(UIPaoMaDengTipsPanel), null, UIManager.UIOpenAction.StayOtherSameLayer);
        GetMainPanel.LoadHeadIcon(roleProxy.GetData.purl);
        GetMainPanel.RefreshRoleInfo(accProxy.GetData);
        GetMainPanel.RefreshUIInfo(gameProxy.GetData);
        GetMainPanel.RefreshHallRecomTxt(roomProxy.GetData.HallRecomTxt);
        // Resets the selected game type to xueliu on every show, so later hand tweens and room
        // opens start from that mode.
        roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xueliu"];

    }

    /// <summary>
    /// Sends the show-time queries as notifications with no reply handling in this method.
    /// store5CliCmd is sent with "history" and then "ui". happyBag is sent with "task_check" and
    /// then "sign". The JuBaoPen query is sent last with getNewbeeCard false.
    /// </summary>
    void GetServerMsg()
    {
        SendNotification("ShakeAwardRequestStatus");
        SendNotification("MascotDailyChekin", "query");
        SendNotification("game_dataCliCmd");
        SendNotification("happyBag", new TaskGetRewardData() { action = "task_check" });
        SendNotification("store5CliCmd", new Store5CliData() { action = "history" });
        SendNotification("store5CliCmd", new Store5CliData() { action = "ui" });
        SendNotification("happyBag", new TaskGetRewardData() { action = "sign" });
        SendNotification("Send_game_info", accProxy.GetData.userId);
        SendNotification("QueryDailyGive", "query");
        SendNotification("DailyLoginChekin", "query");
        SendNotification("HallActivityCliCmd", new HallActivityRequestArg() { action = "query_piece" });

        var arg = new QueryJubaopenParam();
        arg.getNewbeeCard = false;
        SendNotification("QueryJubaopenMessage", arg);
    }

    void InitMainUIBtnState()
    {
        GetMainPanel.RefreshDailyLogin(gameProxy.GetData.displayDailyLogin);
        // The first-pay entry is flagged only when firstPay is 0 and the player either has at
        // least 3 login days or has bought an order. For example, firstPay 0, loginDay 2 and no
        // order gives false; loginDay 3 gives true. The RefreshIsFinishFirstPay notification uses
        // the same formula.
        GetMainPanel.RefreshIsFinishFirstPay(gameProxy.GetData.firstPay == 0 && (roleProxy.GetData.loginDay >= 3 || gameProxy.GetData.isBuyOrder));
        GetMainPanel.UpdateAct2v2IconState(gameProxy.GetData.display2v2ActivityIcon);
        GetMainPanel.UpdateActHuiGuiIconState(gameProxy.GetData.olduserTaskStatus);
        // The new-year icon is set only here, from the flag that the RefreshNewYearActivityIcon
        // notification stores, so a change shows up on the next show.
        GetMainPanel.newYearActIcon.gameObject.SetActive(gameProxy.GetData.displayNewYearActivityIcon);
        GetMainPanel.PlayInAnim(() => { SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.animation); });
        // Skipped while a tutorial handler owns these buttons. Otherwise the = assignments replace
        // whatever was bound before, so the report handlers do not pile up across shows.
        if (isTeachBtnReset)
        {
            GetMainPanel.OnBtnXueLiuClickCall = BtnXueLiuClick;
            GetMainPanel.OnBtnXueLiuClickCall += () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstmainRoomxueliuBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
            };

            GetMainPanel.OnBtnXueZhanClickCall = BtnXueZhanClick;
            GetMainPanel.OnBtnXueZhanClickCall += () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstmainRoomxuezhanBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
            };
        }
        if (isTeachBtnMoreReset)
        {
            GetMainPanel.OnBtnMoreClickCall = BtnMoreClick;
            GetMainPanel.OnBtnMoreClickCall += () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstmainRoommoreBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
            };
        }
        // DaZhong has no stored Action and no tutorial override, so it is rebuilt unconditionally
        // on each show. Its steps match the other mode buttons, with the "dazhong" game type.
        GetMainPanel.OnBtnDaZhongClickCall = () =>
        {
            GetMainPanel.PlayOutAnim(() =>
           {
               SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.animation);
               roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["dazhong"];
               UIManager.HideUI(nameof(MainUI));
               if (roleProxy != null)
               {
                   roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.main2RoomAnim;
               }
               SendNotification("OpenRoomUI", RoomUI.RoomType.RoomRight);
           });
        };

        GetMainPanel.OnBtnActivity3_2ClickCall = () =>
         {
             ApplicationFacade.Instance.CreateUIHandle(nameof(UIFirstChargeGiftPanel));
         };

        GetMainPanel.OnBtnActivity3_3ClickCall = () =>
         {
             ApplicationFacade.Instance.CreateUIHandle(nameof(UI2v2ActivityPanel));
         };

        GetMainPanel.OnBtnActivityHuiGuiClickCall = () =>
         {
             ApplicationFacade.Instance.CreateUIHandle(nameof(UIComeBack));
             // Unlike most reports here, this one sends only the event id, with no new-user flag
             // list.
             MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.来电活动总入口).ToString());
         };

        GetMainPanel.OnBtnActivityShakeAwardClickCall = () =>
         {
             ApplicationFacade.Instance.CreateUIHandle(nameof(UIShakeAwardPanel));
         };

        GetMainPanel.OnBtnSurveyClickCall = () =>
        {
            ApplicationFacade.Instance.CreateUIHandle(nameof(UISurveyAwardPanel));
        };

        // Sets main2Other before hiding MainUI. OnOpenCallBack keeps that type on return because
        // the last UI is neither RoomUI nor GameUIPanel.
        GetMainPanel.OnBtnShopClickCall = () =>
         {
             roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.main2Other;
             UIManager.HideUI(nameof(MainUI));
             ApplicationFacade.Instance.CreateUIHandle(nameof(StoreUI));
         };

        GetMainPanel.OnBtnActivity3_1ClickCall = () =>
         {
             ApplicationFacade.Instance.CreateUIHandle(nameof(UINewDailyPanel));
             if (isBackWinShow)
             {
                 SendNotification("HideTipsPlaying");
             }
         };

        GetMainPanel.OnBtnActivityClickCall = () =>
         {
             ApplicationFacade.Instance.CreateUIHandle(nameof(UIActivityPanel));
             ApplicationFacade.Instance.SendNotification("ShowActivityPanel", ActModuleType.Activity);
             if (isBackWinShow)
             {
                 SendNotification("HideTipsPlaying");
             }
         };

        // The avatar effect reset and the report always happen. The bag query and the person panel
        // follow only when userDetailInfo is loaded. The panel is created first, and its data
        // arrives through the ShowPersonInfo notification rather than through CreateUIHandle.
        GetMainPanel.OnHeadMaskClickCall = () =>
        {
            roleProxy.GetData.ResetChangeAvatarFx();
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstMainheadMask).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
            if (roleProxy.GetData.userDetailInfo == null)
            {
                return;
            }
            SendNotification("item5List", new BagRequestData { action = "list", itemId = -1 });
            ShowPersonInfoData info = new ShowPersonInfoData();
            info.userId = accProxy.GetData.userId;
            info.openFrom = 1;
            info.chipNum = roleProxy.GetData.GetChipTx;
            info.picUrl = roleProxy.GetData.purl;
            ApplicationFacade.Instance.CreateUIHandle(nameof(UIPersonInfoPanel));
            SendNotification("ShowPersonInfo", info);
        };

        // Opens the bag over MainUI without hiding it, but still marks the avatar main2Other, as
        // the shop does, and requests the full item list with itemId -1.
        GetMainPanel.OnBtnBagClickCall = () =>
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstMainbagitemBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
            roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.main2Other;
            ApplicationFacade.Instance.CreateUIHandle(nameof(UIBagPanel));
            SendNotification("item5List", new BagRequestData
            {
                action = "list",
                itemId = -1
            });
        };

        GetMainPanel.OnBtnBonusClickCall = () =>
         {
             MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstMainbonusBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
             ApplicationFacade.Instance.CreateUIHandle(UIBonus.Name);
             if (isBackWinShow)
             {
                 SendNotification("HideTipsPlaying");
             }
         };

        GetMainPanel.OnBtnTaskClickCall = () =>
         {
             MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstMaintaskBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });

             ApplicationFacade.Instance.CreateUIHandle(nameof(UITaskPanel));
             if (isBackWinShow)
             {
                 SendNotification("HideTipsPlaying");
             }
         };

        GetMainPanel.OnBtnMailClickCall = () =>
         {
             ApplicationFacade.Instance.CreateUIHandle(nameof(UIMailPanel));
         };

        GetMainPanel.OnBtnFriendClickCall = () =>
        {
            ApplicationFacade.Instance.CreateUIHandle(nameof(UIFriendSystemPanel));
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.hall_my_friend_btn_click).ToString());
        };
    }

    /// <summary>
    /// WearTypeProperty is set to main even when the method returns early. The config key is
    /// "item:" plus the id; for example, ID 1005 looks up "item:1005". Nothing changes when the key
    /// is absent or the item is already current. Otherwise the prefab is swapped, turned 180
    /// degrees about Y under CenterRoot, with no animation type.
    /// </summary>
    private void WearAvatar(int ID)
    {
        roleProxy.WearTypeProperty = RoleProxy.WearType.main;
        string itemStr = "item:" + ID;
        AvatarConfig tmpAvatarConfig = null;
        if (GameConstDataMgr.avatarConfig.ContainsKey(itemStr))
        {
            tmpAvatarConfig = GameConstDataMgr.avatarConfig[itemStr];
        }

        if (tmpAvatarConfig == null)
        {
            return;
        }
        if (roleProxy.GetData.CurItemId == ID)
        {
            return;
        }
        roleProxy.GetData.ChangeAvatarPrefabAndShow(ID, new AavatarBasicInfo { localEulerAngles = new UnityEngine.Vector3(0, 180, 0) }, new ShowAavatarInfo
        {
            parentNode = GetMainPanel.CenterRoot.transform,
            rotateController = GetMainPanel.RoleRotate.gameObject,
            avatarAnimType = AvatarAnimType.NULL,
            shadowName = "Avatar/Effects/Fx_Role_Shadow_Main",
            sortLayerName = GetMainPanel.SortingLayerName,
        });
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// PureMVC delivers only the notification names returned here, so a new case in
    /// HandleNotification also needs its name added to this list.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> temString = new List<string>();
        temString.Add("RoomInfoRefresh");
        temString.Add("TeachPopMainUI");
        temString.Add("ChangeAvatarRoot");
        temString.Add("MainUIChangeAvatar");
        temString.Add("ShowBag");
        temString.Add("HideBag");
        temString.Add("WearAvatarInMainUI");
        temString.Add("ShowMainCenterRoot");
        temString.Add("RefreshIsFinishFirstPay");
        temString.Add("GoToSelectRoom");
        temString.Add("RefreshDailyLoginState");
        temString.Add("ResetTeachPop");
        temString.Add("RefreshJxwMsg");
        temString.Add("RefreshHallRecomRoom");
        temString.Add("PlayPlayHandTween");
        temString.Add("TeachGuideFlyFx");
        temString.Add("OnUITipsPlayingPanelShow");
        temString.Add("OnUITipsPlayingPanelHide");
        temString.Add("HoverBtnInMainUI");
        temString.Add("ShowAct2v2Icon");
        temString.Add("HideAct2v2Icon");
        temString.Add("WearChangeBG");
        temString.Add("RefreshNewYearActivityIcon");
        temString.Add("native_bind_account_success");
        temString.Add("SurveyInfoUpdate");
        return temString.ToArray();
    }
    /// <summary>
    /// Several cases cast the body directly. A body of the wrong type throws InvalidCastException,
    /// and a null body unboxed to bool or int throws NullReferenceException.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowMainCenterRoot":
                GetMainPanel.ActiveCenterRoot();
                break;
            case "RefreshNewYearActivityIcon":
                // Only stores the flag. The icon itself changes when InitMainUIBtnState next runs
                // on show.
                gameProxy.GetData.displayNewYearActivityIcon = (bool)notification.Body;
                break;
            case "WearChangeBG":
                // Acts only while the view is active. When inactive, bgName keeps the old name, so
                // InitMainUIFromData applies the new background on the next show.
                if (GetMainPanel.IsActive && bgName != roleProxy.GetData.wearingBGData.bgName)
                {
                    bgName = roleProxy.GetData.wearingBGData.bgName;
                    GetMainPanel.ChangeBG(roleProxy.GetData.wearingBGData.bgName);
                }
                break;
            case "HoverBtnInMainUI":
                // Lifts one named main-screen button above the tips panel during the quit flow,
                // using popMgr's parent and sorting layer. Each quit type maps to one button name,
                // and a type with no case lifts nothing.
                QuitCheckType quitType = (QuitCheckType)notification.Body;
                switch (quitType)
                {
                    case QuitCheckType.dailyDou:
                        // For the daily mascot button the avatar is also moved. toZ is -(canvas
                        // centre z - popMgr z + 100); with z values 500 and 200 that gives -400.
                        // The original z, effect order and layer name are passed alongside.
                        MonoSingleton<HoverBtnManger>.Instance.HoverBtn("Jxw", popMgr.transform.parent, GetMainPanel.mgr, GetMainPanel.mgr.transform, popMgr.mSortingLayerName, true, 802,
                            new HoverBtnManger.HoverAvatarData()
                            {
                                avatar = MonoSingleton<JxwAvatarManager>.Instance.avatarRootDic[nameof(MainUI)].avatarRoot.transform,
                                originZ = MonoSingleton<JxwAvatarManager>.Instance.avatarRootDic[nameof(MainUI)].avatarRoot.transform.localPosition.z,
                                toZ = -(GetMainPanel.CanvasCenter.transform.position.z - popMgr.transform.position.z + 100),
                                originFxOder = MonoSingleton<JxwAvatarManager>.Instance.avatarRootDic[nameof(MainUI)].orderFx,
                                originLayerName = MonoSingleton<JxwAvatarManager>.Instance.avatarRootDic[nameof(MainUI)].layerName
                            });
                        break;
                    case QuitCheckType.loginBag:
                        MonoSingleton<HoverBtnManger>.Instance.HoverBtn("btn_activity3_1", popMgr.transform.parent, GetMainPanel.mgr, GetMainPanel.mgr.transform, popMgr.mSortingLayerName, true, 802);
                        break;
                    case QuitCheckType.task:
                        MonoSingleton<HoverBtnManger>.Instance.HoverBtn("icon_target", popMgr.transform.parent, GetMainPanel.mgr, GetMainPanel.mgr.transform, popMgr.mSortingLayerName, true, 802);
                        break;
                    case QuitCheckType.luckPanel:
                        MonoSingleton<HoverBtnManger>.Instance.HoverBtn("icon_bonus", popMgr.transform.parent, GetMainPanel.mgr, GetMainPanel.mgr.transform, popMgr.mSortingLayerName, true, 802);
                        break;
                    case QuitCheckType.activityBag:
                        MonoSingleton<HoverBtnManger>.Instance.HoverBtn("icon_event", popMgr.transform.parent, GetMainPanel.mgr, GetMainPanel.mgr.transform, popMgr.mSortingLayerName, true, 802);
                        break;
                }
                break;
            // Ends the quit flow: clear the flag, drop the lifted buttons and replay the hand
            // tween. It is ignored when the tips panel was not opened by the quit button.
            case "OnUITipsPlayingPanelHide":
                if (isBackWinShow)
                {
                    isBackWinShow = false;
                    MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
                    PlayHandUI();
                }
                break;
            case "OnUITipsPlayingPanelShow":
                if (isBackWinShow)
                {
                    // Captured only during the quit flow. Outside it, popMgr keeps its previous
                    // value.
                    popMgr = notification.Body as LGui.LGuiRootMgr;
                }
                break;
            case "PlayPlayHandTween":
                if (GetMainPanel.IsActive)
                {
                    PlayHandUI();
                }
                break;
            case "TeachGuideFlyFx":
                SendNotification("FinishGetMoney");
                break;
            case "RefreshHallRecomRoom":
                GetMainPanel.RefreshHallRecomTxt(roomProxy.GetData.HallRecomTxt);
                break;
            case "ResetTeachPop":
                // The body must be a MainStep; ResetTeach ignores Start and PopReward.
                ResetTeach((MainStep)notification.Body);
                break;
            case "RefreshDailyLoginState":
                GetMainPanel.RefreshDailyLogin(gameProxy.GetData.displayDailyLogin);
                break;
            case "RefreshIsFinishFirstPay":
                GetMainPanel.RefreshIsFinishFirstPay(gameProxy.GetData.firstPay == 0 && (roleProxy.GetData.loginDay >= 3 || gameProxy.GetData.isBuyOrder));
                break;
            case "TeachPopMainUI":
                // An as cast, so a body of another type reaches TeachPop as null.
                TeachPop(notification.Body as TeachPopData);
                break;
            case "RoomInfoRefresh":
                // Online counts for three modes, turned into strings by concatenating with "".
                GetMainPanel.RoomInfoRefresh(
                    roomProxy.GetOnlineRoomSumNum("xueliu") + "",
                    roomProxy.GetOnlineRoomSumNum("xuezhan") + "",
                    roomProxy.GetOnlineRoomSumNum("dazhong") + "");
                break;
            case "WearAvatarInMainUI":
                WearAvatar((int)notification.Body);
                break;
            case "GoToSelectRoom":
                GoToSelectRoom((string)notification.Body);
                break;
            case "RefreshJxwMsg":
                GetMainPanel.RefreshJxwMsg(((int)notification.Body));
                break;
            case "ShowAct2v2Icon":
                GetMainPanel.UpdateAct2v2IconState(true);
                break;
            case "HideAct2v2Icon":
                GetMainPanel.UpdateAct2v2IconState(false);
                break;
            case "native_bind_account_success":
                GetMainPanel.UpdateBindAccountBtnState(false);
                break;
            case "SurveyInfoUpdate":
                RefreshSurveyState();
                break;
        }
    }

    //播放手指动画
    private void PlayHandUI()
    {
        if (teachGuideProxy != null && !MonoSingleton<PopupManager>.Instance.isInPopup && teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI)
            && gameProxy.GetData.playGameCount.Sum <= 20)
        {
            if (roomProxy.GetData.gameTypeData.modeName == "xueliu")
            {
                GetMainPanel.PlayHandTween(GetMainPanel.btn_xueliu);
            }
            else if (roomProxy.GetData.gameTypeData.modeName == "xuezhan")
            {
                GetMainPanel.PlayHandTween(GetMainPanel.btn_xuezhan);
            }
            else if (roomProxy.GetData.gameTypeData.modeName == "dazhong")
            {
                GetMainPanel.PlayHandTween(GetMainPanel.btn_dazhong);
            }
            else
            {
                GetMainPanel.PlayHandTween(GetMainPanel.btn_fast);
            }
        }
    }

    //重置流程
    public void ResetTeach(MainStep mainStep)
    {
        // Start and PopReward have nothing to undo. Choose restores the xueliu and xuezhan
        // handlers with their reports and sets isTeachBtnReset. QuickStart and More restore either
        // the more or the fast button, using the same regional test as TeachPop.
        switch (mainStep)
        {
            case MainStep.Start:
            case MainStep.PopReward:
                return;
            case MainStep.Choose:
                {
                    isTeachBtnReset = true;
                    GetMainPanel.TeachResetBtn();
                    GetMainPanel.OnBtnXueLiuClickCall = BtnXueLiuClick;
                    GetMainPanel.OnBtnXueLiuClickCall += () =>
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstmainRoomxueliuBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });

                    GetMainPanel.OnBtnXueZhanClickCall = BtnXueZhanClick;
                    GetMainPanel.OnBtnXueZhanClickCall += () =>
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstmainRoomxuezhanBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
                }
                break;
            case MainStep.QuickStart: case MainStep.More:
                // In the QuickStart/More step the "more" button is used when IsIPFromGuangdong is true,
                // and the fast button otherwise. The same test must choose the branch in TeachPop
                // so the reset undoes the right button.
                if (accProxy.IsIPFromGuangdong())
                {
                    isTeachBtnMoreReset = true;
                    GetMainPanel.TeachResetMoreBtn();
                    GetMainPanel.OnBtnMoreClickCall = BtnMoreClick;
                    GetMainPanel.OnBtnMoreClickCall += () =>
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstmainRoommoreBtn).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
                }
                else
                {
                    // A null province is reported as an empty string.
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.FirstMainMajiangProvinceRecord).ToString(), new List<string>() { accProxy.GetData.province ?? "" });
                    isTeachBtnReset = true;
                    GetMainPanel.TeachResetFastBtn();
                    GetMainPanel.OnFastBtnClickCall = BtnFastClick;
                    GetMainPanel.OnFastBtnClickCall += () =>
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.ClickTryMajiang).ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
                }
                break;
        }
    }

    /// <summary>
    /// Installs temporary tutorial handlers that replace the normal ones with =, and clears the
    /// matching reset flag so the show-time rebinding leaves them alone. Each tutorial handler
    /// closes open windows, advances the MainUI tutorial step, reports, and calls ResetTeach so the
    /// normal handlers return after one click.
    /// </summary>
    private void TeachPop(TeachPopData data)
    {
        switch (data.mainStep)
        {
            case MainStep.Start:
            case MainStep.PopReward:
                return;
            case MainStep.Choose:
                {
                    // Highlights the mode buttons under the given parent before their handlers are
                    // swapped.
                    GetMainPanel.TeachHoverBtn(data.parent);
                    isTeachBtnReset = false;
                    GetMainPanel.OnBtnXueZhanClickCall = () =>
                     {
                         SendNotification("CloseAllWindow");
                         // The step is advanced before ResetTeach and the scene change, so the
                         // tutorial state already reflects the choice when the game scene loads.
                         teachGuideProxy.AddStep(TeachGuideViewType.MainUI);
                         MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.ClickTryXZ).ToString());
                         ResetTeach(data.mainStep);
                         // Unlike normal mode selection, this path skips RoomUI. It sets a fixed
                         // room id and the xuezhan game type, then goes straight to the Game
                         // scene.
                         roomProxy.GetData.selectRoomId = 2011001000L;
                         roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xuezhan"];
                         SceneMgr.Instance.TransferToScene(SceneName.Game);
                     };

                    GetMainPanel.OnBtnXueLiuClickCall = () =>
                    {
                        SendNotification("CloseAllWindow");
                        teachGuideProxy.AddStep(TeachGuideViewType.MainUI);
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.ClickTryXL).ToString());
                        ResetTeach(data.mainStep);
                        // Mirrors the xuezhan tutorial handler with its own fixed room id and the
                        // xueliu game type.
                        roomProxy.GetData.selectRoomId = 2012001000L;
                        roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xueliu"];
                        SceneMgr.Instance.TransferToScene(SceneName.Game);
                    };
                }
                break;
            case MainStep.QuickStart: case MainStep.More:
                if (accProxy.IsIPFromGuangdong())
                {
                    isTeachBtnMoreReset = false;
                    GetMainPanel.TeachHoverMoreBtn(data.parent);
                    GetMainPanel.OnBtnMoreClickCall = () =>
                    {
                        SendNotification("CloseAllWindow");
                        teachGuideProxy.AddStep(TeachGuideViewType.MainUI);
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.ClickMore).ToString());
                        // Runs the normal more-button action (out animation, then RoomUI in
                        // RoomMore mode) before restoring the handlers.
                        BtnMoreClick();
                        ResetTeach(data.mainStep);
                    };
                }
                else
                {
                    isTeachBtnReset = false;
                    GetMainPanel.TeachHoverFastBtn(data.parent);
                    GetMainPanel.OnFastBtnClickCall = () =>
                    {
                        SendNotification("CloseAllWindow");
                        teachGuideProxy.AddStep(TeachGuideViewType.MainUI);
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BiClickDataDefine.ClickTryMajiang).ToString());
                        // BtnFastClick returns without entering when there is no recommended room,
                        // yet the step is still advanced and the handlers are restored.
                        BtnFastClick();
                        ResetTeach(data.mainStep);
                    };
                }
                break;
        }

    }

    /// <summary>
    /// 选择游戏类型，转场到选择房间界面
    /// </summary>
    /// <param name="gameType"></param>
    public void GoToSelectRoom(string gameType)
    {
        // Follows the same steps as the constructor's mode buttons, with gameType as the
        // gameTypeDic key. For example, "dazhong" selects that game type before RoomUI opens on
        // the right.
        GetMainPanel.PlayOutAnim(() =>
            {
                SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.animation);

                roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic[gameType];
                UIManager.HideUI(nameof(MainUI));
                if (roleProxy != null)
                {
                    roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.main2RoomAnim;
                }
                SendNotification("OpenRoomUI", RoomUI.RoomType.RoomRight);
            });
    }

    private void RefreshMobileInfo()
    {
        // Looks the proxy up by name. The bind button stays visible while the mobile is unbound
        // and is hidden once bound; nothing changes when the lookup returns null.
        AccountProxy p = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        if (p != null)
        {
            AccountData data = p.GetData;
            GetMainPanel.UpdateBindAccountBtnState(!data.IsBindMobile);
        }
    }

    /// <summary>
    /// With the survey switch off, the button is hidden. Otherwise it is updated only when account
    /// data, survey data and the game data proxy exist and the award state is not HaveNotTask; in
    /// any other case it keeps its current state.
    /// </summary>
    private void RefreshSurveyState() 
    {
        if (!GameLocalResConfig.surveySwtich)
        {
            GetMainPanel.SetSurveyBtnActive(false);
            return;
        }
        GameDataProxy gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        AccountProxy accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        AccountData accountData = Facade.RetrieveProxy("AccountProxy").Data as AccountData;
        if (accountData != null && gameDataProxy != null && accountData.surveyData != null && gameDataProxy.GetData.surveyAwardState != TaskStatus.HaveNotTask) 
        {
            // Finish and FinishAndGetReward both count as the reward being taken.
            bool bRewardGeted = gameDataProxy.GetData.surveyAwardState == TaskStatus.FinishAndGetReward || gameDataProxy.GetData.surveyAwardState == TaskStatus.Finish;
            // Verified means the survey's user_id string equals the account's userId as text and
            // the survey is flagged verified. For example, userId 123 with user_id "123" and
            // verified true gives true.
            bool bVerified = accountData.userId.ToString().Equals(accountData.surveyData.user_id) && accountData.surveyData.verified;
            // Across the four branches the button is shown exactly when bVerified is false. The
            // reward state does not change the result.
            if (bVerified && bRewardGeted)
            {
                GetMainPanel.SetSurveyBtnActive(false);
            }
            else if (!bVerified && bRewardGeted)
            {
                GetMainPanel.SetSurveyBtnActive(true);
            }
            else if (bVerified && (!bRewardGeted))
            {
                GetMainPanel.SetSurveyBtnActive(false);
            }
            else if (!bVerified && (!bRewardGeted))
            {
                GetMainPanel.SetSurveyBtnActive(true);
            }
        }
    }
}

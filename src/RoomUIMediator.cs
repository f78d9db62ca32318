/*
 * Connects the room-selection view to the role, room, guide, game-data and JuBaoPen proxies using
 * PureMVC. The constructor loads the proxies and then subscribes to the view's callbacks. Quick
 * start, the hall recommendation, a room item click and the new-room delegate each build a
 * SelectRoomData and pass it to ReqEnterGame. ReqEnterGame may open the JuBaoPen panel first and
 * hold back the table request until that panel ends. The notifications named in
 * ListNotificationInterests refresh the room list, wire guide clicks, swap the background and show
 * the avatar. Several of those cases act only while the view is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Patterns.Mediator;
using PureMVC.Patterns.Observer;
using DG.Tweening;
using LGui;


public class RoomUIMediator : Mediator
{
    public static string NAME = "RoomUIMediator";

    /// <summary>
    /// The proxy fields are filled by InitRoomUIFromData, and the callbacks read them when they
    /// fire, so they hold whatever the latest show fetched.
    /// </summary>
    private RoleProxy roleProxy;
    private RoomProxy roomProxy;
    private TeachGuideProxy teachGuideProxy;
    private GameDataProxy gameProxy;
    private JuBaoPenProxy jubaopenProxy;
    /// <summary>
    /// Holds the room the player last clicked, set by the room-click handler before the enter
    /// request is built.
    /// </summary>
    private RoomItem selectRoomItem;
    private RoomItem recommendSelectRoomItem;
    /// <summary>
    /// Holds the background name last applied to the view. It is compared with the role's worn
    /// background so that ChangeBG runs only when the name differs.
    /// </summary>
    private string bgName;
    private string lastUIName;
    private bool initShowXlhzTeach = false;

    //向Mediator注册一些处理方法
    public RoomUIMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {

        // Runs before the view callbacks are wired, so the proxies are already loaded when any
        // handler fires. It throws if a required proxy is not registered.
        InitRoomUIFromData();


        #region 逻辑交互及操作按钮点击事件回调
        // All view wiring is skipped when no view component is given, so a mediator built without
        // a view gets no callbacks.
        if (viewComponent != null)
        {
            //快速开始
            GetRoomUI.OnFastBtnClickCall += () =>
            {
                // With no default room from the server, the click does nothing, and no BI report
                // or enter request is sent.
                if (roomProxy.GetData.defaultRoom == null)
                {
                    return;
                }

                // Only the "xueliu" and "xuezhan" modes send a BI report; other modes go straight
                // to the enter request.
                if (roomProxy.GetData.gameTypeData.modeName == "xueliu")
                {
                    TalnotiaSDK.Instance.BIReport(20041 + "", new List<string>() { roleProxy.GetData.isNewUser + "" });
                }
                else if (roomProxy.GetData.gameTypeData.modeName == "xuezhan")
                {
                    TalnotiaSDK.Instance.BIReport(20051 + "", new List<string>() { roleProxy.GetData.isNewUser + "" });
                }

                // Quick start fills only the room id and mode, leaving the coin limits at their
                // defaults, unlike the room-click path.
                EnterTableManager.SelectRoomData roomData = new EnterTableManager.SelectRoomData { selectRoomId = roomProxy.GetData.defaultRoom.roomId, modeName = roomProxy.GetData.defaultRoom.modeName };
                ReqEnterGame(roomData);
            };

            //帮助按钮
            GetRoomUI.OnBtnHelpClickCall += () =>
            {
                TalnotiaSDK.Instance.BIReport((int)20100 + "", new List<string>() { roomProxy.GetData.gameTypeData.modeName, roleProxy.GetData.isNewUser + "" });
                ApplicationFacade.Instance.CreateUIHandle("UIHelpPanel", null,
                    UIManager.UIOpenAction.DestorySameLayer);
            };

            //快速匹配按钮
            GetRoomUI.OnBtnRoomMoreFasClickCall += () =>
            {
                // Same guard as quick start, but this path uses the hall recommendation instead of
                // the default room.
                if (roomProxy.GetData.hallRecommendRoom == null)
                {
                    return;
                }
                EnterTableManager.SelectRoomData roomData1 = new EnterTableManager.SelectRoomData
                {
                    selectRoomId = roomProxy.GetData.hallRecommendRoom.roomId,
                    modeName = roomProxy.GetData.hallRecommendRoom.modeName
                };
                ReqEnterGame(roomData1);
            };

            //进入房间点击回调
            GetRoomUI.EnterRoomClickCall += new Action<object>((room) =>
            {
                // The argument is cast directly, so anything other than a RoomItem throws an
                // InvalidCastException here.
                RoomItem roomItem = (RoomItem)room;
                selectRoomItem = roomItem;
                EnterTableManager.SelectRoomData roomData = new EnterTableManager.SelectRoomData();
                roomData.selectRoomId = selectRoomItem.roomId;
                roomData.modeName = selectRoomItem.modeName;
                roomData.minCoin = selectRoomItem.minCoin;
                // A maxCoin of -1 is mapped to positive infinity, so the room has no upper coin
                // limit. For example, minCoin 1000 and maxCoin -1 give the range 1000 to infinity,
                // while maxCoin 50000 is passed through unchanged.
                roomData.maxCoin = selectRoomItem.maxCoin == -1 ? float.PositiveInfinity : selectRoomItem.maxCoin;

                if (roomProxy.GetData.gameTypeData.modeName == "xueliu")
                {
                    TalnotiaSDK.Instance.BIReport((int)20040 + "", new List<string>() { roleProxy.GetData.isNewUser + "", roomItem.roomId + "" });
                }
                else if (roomProxy.GetData.gameTypeData.modeName == "xuezhan")
                {
                    TalnotiaSDK.Instance.BIReport((int)20046 + "", new List<string>() { roleProxy.GetData.isNewUser + "", roomItem.roomId + "" });
                }
                ReqEnterGame(roomData);
            });

            //更多房间--在线人数刷新数量
            GetRoomUI.RefreshRoomMoreOnlineNumCall += new Func<string, string>((arg) =>
            {
                // Converts the proxy's online count for the given key into the string the view
                // displays.
                return roomProxy.GetOnlineRoomSumNum(arg) + "";
            });

            //更多房间--2v2房间点击回调
            GetRoomUI.OnRoom2v2ItemClickCall += new Action(() =>
            {
                ApplicationFacade.Instance.CreateUIHandle("Room2v2UI", null,
                    UIManager.UIOpenAction.DestorySameLayer);
            });

            //更多房间--左侧房间点击回调
            GetRoomUI.OnRoomMore2RoomClickCall += new Action<object>((Arguments) =>
            {
                string modeName = (string)Arguments;
                Debug.Log("RoomUI OnRoomMore2RoomClickCall:" + modeName);
                TalnotiaSDK.Instance.BIReport(20056.ToString(), new List<string>() { modeName });
                // Switches the proxy's current game type before either branch runs, so the right
                // panel and the list request both use the new mode. An unknown modeName throws
                // from the dictionary lookup.
                roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic[modeName];
                // The two hongzhong modes reopen the room UI through a notification as RoomRight.
                // Every other mode rebuilds the right panel in place, asks for its room list and
                // registers a back action to the more-rooms view.
                if (modeName == "xueliuhongzhong" || modeName == "xueliuhongzhong6")
                {
                    SendNotification("OpenRoomUI", RoomUI.RoomType.RoomRight, null);
                }
                else
                {
                    GetRoomUI.InitRoomRight(modeName);
                    SendNotification("room_listCliCmd", roomProxy.GetData.gameTypeData, null);
                    GetRoomUI.RegisterBackToRoomMore();
                }
            });

            //当前房间上方返回按钮
            GetRoomUI.OnBtnOutClickCall += new Action<object>((arg) =>
            {
                // Only leaving from the RoomRight view sends a BI report; leaving from any view
                // still returns to MainUI.
                if ((RoomUI.RoomType)arg == RoomUI.RoomType.RoomRight)
                {
                    if (roomProxy.GetData.gameTypeData.modeName == "xueliu")
                    {
                        TalnotiaSDK.Instance.BIReport((int)20045 + "", new List<string>() { roleProxy.GetData.isNewUser + "" });
                    }
                    else if (roomProxy.GetData.gameTypeData.modeName == "xuezhan")
                    {
                        TalnotiaSDK.Instance.BIReport((int)20050 + "", new List<string>() { roleProxy.GetData.isNewUser + "" });
                    }
                }
                if (roleProxy != null)
                {
                    // Sets the room-to-main animation before MainUI opens, so the avatar plays the
                    // exit transition.
                    roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.room2MainAnim;
                }
                ApplicationFacade.Instance.CreateUIHandle("MainUI", null,
                    UIManager.UIOpenAction.DestorySameLayer);
            });

            //要进入的房间房主数据
            GetRoomUI.enterDelegate += new Action(() =>
            {
                EnterTableManager.SelectRoomData roomData = new EnterTableManager.SelectRoomData
                {
                    selectRoomId = GetRoomUI.newRoomItem.roomId,
                    modeName = GetRoomUI.newRoomItem.modeName
                };
                ReqEnterGame(roomData);
            });

            //隐藏头像
            GetRoomUI.OnDisposeCallBack += new Action(() =>
            {
                // Hides the role's avatar when the view is disposed, so it does not stay in the
                // scene after the room UI goes.
                if (roleProxy != null)
                {
                    roleProxy.GetData.HideAvatar();
                }
            });

            //查询房间列表
            GetRoomUI.OnInitCallBack += new Action<object>((roomType) =>
            {
                // The type check means a null or wrong-typed argument is ignored instead of
                // throwing.
                if (roomType is RoomUI.RoomType)
                {
                    if ((RoomUI.RoomType)roomType == RoomUI.RoomType.RoomRight)
                    {
                        // RoomRight shows the rooms of the current game type and requests them.
                        // The list arrives later through the RefreshRoomList notification.
                        GetRoomUI.InitRoomRight(roomProxy.GetData.gameTypeData.modeName);
                        SendNotification("room_listCliCmd", roomProxy.GetData.gameTypeData, null);
                    }
                    else if ((RoomUI.RoomType)roomType == RoomUI.RoomType.RoomMore)
                    {
                        GetRoomUI.InitRoomMore();
                        // The more-rooms view shows the hall recommendation text, while a
                        // room-list refresh uses RoomRecomTxt instead.
                        GetRoomUI.RefreshRecomRoomTxt(roomProxy.GetData.HallRecomTxt);
                    }
                }
            });

            //面板打开
            GetRoomUI.OnOpenCallBack += new Action<string>(lastUIName =>
            {
                // The lambda parameter hides the lastUIName field, so the name the view passes in
                // picks the avatar animation.
                ShowAvatar(lastUIName);
            });

            //；窗口显示事件
            GetRoomUI.OnShowCall += () =>
            {
                // Each time the view is shown, the proxies are fetched again, game data is
                // requested, the guide hand is replayed and the background is checked.
                InitRoomUIFromData();
            };


            GetRoomUI.RefreshRecomLguiBaseItemCall += () =>
            {
                PlayUIHand();
            };
        }
        #endregion
    }

    //获取mediator的具体View
    protected RoomUI GetRoomUI
    {
        // Returns null when the view component is missing or is not a RoomUI.
        get { return ViewComponent as RoomUI; }
    }

    //Mediator被注册后（即调用了Facade.registerMediator(mediator)之后）的工作
    public override void OnRegister()
    {
        base.OnRegister();

    }

    private void InitRoomUIFromData()
    {
        //获取model中存储的game列表
        gameProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        // Every proxy is required; a missing one throws and stops construction or the show in
        // progress.
        if (gameProxy == null)
        {
            throw new Exception(GameDataProxy.NAME + "is null.");
        }

        roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            throw new Exception("RoleProxyis null.");
        }

        //获取model中存储的room列表
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }

        //获取老玩家引导的信息
        teachGuideProxy = Facade.RetrieveProxy(TeachGuideProxy.NAME) as TeachGuideProxy;
        if (teachGuideProxy == null)
        {
            throw new Exception(TeachGuideProxy.NAME + "is null.");
        }

        //获取举报炮的信息
        jubaopenProxy = Facade.RetrieveProxy(JuBaoPenProxy.NAME) as JuBaoPenProxy;
        if (jubaopenProxy == null)
        {
            throw new Exception(JuBaoPenProxy.NAME + "is null.");
        }

        // Asks for fresh game data every time, so play counts used by PlayUIHand may update after
        // this call.
        SendNotification("game_dataCliCmd", null, null);

        PlayUIHand();

        // bgName starts as null, so the first call applies the background unless the worn name is
        // null too. Later calls apply it only when the name changes.
        if (bgName != roleProxy.GetData.wearingBGData.bgName)
        {
            bgName = roleProxy.GetData.wearingBGData.bgName;
            GetRoomUI.ChangeBG(roleProxy.GetData.wearingBGData.bgName);
        }
    }

    //Mediator被删除后的处理工作
    public override void OnRemove()
    {
        base.OnRemove();
    }

    //此Mediator侦听的事件列表
    public override String[] ListNotificationInterests()
    {
        return new String[]
        {
            "RoomDestory",
            "RefreshRoomList",
            "TeachPopRoomUI",
            "TeachPopReset",
            "PlayPlayHandTween",
            "WearChangeBG",
            "RoomShowAvatar",
        };
    }

    //处理侦听的事件
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        // Each case needs a live view, since every branch uses GetRoomUI.
        switch (notification.Name)
        {
            case "RoomDestory":
                GetRoomUI.Dispose();
                break;

            case "RefreshRoomList":
                Room room = notification.Body as Room;
                // A null body still refreshes the list, passing a null room with an empty play
                // mode.
                string playMode = "";
                if (room != null)
                {
                    playMode = room.playMode;
                }
                GetRoomUI.RefreshScrollView(room, playMode);
                GetRoomUI.RefreshRecomRoomTxt(roomProxy.GetData.RoomRecomTxt);
                break;

            case "TeachPopRoomUI":
                TeachPop(notification.Body as TeachPopData);
                break;

            case "TeachPopReset":
                // Invokes the view's enter delegate, which runs the new-room enter request wired
                // in the constructor, and then resets the guide to the given step.
                GetRoomUI.enterDelegate();
                GetRoomUI.RoomTeachReset((RoomStep)notification.Body);
                break;

            case "PlayPlayHandTween":
                // The guide hand plays only while the view is active, so a hidden room UI does not
                // start the tween.
                if (GetRoomUI.IsActive)
                {
                    PlayUIHand();
                }
                break;

            //银行换背景
            case "WearChangeBG":
                // A background change made while the view is hidden is not applied here. It is
                // picked up by InitRoomUIFromData on the next show, because bgName still holds the
                // old name.
                if (GetRoomUI.IsActive && (bgName != roleProxy.GetData.wearingBGData.bgName))
                {
                    bgName = roleProxy.GetData.wearingBGData.bgName;
                    GetRoomUI.ChangeBG(roleProxy.GetData.wearingBGData.bgName);
                }
                break;

            case "RoomShowAvatar":
                 if (GetRoomUI.IsActive)
                {
                    ShowAvatar(lastUIName);
                }
                break;
        }
    }

    //显示房间内的角色形象
    private void ShowAvatar(string _lastUIName)
    {
        // Each missing dependency logs an error and returns without showing the avatar, checked in
        // the order role proxy, worn avatar data, UI manager and rotate controller.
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
        if (GetRoomUI.mgr == null)
        {
            Debug.LogError("mgr is null");
            return;
        }
            if (GetRoomUI.mgr.Get("RoleRotate") == null)
        {
            Debug.LogError("RoleRotate get is null");
            return;
        }
        // Only "GameUIPanel" selects the game-to-room animation; "MainUI", null and any other name
        // use main-to-room.
        switch (_lastUIName)
        {
            case "MainUI":
                roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.main2RoomAnim;
                break;
            case "GameUIPanel":
                roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.game2RoomAnim;
                break;
            default:
                roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.main2RoomAnim;
                break;
        }

        // The avatar is parented under the view's center root and driven by the RoleRotate object.
        // It uses the view's sorting layer with effect order 400.
        roleProxy.GetData.ShowAvatar(new ShowAavatarInfo()
        {
            parentNode = GetRoomUI.CenterRoot.gameObject.transform,
            rotateController = GetRoomUI.mgr.Get("RoleRotate").gameObject,
            avatarAnimType = roleProxy.GetData.wearingAvatarData.avatarAnimType,
            shadowName = "Avatar/Effects/Fx_Role_Shadow_Main",
            sortLayerName = GetRoomUI.SortingLayerName,
            fxOder = 400,
        });
    }

    public void PlayUIHand()
    {
        // The guide hand points at the recommended room while the summed game count is at most 20.
        // For example, a sum of 20 shows it and a sum of 21 does not. It also needs the
        // recommended-room element to exist.
        if (gameProxy != null && gameProxy.GetData.playGameCount.Sum <= 20 && GetRoomUI.recommonRoomLguiBase != null)
        {
                UIHandManager.Instance.TweenHand2Target(GetRoomUI.recommonRoomLguiBase, GetRoomUI.SortingLayerName,
                UIHandManager.HandPriority.Bottom, 804, Vector3.zero);
        }
    }

    //引导
    public void TeachPop(TeachPopData data)
    {
        RoomStep step = data.roomStep;
        // Only RoomStep.Select wires up the tutorial; other steps do nothing here.
        switch (step)
        {
            // Both handlers close all windows, reset the guide, advance the RoomUI guide step and
            // send a BI report before running the normal click path.
            case RoomStep.Select:
                //设置UI
                GetRoomUI.SetTeachParent(data);
                //添加点击事件
                GetRoomUI.recommendRoom.AddOnClick(
                    (lguiBase, arg, backArg) =>
                    {
                        SendNotification("CloseAllWindow");
                        GetRoomUI.RoomTeachReset(RoomStep.Select);
                        teachGuideProxy.AddStep(TeachGuideViewType.RoomUI);
                        TalnotiaSDK.Instance.BIReport(20010 + "");
                        // Goes through the constructor's room-click handler, so selectRoomItem is
                        // set and the coin range is mapped as there.
                        GetRoomUI.EnterRoomClickCall?.Invoke(GetRoomUI.newRoomItem);
                    });



                //监听其他按钮，步骤归0
                GetRoomUI.btn_fast.AddOnClick(
                    (lguiBase, arg, backArg) =>
                    {
                        SendNotification("CloseAllWindow");
                        GetRoomUI.RoomTeachReset(RoomStep.Select);
                        teachGuideProxy.AddStep(TeachGuideViewType.RoomUI);
                        TalnotiaSDK.Instance.BIReport(20011 + "");
                        // Goes through the quick-start handler, which does nothing when no default
                        // room is set.
                        GetRoomUI.OnFastBtnClickCall?.Invoke();
                    });
                break;

        }
    }

    /// <summary>
    /// 请求进入游戏
    /// </summary>
    private void ReqEnterGame(EnterTableManager.SelectRoomData roomItem)
    {
        //是否需要展示举报炮
        if (jubaopenProxy != null && jubaopenProxy.InNeedShowJuBaoPen())
        {
            // Marks the panel as opened from room entry. Its end callback sends the table request,
            // so the enter happens only after the panel finishes.
            JuBaoPenStartEndParam eP = new JuBaoPenStartEndParam();
            eP.isShowFromEnterRoom = true;
            eP.endCall += () =>
            {
                // The room data is passed as both arguments to the enter request.
                MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(roomItem, roomItem);
                //查询一下举报炮红点
                var param = new QueryJubaopenParam();
                // After entry, the JuBaoPen state is queried again, asking for the newbie card and
                // not the first pop of the day.
                param.getNewbeeCard = true;
                param.todayFirstPop = false;
                SendNotification("QueryJubaopenMessage", param);
            };
            ApplicationFacade.Instance.CreateUIHandle("UIJubaopenPanel", eP,
                UIManager.UIOpenAction.DestorySameLayer);
        }
        else
        {
            // When no panel is needed, the table request is sent at once.
            MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(roomItem, roomItem);
        }
    }

    /// <summary>
    /// 引导-血流红中
    /// </summary>
    private void ShowTeachXueliuHongzhong()
    {
        List<TeachGuideHoverData> steps = new List<TeachGuideHoverData>();

        TeachGuideHoverData hoverData = new TeachGuideHoverData();
        HoverBtnManger.HoverBtnData btnData = new HoverBtnManger.HoverBtnData();

        int roomStep = teachGuideProxy.GetCurStep(TeachGuideViewType.RoomXueliuhongzhong);
        System.Action onNext = () =>
        {
            teachGuideProxy.AddStep(TeachGuideViewType.RoomXueliuhongzhong);
            MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
            ShowTeachXueliuHongzhong();
        };

        switch (roomStep)
        {
            case 1:
                Debug.LogError("手指指向癞子");
                break;

            case 2:
                //监听按钮点击按钮步骤归0
                GetRoomUI.btn_fast.AddOnClick(
                    (lguiBase, arg, backArg) =>
                    {
                        SendNotification("CloseAllWindow");
                        GetRoomUI.RoomTeachReset(XueliuhongzhongStep.QuickStart);
                        GetRoomUI.OnFastBtnClickCall?.Invoke();
                        onNext();
                    });

                btnData.btnName = "btn_fast";
                btnData.mgr = GetRoomUI.mgr;
                btnData.fromLayer = "Main";
                btnData.fromOrder = 801;
                btnData.hasHand = true;
                hoverData.hoverBtnData = btnData;
                hoverData.fromRootParent = GetRoomUI.mgr.transform;
                steps.Add(hoverData);
                break;
        }

        // 播放引导
        SendNotification("ShowTeachTips", new CommonUITeachData
        {
            viewType = TeachGuideViewType.RoomXueliuhongzhong,
            step = roomStep,
            teachGuideHoverDatas = steps
        });
    }

}

/*
 * Connects the room view to the game, role, room, teach-guide and JuBaoPen proxies and fills in
 * every callback of the view. The constructor first calls InitRoomUIFromData, which retrieves the
 * proxies, requests game data, refreshes the background and calls RefreshTab. RefreshTab picks the
 * room data for the selected tab, filters it by roomId prefix and pushes it to the view. Every
 * room entry goes through ReqEnterGame, which may show the JuBaoPen panel first and make the table
 * request from that panel's end callback. The teaching flow temporarily swaps the view's laizi and
 * quick-start callbacks and puts back the saved originals once its step is clicked.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;
using static EnterTableManager;

public class RoomXlhzUIMediator : Mediator
{
    public static string NAME = "RoomXlhzUIMediator";

    private RoleProxy roleProxy;
    private RoomProxy roomProxy;
    private TeachGuideProxy teachGuideProxy;
    private GameDataProxy gameProxy;
    private JuBaoPenProxy jubaopenProxy;
    /// <summary>
    /// These keep the original handlers so the teaching steps can wrap them and put them back
    /// afterwards.
    /// </summary>
    private Action FastBtnClickCall;
    private Action ClickLaiziFuCall;
    /// <summary>
    /// Makes sure the teaching guide opens only on the first OnInit of this mediator instance;
    /// later guide steps arrive through the TeachPopRoomXueliuHongzhong notification.
    /// </summary>
    bool initShowXlhzTeach = false;
    /// <summary>
    /// The background name that was last applied. ChangeBG runs only when the equipped name differs
    /// from it, so the image is not rebuilt needlessly.
    /// </summary>
    private string bgName;
    public RoomXlhzUIMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        InitRoomUIFromData();
        if (viewComponent != null)
        {
            GetRoomUI.OnInitCallBack += () =>
            {
                GetRoomUI.RefreshRoomTabBtn(GetRoomUI.CurSelectRoomType);
                RefreshLaiziState();
                // Requests the list with the xueliuhongzhong6 game type, which matches the view's
                // default SixLaizi tab.
                roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xueliuhongzhong6"];
                SendNotification("room_listCliCmd", roomProxy.GetData.gameTypeData);

                if (!initShowXlhzTeach)
                {
                    ShowTeachXueliuHongzhong();
                    initShowXlhzTeach = true;
                }
            };

            GetRoomUI.RefreshRoomMoreOnlineNumCall += (arg) =>
            {
                return roomProxy.GetOnlineRoomSumNum(arg).ToString();
            };

            GetRoomUI.OnBtnHelpClickCall += () =>
            {
                List<string> reportParams = new List<string>();
                reportParams.Add(roomProxy.GetData.gameTypeData.modeName);
                reportParams.Add(roleProxy.GetData.isNewUser.ToString());
                MonoSingleton<TalnotiaSDK>.Instance.BIReport("20100", reportParams);
                
                ApplicationFacade.Instance.CreateUIHandle("UIHelpPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
            };

            // Assigned with = rather than +=, so this is the only handler. It stores the chosen
            // type in the view, since the view does not do so itself, and then redraws the tabs,
            // the laizi box and the rooms.
            GetRoomUI.OnSelectRoomTypeCall = (arg) =>
            {
                GetRoomUI.CurSelectRoomType = arg;
                GetRoomUI.RefreshRoomTabBtn(GetRoomUI.CurSelectRoomType);
                RefreshLaiziState();
                RefreshTab();
            };

            FastBtnClickCall = () =>
            {
                // Without a default room from the room proxy, quick start does nothing.
                if (roomProxy.GetData.defaultRoom == null)
                {
                    return;
                }

                SelectRoomData requestData = new SelectRoomData
                {
                    selectRoomId = roomProxy.GetData.defaultRoom.roomId,
                    modeName = roomProxy.GetData.defaultRoom.modeName
                };

                ReqEnterGame(requestData);
            };

            GetRoomUI.OnFastBtnClickCall = FastBtnClickCall;

            GetRoomUI.EnterRoomClickCall += (data) =>
            {
                var roomItem = (RoomItem)data;
                selectRoomItem = roomItem;

                SelectRoomData requestData = new SelectRoomData();
                requestData.selectRoomId = selectRoomItem.roomId;
                requestData.modeName = selectRoomItem.modeName;
                requestData.minCoin = selectRoomItem.minCoin;
                // A maxCoin of -1 means no upper limit and is sent as PositiveInfinity; for
                // example, min 20000 and max -1 become the range 20000 to infinity. Any other
                // value is passed unchanged.
                requestData.maxCoin = selectRoomItem.maxCoin == -1 ? float.PositiveInfinity : selectRoomItem.maxCoin;
                ReqEnterGame(requestData);
            };

            ClickLaiziFuCall = () =>
            {
                // With at least one HongZhongLaiziCount, the click toggles IsUseLaizi; with none,
                // it opens the purchase panel with empty callbacks. In both cases the tip is
                // hidden.
                if (roleProxy.GetData.HongZhongLaiziCount > 0)
                {
                    var isUselaizi = gameProxy.GetData.IsUseLaizi;
                    gameProxy.GetData.IsUseLaizi = !isUselaizi;
                    RefreshLaiziState();
                }
                else
                {
                    LaiziCardParam param = new LaiziCardParam()
                    {
                        closeCall = () => { },
                        buySuccessCall = () => { },
                        buyFailCall = () => { }
                    };
                    ApplicationFacade.Instance.CreateUIHandle("UILaiziPanel", param, UIManager.UIOpenAction.DestorySameLayer, false);
                }

                GetRoomUI.LaiziTips.gameObject.SetActive(false);
            };

            GetRoomUI.OnClickLaiziFuCall = ClickLaiziFuCall;
            GetRoomUI.OnClickLaiziGiftCall = () =>
            {
                ApplicationFacade.Instance.CreateUIHandle("UIRuYiPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
            };

            GetRoomUI.OnShowCall += () =>
            {
                GetRoomUI.LaiziTips.gameObject.SetActive(true);
                // Running this again re-fetches the proxies, applies a background changed while
                // the view was hidden, and reloads the rooms.
                InitRoomUIFromData();
            };

            GetRoomUI.OnBtnOutClickCall += () =>
            {
                if (roleProxy != null)
                {
                    roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.room2MainAnim;
                }
               
                ApplicationFacade.Instance.CreateUIHandle("MainUI", null, UIManager.UIOpenAction.DestorySameLayer, false);
            };

            GetRoomUI.OnDisposeCallBack += () =>
            {
                // Drops the reference to the room data once the view is disposed.
                saveRoomData = null;
            };
        }
    }

    protected RoomXlhzUI GetRoomUI
    {
        get { return ViewComponent as RoomXlhzUI; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// Every proxy must already be registered with the facade before this mediator is constructed;
    /// any missing one throws.
    /// </summary>
    private void InitRoomUIFromData()
    {
        gameProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameProxy == null)
        {
            throw new Exception(GameDataProxy.NAME + "is null.");
        }

        roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            throw new Exception("RoleProxyis null.");
        }

        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }

        teachGuideProxy = Facade.RetrieveProxy(TeachGuideProxy.NAME) as TeachGuideProxy;
        if (teachGuideProxy == null)
        {
            throw new Exception(TeachGuideProxy.NAME + "is null.");
        }
        jubaopenProxy = Facade.RetrieveProxy(JuBaoPenProxy.NAME) as JuBaoPenProxy;
        if (jubaopenProxy == null)
        {
            throw new Exception(JuBaoPenProxy.NAME + "is null.");
        }
        SendNotification("game_dataCliCmd");
        if(bgName != roleProxy.GetData.wearingBGData.bgName)
        {
            bgName = roleProxy.GetData.wearingBGData.bgName;
            GetRoomUI.ChangeBG(roleProxy.GetData.wearingBGData.bgName);
        }
        
        RefreshTab();
    }

    /// <summary>
    /// Uses the "xueliuhongzhong" entries by default and the "xueliuhongzhong6" entries for
    /// SixLaizi. Both keys must exist in roomDics and gameTypeDic, because a Dictionary indexer
    /// throws on a missing key.
    /// </summary>
    private void RefreshTab()
    {
        var roomData = roomProxy.GetData.roomDics["xueliuhongzhong"];
        roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xueliuhongzhong"];
        if (GetRoomUI.CurSelectRoomType == RoomXlhzUI.XlhzRoomType.SixLaizi)
        {
            roomData = roomProxy.GetData.roomDics["xueliuhongzhong6"];
            roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xueliuhongzhong6"];
        }

        if (roomData != null)
        {
            _ = roomData.playMode;
        }

        saveRoomData = roomData;

        var roomItems = filterRoomItems(roomData, GetRoomUI.CurSelectRoomType);
        GetRoomUI.RefreshRooms(GetRoomUI.CurSelectRoomType, roomItems);
        // The recommendation text from the room proxy goes to the quick-start label; a null or
        // empty value keeps the old text.
        GetRoomUI.RefreshRecomRoomTxt(roomProxy.GetData.RoomRecomTxt);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var datas = new List<string>();
        datas.Add("WearChangeBG");
        datas.Add("InitBag");
        datas.Add("TeachPopRoomXueliuHongzhong");

        return datas.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "WearChangeBG":
                // A background change while the view is hidden is skipped here and picked up by
                // InitRoomUIFromData when OnShowCall runs.
                if (GetRoomUI.IsActive && bgName != roleProxy.GetData.wearingBGData.bgName)
                {
                    bgName = roleProxy.GetData.wearingBGData.bgName;
                    GetRoomUI.ChangeBG(roleProxy.GetData.wearingBGData.bgName);
                }
                break;
            case "InitBag":
                RefreshLaiziState();
                break;
            case "TeachPopRoomXueliuHongzhong":
                ShowTeachXueliuHongzhong();
                break;
        }
    }

    private void ReqEnterGame(SelectRoomData roomItem)
    {
        // When the JuBaoPen panel needs showing, the table request is deferred to its endCall and
        // this method returns, so the entry request is made only once per click.
        if (jubaopenProxy != null && jubaopenProxy.InNeedShowJuBaoPen())
        {
            ApplicationFacade.Instance.CreateUIHandle("UIJubaopenPanel", new JuBaoPenStartEndParam()
            {
                isShowFromEnterRoom = true,
                endCall = () =>
                {
                    // The same SelectRoomData object is passed as both of the first two arguments.
                    EnterTableManager.Instance.RequestEnterTable(roomItem, roomItem, null);
                    QueryJubaopenParam param = new QueryJubaopenParam()
                    {
                        getNewbeeCard = true,
                        todayFirstPop = false,
                    };
                    SendNotification("QueryJubaopenMessage", param);
                }
            }, UIManager.UIOpenAction.DestorySameLayer, false);
            return;
        }
        EnterTableManager.Instance.RequestEnterTable(roomItem, roomItem, null);
    }


    /// <summary>
    /// Keeps items whose roomId, written in decimal, starts with "2161" for FourLaizi or "2162" for
    /// SixLaizi; for example, roomId 216205 is kept only for SixLaizi. Returns null when there is
    /// no data or no items. A list with no matches comes back empty, and either result hides both
    /// slots.
    /// </summary>
    private List<RoomItem> filterRoomItems(Room roomData, RoomXlhzUI.XlhzRoomType selectType)
    {
        if (roomData != null && roomData.roomItems.Count > 0)
        {
            var filteredData = new List<RoomItem>();

            for (int i = 0; i < roomData.roomItems.Count; i++)
            {
                var roomItem = roomData.roomItems[i];
                var roomId = roomItem.roomId;
                if (selectType == RoomXlhzUI.XlhzRoomType.FourLaizi)
                {
                    if (roomId.ToString().StartsWith("2161"))
                    {
                        filteredData.Add(roomItem);
                    }
                }
                else if (selectType == RoomXlhzUI.XlhzRoomType.SixLaizi)
                {
                    if (roomId.ToString().StartsWith("2162"))
                    {
                        filteredData.Add(roomItem);
                    }
                }
            }
            return filteredData;
        }
        return null;
    }

    private Room saveRoomData;
    private RoomItem selectRoomItem;
    private void RefreshLaiziState()
    {
        // The laizi box is shown only on the SixLaizi tab.
        var isActive = GetRoomUI.CurSelectRoomType == RoomXlhzUI.XlhzRoomType.SixLaizi;
        var isSelect = gameProxy.GetData.IsUseLaizi;
        GetRoomUI.UpdateLaiziState(isActive, isSelect, roleProxy.GetData.HongZhongLaiziCount);
    }


    /// <summary>
    /// At step 0 it turns IsUseLaizi off. Step 1 highlights laizi_box and wraps the laizi click,
    /// and step 2 highlights btn_fast and wraps the quick-start click. Any other step adds no
    /// highlight, but ShowTeachTips is still sent with that step.
    /// </summary>
    private void ShowTeachXueliuHongzhong()
    {
        var teachGuideDatas = new List<TeachGuideHoverData>();
        var teachData = new TeachGuideHoverData();
        var hoverData = new HoverBtnManger.HoverBtnData();

        var curStep = teachGuideProxy.GetCurStep(TeachGuideViewType.RoomXueliuhongzhong);
        if (curStep == 0)
        {
            gameProxy.GetData.IsUseLaizi = false;
            RefreshLaiziState();
        }

        var onNext = new Action(() =>
        {
            var showStep = teachGuideProxy.GetCurStep(TeachGuideViewType.RoomXueliuhongzhong);
            // Advances the stored step only from steps 0 to 2, then calls this method again to
            // show the following step.
            if (showStep == 0 || showStep == 1 || showStep == 2)
            {
                teachGuideProxy.AddStep(TeachGuideViewType.RoomXueliuhongzhong);
            }

            HoverBtnManger.Instance.ResetHoverBtn();
            ShowTeachXueliuHongzhong();
        });
        switch (curStep)
        {
            case 1:
                // Runs the normal laizi handler, returns laizi_box to its parent, restores the
                // original callback so the wrapper runs only once, and then moves to the next
                // step.
                GetRoomUI.OnClickLaiziFuCall = () =>
                {
                    ClickLaiziFuCall?.Invoke();
                    GetRoomUI.RoomTeachReset(XueliuhongzhongStep.ClickLaizi);
                    GetRoomUI.OnClickLaiziFuCall = ClickLaiziFuCall;
                    onNext();
                };

                hoverData.btnName = "laizi_box";
                hoverData.mgr = GetRoomUI.mgr;
                hoverData.fromLayer = "Main";
                hoverData.fromOrder = 801;
                hoverData.hasHand = true;
                teachData.hoverBtnData = hoverData;
                teachData.fromRootParent = GetRoomUI.mgr.transform;
                teachGuideDatas.Add(teachData);
                break;
            case 2:
                // The order matters: reparent, restore the real callback, advance the guide, close
                // all windows, and only then run the real quick start.
                GetRoomUI.OnFastBtnClickCall = () =>
                {
                    GetRoomUI.RoomTeachReset(XueliuhongzhongStep.QuickStart);
                    GetRoomUI.OnFastBtnClickCall = FastBtnClickCall;
                    onNext();

                    SendNotification("CloseAllWindow");
                    FastBtnClickCall?.Invoke();
                };
                hoverData.btnName = "btn_fast";
                hoverData.mgr = GetRoomUI.mgr;
                hoverData.fromLayer = "Main";
                hoverData.fromOrder = 801;
                hoverData.hasHand = true;
                teachData.hoverBtnData = hoverData;
                teachData.fromRootParent = GetRoomUI.mgr.transform;
                teachGuideDatas.Add(teachData);
                break;
            default:
                break;
        }
        SendNotification("ShowTeachTips", new CommonUITeachData()
        {
            viewType = TeachGuideViewType.RoomXueliuhongzhong,
            step = curStep,
            teachGuideHoverDatas = teachGuideDatas
        });
    }
}

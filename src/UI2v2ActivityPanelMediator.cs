/*
 * Connects UI2v2ActivityPanel to the game through the PureMVC facade. The constructor fills the
 * panel's callbacks, and HandleNotification reacts to four notification names. On registration the
 * mediator caches the game, account and room proxies and throws if any is missing. It then sends a
 * happyBag request with action "ui" so task progress can arrive. Goto2v2 and GetLockReturn work as
 * a request and reply pair. GetLock clears the room location, asks for it with GetUserLoc and arms
 * the panel's timeout. LockReturn acts only while that wait is still pending.
 */
using System;
using System.Collections.Generic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class UI2v2ActivityPanelMediator : Mediator
{
    public static string UI2v2ActivityPanelMediatorName = "UI2v2ActivityPanelMediatorName";

    GameDataProxy gameProxy;
    AccountProxy accProxy;
    RoomProxy roomProxy;

    public class UI2v2ActivityNotification
    {
        public const string UI2v2ActivityRefreshTask = "UI2v2ActivityRefreshTask";
    }


    #region 注册⑥持有引用和实例化处理函数


    public UI2v2ActivityPanelMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Picks the first recommended room among the "xueliu" 2v2 items. If the key or a
            // recommended item is missing, selectRoomData stays null and is passed that way. The
            // final lambda handed to RequestEnterTable destroys this panel and opens Room2v2UI.
            GetUIPanel.OnGoTo2v2BtnClickCall = () =>
            {
                //点击血流2v2进入命令服务器请求进入房间列表中的血流2v2房间


                EnterTableManager.SelectRoomData selectRoomData = null;
                if (roomProxy.GetData.roomDics.ContainsKey("xueliu"))
                {
                    foreach (var item in roomProxy.GetData.roomDics["xueliu"].room2v2Items)
                    {
                        if (item.isRecommend)
                        {
                            selectRoomData = new EnterTableManager.SelectRoomData()
                            {
                                selectRoomId = item.roomId,
                                modeName = item.modeName
                            };
                            break;
                        }
                    }
                }

                MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(selectRoomData, selectRoomData, () =>
                {
                    UIManager.DestroyUI(UI2v2ActivityPanel.Name);
                    ApplicationFacade.Instance.CreateUIHandle("Room2v2UI", null);
                });
            };
            // The panel is destroyed first, then the claim data built by RefreshTask2vs2State is
            // forwarded unchanged as the happyBag body.
            GetUIPanel.OnGetAwardClickCall += (Arguments) =>
            {
                UIManager.DestroyUI(UI2v2ActivityPanel.Name);
                var taskData = Arguments;
                this.SendNotification("happyBag", taskData);
            };
            GetUIPanel.OnBtnCloseCallBack += () =>
            {
                UIManager.DestroyUI(UI2v2ActivityPanel.Name);
            };
            // On timeout the wait state is cleared before a rotating loading tip shows a "network
            // unstable, try again later" message, so a late GetLockReturn is ignored.
            GetUIPanel.enterRoomTimerOut += () =>
            {
                GetUIPanel.ResetWaitForResult();
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",
                    new LoadingTipsData
                    {
                        loadingImageName = "Commond_UI1_53",
                        isStopEvent = false,
                        timer = 1,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "网络不稳定，请稍候再试"
                    });
            };
        }
    }

    /// <summary>
    /// Returns null if the view component is not a UI2v2ActivityPanel.
    /// </summary>
    protected UI2v2ActivityPanel GetUIPanel
    {
        get { return (ViewComponent as UI2v2ActivityPanel); }
    }


    #endregion


    #region 事件处理和功能相应


    /// <summary>
    /// The waitForResult check makes repeated Goto2v2 notifications during a pending request do
    /// nothing. Without it, the location would be cleared again and a second timer started.
    /// </summary>
    public void GetLock()
    {
        var data = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (GetUIPanel.waitForResult == false)
        {
            data.ClearLoc();
            SendNotification("GetUserLoc");

            GetUIPanel.waitForResult = true;
            GetUIPanel.StartTimer();
        }
    }

    #endregion


    #region 处理①侦听器相应

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "Goto2v2":
                GetLock();
                break;
            case "GetLockReturn":
                // Replies that arrive while the panel object is inactive are dropped.
                if (GetUIPanel.gameObject.activeSelf)
                    LockReturn();
                break;
            case "ResetWaitForResult":
                GetUIPanel.ResetWaitForResult();
                break;
            case UI2v2ActivityNotification.UI2v2ActivityRefreshTask:
                // The body is expected to be a List<RefreshTaskData> with at least one entry.
                List<RefreshTaskData> changeDetails = notification.Body as List<RefreshTaskData>;
                GetUIPanel.RefreshTask2vs2State(changeDetails);
                break;
        }
    }
    #endregion


    #region 收集侦听器状态


    /// <summary>
    /// These four names are the only ones HandleNotification acts on.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> attentions = new List<string>();
        attentions.Add("GetLockReturn");
        attentions.Add("ResetWaitForResult");
        attentions.Add(UI2v2ActivityNotification.UI2v2ActivityRefreshTask);
        attentions.Add("Goto2v2");
        return attentions.ToArray();
    }
    #endregion


    #region 注册③数据源代理
    public override void OnRegister()
    {
        base.OnRegister();
        //③数据源代理	
        gameProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameProxy == null)
            throw new Exception(GameDataProxy.NAME + "is null.");
        accProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        if (accProxy == null)
            throw new Exception("AccountProxy" + "is null.");
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }

        //打开活动面板需先更新最新的任务进度
        var getSignData = new TaskGetRewardData();
        getSignData.action = "ui";
        ApplicationFacade.Instance.SendNotification("happyBag", getSignData);
    }
    #endregion


    #region 移除注册废除绑定等处理


    public override void OnRemove()
    {
        base.OnRemove();
    }

    #endregion


    #region 每一个Mediator类的不同逻辑实现

    /// <summary>
    /// A reply arriving after a timeout or reset finds waitForResult false and does nothing.
    /// Otherwise the panel is always destroyed, and ClosePop is sent and Room2v2UI opened only when
    /// the room data says the player is not in a location.
    /// </summary>
    private void LockReturn()
    {
        if (GetUIPanel.waitForResult)
        {
            var data = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
            UIManager.DestroyUI("UI2v2ActivityPanel");
            if (data.GetData.IsInLoc == false)
            {
                //打开2v2房间
                ApplicationFacade.Instance.SendNotification("ClosePop");
                ApplicationFacade.Instance.CreateUIHandle("Room2v2UI", null);
            }
        }
    }
    #endregion
}

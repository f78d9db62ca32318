/*
 * Connects the daily login reward panel to the rest of the game through PureMVC notifications and
 * BIReport analytics. The constructor subscribes to the panel's close, claim, show and start-game
 * callbacks. Showing the panel sends a query notification, claiming sends a receive notification,
 * and start game asks to enter the hall's recommended room. RefreshNewDailyCheck carries
 * DailyLoginData, which is reported and handed to the panel, while HideNewDailyCheck destroys the
 * panel and notifies the popup manager. GameDataProxy must be registered before this mediator,
 * because registration throws without it.
 */
using LGui;
using TableTanisInterface;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class UINewDailyMediator : Mediator
{
    /// <summary>
    /// 名称
    /// </summary>
    public static new string NAME = "UINewDailyMediator";
    /// <summary>
    /// 数据中心
    /// </summary>
    private GameDataProxy gameDataProxy;
    /// <summary>
    ///  定义构造方法
    /// </summary>
    /// <param name="mediatorName">调停者名称</param>
    /// <param name="viewComponent">组件实例</param>
    public UINewDailyMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        // Callbacks are wired only when a view is given. GetUINewDailyPanel casts it with as, so a
        // view that is not a UINewDailyPanel makes these subscriptions throw a null reference.
        if (viewComponent != null)
        {
            //点击关闭
            GetUINewDailyPanel.BtnCloseCall += (accdays) =>
            {
                // Only the milestone counts 1, 3 and 7 are reported as themselves. Every other
                // value, including the 0 the panel sends before its first refresh, is reported as
                // -1; for example, accdays 5 reports -1.
                switch (accdays)
                {
                    case -1:
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)EventID._20025).ToString(), new List<string>() { "-1" });
                        break;
                    case 1:
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)EventID._20025).ToString(), new List<string>() { accdays.ToString() });
                        break;
                    case 3:
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)EventID._20025).ToString(), new List<string>() { accdays.ToString() });
                        break;
                    case 7:
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)EventID._20025).ToString(), new List<string>() { accdays.ToString() });
                        break;
                    default:
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)EventID._20025).ToString(), new List<string>() { "-1" });
                        break;
                }

                UIManager.DestroyUI(UINewDailyPanel.Name, true);
                PopupManager popManager = MonoSingleton<PopupManager>.Instance;
                popManager.ClosePanelCall(UINewDailyPanel.Name);
            };
            //点击领取
            GetUINewDailyPanel.BtnGetCall += (dotDays, lastReceDotDay) =>  //lastReceiveDayDot
            {
                // dotDays is the 1-based position of the first claimable reward and lastReceDotDay
                // is the highest reward day already reached, as computed by the panel. The claim
                // itself is requested through DailyLoginChekin with type receive.
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)EventID._20024).ToString(), new List<string>() { dotDays.ToString() });
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)EventID._20069).ToString(), new List<string>() { lastReceDotDay.ToString() });
                SendNotification("DailyLoginChekin", "receive", null);
            };
            GetUINewDailyPanel.OnShowCall += () =>
            {
                // Each show queries for fresh data before reporting the show event.
                SendNotification("DailyLoginChekin", "query");
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)EventID._20068).ToString());
            };

            GetUINewDailyPanel.OnStartGameClickCall += () =>
            {
                RoomProxy proxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
                // Nothing happens when no recommended room is known. Otherwise the location is
                // cleared and the same SelectRoomData is passed as both arguments of the enter
                // request.
                if (proxy.GetData.hallRecommendRoom == null)
                    return;
                proxy.ClearLoc();
                var selectRoomData = new EnterTableManager.SelectRoomData
                {
                    selectRoomId = proxy.GetData.hallRecommendRoom.roomId,
                    modeName = proxy.GetData.hallRecommendRoom.modeName
                };
                MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(selectRoomData, selectRoomData);
            };
        }
    }
    /// <summary>
    /// UINewDailyPanel 界面层
    /// </summary>
    protected UINewDailyPanel GetUINewDailyPanel
    {
        get { return ViewComponent as UINewDailyPanel; }
    }
    /// <summary>
    /// 当 Mediator 注册到PureMVC中时由框架调用.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        // Registration fails with an exception when GameDataProxy is not yet registered, so that
        // proxy must be registered first.
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            throw new System.Exception(GameDataProxy.NAME + "is null");
        }
    }
    /// <summary>
    /// 当 Mediator 被移除的时候被调用.
    /// </summary>
    public override void OnRemove()
    {
        base.OnRemove();
    }
    /// <summary>
    /// 声明需要处理的消息通知
    /// </summary>
    /// <returns></returns>
    public override string[] ListNotificationInterests()
    {
        // Of these names only RefreshNewDailyCheck and HideNewDailyCheck lead to any action in
        // HandleNotification. The other two reach its early return.
        List<string> noteList = new List<string>(){
            //通知
            "ShowNewDailyCheck",
            "HideNewDailyCheck",
             "RefreshNewDailyCheck",
             "DestroyUINewly"
        };
        return noteList.ToArray();
    }
    /// <summary>
    /// 处理消息通知
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        if (name != "RefreshNewDailyCheck")
        {
            if (name != "HideNewDailyCheck")
            {
                return;
            }
            UIManager.DestroyUI(UINewDailyPanel.Name, true);
            PopupManager popManager = MonoSingleton<PopupManager>.Instance;
            popManager.ClosePanelCall(UINewDailyPanel.Name);
        }
        else
        {
            // The body must be a DailyLoginData; anything else becomes null and fails on the next
            // line.
            DailyLoginData dailyLogin = notification.Body as DailyLoginData;
            // Same reporting rule as the close callback: 1, 3 and 7 are sent as they are, and any
            // other count is sent as -1.
            if (dailyLogin.accumulateDays == 3 || dailyLogin.accumulateDays == 7 || dailyLogin.accumulateDays == 1)
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)EventID._20023).ToString(), new List<string>() { dailyLogin.accumulateDays.ToString() });
            }
            else
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)EventID._20023).ToString(), new List<string>() { "-1" });
            }
            GetUINewDailyPanel.ReFreshInfo(dailyLogin);
        }  
    }

}

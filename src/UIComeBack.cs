/*
 * Main come-back window with three tabs: login rewards, daily tasks and gift bags. OnCreate builds
 * the layout, three tab buttons, red point bindings and one handlerDic entry per tab; clicking a
 * button calls RefreshSelect, which shows one tab and hides the others. Each tab's content handler
 * is created on the first matching Refresh*UI call, which attaches the component to a named node,
 * reports it through OnHandleInitFinish, then initializes and refreshes it; later calls only
 * refresh. Every Refresh*UI ends by reapplying the stored tab, so the new content respects the
 * current selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using LGui;


public class UIComeBack : BaseUI
{
    /// <summary>
    /// Also passed to PopupManager.HidePanelCall on hide and on dispose.
    /// </summary>
    public const string Name = "UIComeBack";

    public enum UITabType
    {
        Login = 0,
        Task = 1,
        Bag = 2
    }

    /// <summary>
    /// Optional argument for OnCreate; when isPop is set, the opening is reported to the analytics
    /// SDK.
    /// </summary>
    public class ShowArg
    {
        public bool isPop; //是否弹出，而不是直接跳转至此界面之类
    }
    /// <summary>
    /// Invoked at the end of OnShow, after the base show has run.
    /// </summary>
    public System.Action OnShowCall;

    #region obj
    /// <summary>
    /// Filled once in OnCreate with one entry per tab. uIHandlerBase stays null until that tab's
    /// Refresh*UI first runs, and each Refresh*UI logs an error if its tab key is missing.
    /// </summary>
    public Dictionary<UITabType, UICommonHandler> handlerDic = new Dictionary<UITabType, UICommonHandler>();
    /// <summary>
    /// Start and end dates joined by ~ for the header text.
    /// </summary>
    private string activityTime;

    #endregion

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // When showArg is present, it is expected to be a ShowArg.
        if (createUIMsg.showArg != null)
        {
            var args = createUIMsg.showArg as ShowArg;
            if (args.isPop)
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(TalnotiaSDK.TalnotiaSDKBI.UIComeBack.ToString(), null);
            }
        }
        rootMgr = LGuiGlobal.Mgr.CreateModule(Root, "ComebackUI", sortingLayerName: SortingLayerName);
        // The window frame plays a pop-up tween each time the window is created.
        rootMgr.Get("di_Comeback").SetTweenType(TweenType.PopUp).PlayTween();
        var comegback_btnRoot = rootMgr.Get("VContent_2");

        btn_Close = rootMgr.Get("btn_Close");
        bg = rootMgr.Get("bg");

        btn_Close.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, soundName: SoundName.clickInterface);

        // Three instances of the same button prefab; only their labels and object names tell them
        // apart.
        var comegback_btn_1 = LGuiGlobal.Mgr.CreateModule(comegback_btnRoot, "M_huigui_btn", sortingLayerName: SortingLayerName);//累计签到
        var comegback_btn_2 = LGuiGlobal.Mgr.CreateModule(comegback_btnRoot, "M_huigui_btn", sortingLayerName: SortingLayerName);//每日任务
        var comegback_btn_3 = LGuiGlobal.Mgr.CreateModule(comegback_btnRoot, "M_huigui_btn", sortingLayerName: SortingLayerName);//特惠礼包

        text_shijian = rootMgr.Get("text_shijian") as LGuiText;
        left_tx_day = rootMgr.Get("tx_day") as LGuiText;
        (comegback_btn_1.Get("text_normal_1") as LGuiText).Text = "累计签到";
        (comegback_btn_1.Get("text_select_1") as LGuiText).Text = "累计签到";

        (comegback_btn_2.Get("text_normal_1") as LGuiText).Text = "每日任务";
        (comegback_btn_2.Get("text_select_1") as LGuiText).Text = "每日任务";

        (comegback_btn_3.Get("text_normal_1") as LGuiText).Text = "特惠礼包";
        (comegback_btn_3.Get("text_select_1") as LGuiText).Text = "特惠礼包";

        // The object names carry the tab number, e.g. M_huigui_btn_2 for Bag. These names are the
        // node keys passed to RedPointManager under RedPointComeBackSystem.
        comegback_btn_1.gameObject.name = "M_huigui_btn_" + (int)UITabType.Login;
        comegback_btn_2.gameObject.name = "M_huigui_btn_" + (int)UITabType.Task;
        comegback_btn_3.gameObject.name = "M_huigui_btn_" + (int)UITabType.Bag;
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointComeBackSystem", comegback_btn_1.gameObject.name, comegback_btn_1.Get("Content"), RedPointType.kelingIcon);
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointComeBackSystem", comegback_btn_2.gameObject.name, comegback_btn_2.Get("Content"), RedPointType.kelingIcon);
        // The Bag tab uses the redPoint style, while the other two tabs use kelingIcon.
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointComeBackSystem", comegback_btn_3.gameObject.name, comegback_btn_3.Get("Content"), RedPointType.redPoint);
        #region handlerDic
        handlerDic.Add(UITabType.Login, new UICommonHandler() { itemButton = comegback_btn_1.Get("Content") });
        handlerDic.Add(UITabType.Task, new UICommonHandler() { itemButton = comegback_btn_2.Get("Content") });
        handlerDic.Add(UITabType.Bag, new UICommonHandler() { itemButton = comegback_btn_3.Get("Content") });

        foreach (var handle in handlerDic)
        {
            // The tab's enum value is the click argument, which OnHandlerItemClick casts back to
            // UITabType.
            handle.Value.itemButton.AddOnClick(OnHandlerItemClick
                , handle.Key, soundName: SoundName.clickInterface);
        }
        #endregion
        // The task and gift content roots start inactive, and the Login tab is selected initially.
        rootMgr.Get("meirirenwuUI").gameObject.SetActive(false);
        rootMgr.Get("tehuilibaoUI").gameObject.SetActive(false);
        RefreshSelect(UITabType.Login);
    }

    private UITabType uITabType;
    /// <summary>
    /// Stores the tab, then calls OnShow on its UICommonHandler and OnHide on every other one. The
    /// Refresh*UI methods call this again with the stored tab after creating or updating content.
    /// </summary>
    public void RefreshSelect(UITabType uITabType)
    {
        this.uITabType = uITabType;
        foreach (var handle in handlerDic)
        {
            if (handle.Key != uITabType)
            {
                handle.Value.OnHide();
            }
            else
            {
                handle.Value.OnShow();
            }
        }
    }

    private LGuiRootMgr rootMgr;

    private void OnHandlerItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var tabType = (UITabType)Arguments;
        RefreshSelect(tabType);
    }

    private LGuiBase btn_Close;
    private LGuiBase bg;

    public LGuiText left_tx_day;
    public LGuiText text_shijian;
    public Action OnBtnCloseCall;

    private void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseCall?.Invoke();
    }
    public Action<UITabType> OnHandleInitFinish;

    /// <summary>
    /// EventStop is enabled while the window is shown and disabled again in OnHide.
    /// </summary>
    public override void OnShow()
    {
        StopEvent();
        EventStop.gameObject.SetActive(true);
        base.OnShow();
        OnShowCall?.Invoke();
    }

    public override void OnHide()
    {
        EventStop.gameObject.SetActive(false);
        base.OnHide();
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
    }

    public void RefreshDailyLoginUI(ComeBackDailyData comeBackDailyData)
    {
        // The dates arrive as short date strings from OldUserSvrCmd and are shown as start~end.
        activityTime = comeBackDailyData.startTime + "~" + comeBackDailyData.endTime;
        // Days left are counted from now to the parsed end date and cut to whole days by
        // TimeSpan.Days; e.g. an end date 2.5 days away shows 2. If either string fails to parse,
        // the previous day text stays.
        if (DateTime.TryParse(comeBackDailyData.startTime, out DateTime startTime) && DateTime.TryParse(comeBackDailyData.endTime, out DateTime endTime))
        {
            TimeSpan span = endTime.Subtract(DateTime.Now);
            left_tx_day.Text = span.Days + "";
        }

        text_shijian.Text = activityTime;
        if (handlerDic.TryGetValue(UITabType.Login, out var value))
        {
            if (value.uIHandlerBase != null)
            {
                value.uIHandlerBase.RefreshHandler(comeBackDailyData);
            }
            else
            {
                // uIHandlerBase is assigned before OnHandleInitFinish fires, so a listener can
                // already reach the new handler through handlerDic. Here the callback comes before
                // InitHandler, while the task and gift branches call it after InitHandler.
                var loginHandle = rootMgr.Get("leijiqiandaoUI").gameObject.AddComponent<UIComeBackLoginHandler>(); ;
                value.uIHandlerBase = loginHandle;
                OnHandleInitFinish?.Invoke(UITabType.Login);
                loginHandle.InitHandler(rootMgr, this, comeBackDailyData);
                loginHandle.RefreshHandler(comeBackDailyData);
            }
        }else
        {
            Debug.LogError("please init handlerDic fisrt");
        }
        RefreshSelect(uITabType);
    }

    public void RefreshTaskUI(ActivityData activityData)
    {
        // The same wrapper, with switchTab 1, is used both for the first refresh and for later
        // ones.
        var activityHandlerData = new UIActivityHandler.ActivityHandlerData() {
            data = activityData,
            switchTab = 1,
        };
        if (handlerDic.TryGetValue(UITabType.Task, out var value))
        {
            if (value.uIHandlerBase != null)
            {
                value.uIHandlerBase.RefreshHandler(activityHandlerData);
            }
            else
            {
                // On the first call, the task handler is attached to meirirenwuUI and given the
                // activity's sub-task kindIdData list, so activityData.subTask must be non-null.
                var taskHandle = rootMgr.Get("meirirenwuUI").gameObject.AddComponent<UIComeBackActivityTargetHandler>();
              
                taskHandle.InitHandler(rootMgr, this, new UIActivityHandler.ActivityHandlerInitData()
                {
                    data= activityData,
                    nameSufix = "",
                    index = 1,
                    _isCloseWhenReceive = false,
                    activitySubTasks = activityData.subTask.Select(x => x.kindIdData).ToList(),
                });
                value.uIHandlerBase = taskHandle;
                OnHandleInitFinish?.Invoke(UITabType.Task);
                taskHandle.RefreshHandler(activityHandlerData);
            }
        }
        else
        {
            Debug.LogError("please init handlerDic fisrt");
        }
        RefreshSelect(uITabType);
    }

    /// <summary>
    /// Expects gift entries already paired with buy flags. On the first call InitHandler builds one
    /// card per entry; later calls only update the buy buttons of product ids that already have
    /// cards.
    /// </summary>
    public void RefreshGiftBagUI(List<UIComeBackGiftBagHandler.ComeBackGiftBagData> comeBackGiftBagDatas)
    {
        if (handlerDic.TryGetValue(UITabType.Bag, out var value))
        {
            if (value.uIHandlerBase != null)
            {
                value.uIHandlerBase.RefreshHandler(comeBackGiftBagDatas);
            }
            else
            {
                var taskHandle = rootMgr.Get("tehuilibaoUI").gameObject.AddComponent<UIComeBackGiftBagHandler>();
                taskHandle.InitHandler(rootMgr, this, comeBackGiftBagDatas);
                value.uIHandlerBase = taskHandle;
                OnHandleInitFinish?.Invoke(UITabType.Bag);
                taskHandle.RefreshHandler(comeBackGiftBagDatas);
            }
        }
        else
        {
            Debug.LogError("please init handlerDic fisrt");
        }
        RefreshSelect(uITabType);
    }

    public override void BeforeDispose()
    {
        base.BeforeDispose();
        // Dispose notifies PopupManager with Name, the same call OnHide makes.
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
    }

    /// <summary>
    /// Fixed Z ordering value for this window.
    /// </summary>
    public override int TypeZ() { return 9000; }

    #region Base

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
        // Registers UIComeBackMediator with this window as its view component.
        AddMediator(new UIComeBackMediator(UIComeBackMediator.NAME, this));
    }
    #endregion

    void Start()
    {
    }
    void Update()
    {
    }
}

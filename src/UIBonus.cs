/*
 * Defines the notification names for the bonus feature and the bonus panel. The panel shows three
 * cards from one template: a lucky wheel, relief money and an ad reward. OnCreate builds the first
 * two inline and the ad card through CreateItem, and each card's claim button is registered as a
 * red point node. RefreshLuck, RefreshDaily and RefreshAd are called with data to switch each card
 * between a live and a gray button. Clicks are raised through the public Action fields, and
 * RegisterMediator attaches a UIBonusMediator holding this panel.
 */
using System;
using System.Collections.Generic;
using LGui;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 广播的名称
/// </summary>
public class BonusNotification
{
    /// <summary>
    /// 查询金币
    /// </summary>
    public const string QueryDailyGive = "QueryDailyGive";
    /// <summary>
    /// 领取金币
    /// </summary>
    public const string GetDailyGive = "GetDailyGive";
    /// <summary>
    /// 刷新幸运礼金界面
    /// </summary>
    public const string RefreshLuck = "RefreshLuck";
    /// <summary>
    /// 刷新每日礼金界面
    /// </summary>
    public const string RefreshDaily = "RefreshDaily";
    /// <summary>
    /// 刷新广告礼金界面
    /// </summary>
    public const string RefreshAd = "RefreshAd";
    /// <summary>
    /// 领取礼金后请求数据
    /// </summary>
    public const string RefreshAfterReceiveDaily = "RefreshAfterReceiveDaily";
}
/// <summary>
/// 单人双人礼金界面
/// </summary>
public class UIBonus : BaseUI
{
    //面板名
    public const string Name = "BonusUI";
    public const string UIBonusMediatorName = "UIBonusMediatorName";
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public LGuiBase btn_Close;

    /// <summary>
    /// 面板控制礼金类型
    /// </summary>
    public enum BonusType
    {
        /// <summary>
        /// 幸运礼金(单人)
        /// </summary>
        luckModule,
        /// <summary>
        /// 每日礼金(双人)
        /// </summary>
        freeGiveModule,
        /// <summary>
        /// 广告礼包
        /// </summary>
        adGiveModule,
    }

    /// <summary>
    /// Root of the "Bonus" module that holds the close button, the popup box and the card
    /// container.
    /// </summary>
    private LGuiRootMgr bonusMgr;
    private LGuiImageNum luck_Tx_Get;
    private LGuiImageNum free_Tx_Get;

    // 幸运礼金(单人)
    private LGuiRootMgr luckModule;

    // 每日礼金(双人)
    private LGuiRootMgr freeGiveModule;

    /// <summary>
    /// Relief money amount, filled by RefreshDaily.
    /// </summary>
    private LGuiImageNum NumberfreeGive;
    private LGuiBase Box_Task;
    private LGuiImage luck_btn_Get;
    private LGuiImage luck_btn_Get_hui;
    private LGuiImageNum luck_btn_Get_hui_Tx;

    private LGuiImage free_btn_Get;
    private LGuiImage free_btn_Get_hui;
    private LGuiImageNum free_btn_Get_hui_Tx;

    public Action OnBtnLuckGetClickCall;
    public Action OnBtnFreeGetClickCall;
    public Action OnBtnAdGetClickCall;
    public Action OnBtnCloseClickCall;

    public Action OnShowCall;
    public Action OnHideCall;

    /// <summary>
    /// Only CreateItem writes here, so after OnCreate it holds only the ad card.
    /// </summary>
    public Dictionary<BonusType, LGuiRootMgr> rootMgrs = new Dictionary<BonusType, LGuiRootMgr>();


    #region 每日礼金的数据 
    string dailySum = "2";
    string dailyLeftSum = "0";
    #endregion

    //界面初始化
    public override void OnCreate(ShowUIArg showUIArg)
    {
        bonusMgr = LGuiGlobal.Mgr.CreateModule(Root, "Bonus", 0, "");
        btn_Close = bonusMgr.Get("btn_Close");
        // The popup tween set here is played each time OnShow runs.
        Box_Task = bonusMgr.Get("Box_Task").SetTweenType(TweenType.PopUp);

        btn_Close.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Close, SoundName.clickInterface);

        // 单人幸运礼包
        luckModule = LGuiGlobal.Mgr.CreateModule(bonusMgr.Get("HContent"), "M_Bonus_Common", 0, "");
        // Card names double as red point node keys.
        luckModule.gameObject.name = "luckModule";
        (luckModule.Get("Icon_Prize") as LGuiImage).ImageName = "Commond_zhuanpan01";
        (luckModule.Get("Tx_Task_1") as LGuiText).Text = "最高可领";
        (luckModule.Get("Tx_Task_2") as LGuiText).Text = "金币";
        (luckModule.Get("Num_Prize") as LGuiImageNum).Text = GameConstDataMgr.itemConfig["item:4517"].ShowCount + "";
        luck_Tx_Get = luckModule.Get("Tx_Get") as LGuiImageNum;
        luck_Tx_Get.Text = "领取";
        (luckModule.Get("Title") as LGuiText).Text = "幸运转盘";
        luck_btn_Get = luckModule.Get("btn_Get") as LGuiImage;
        luck_btn_Get_hui = luckModule.Get("btn_Get2") as LGuiImage;
        luck_btn_Get_hui_Tx = luckModule.Get("Tx_Get2") as LGuiImageNum;
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointBonusSystem", luckModule.gameObject.name, luck_btn_Get, RedPointType.redPoint, null);

        // 双人每日礼包
        freeGiveModule = LGuiGlobal.Mgr.CreateModule(bonusMgr.Get("HContent"), "M_Bonus_Common", 0, "");
        freeGiveModule.gameObject.name = "freeGiveModule";
        (freeGiveModule.Get("Icon_Prize") as LGuiImage).ImageName = "Commond_jinbi_6";
        (freeGiveModule.Get("Tx_Task_1") as LGuiText).Text = "少于2000金币时可领";
        (freeGiveModule.Get("Tx_Task_2") as LGuiText).Text = "金币";
        free_Tx_Get = freeGiveModule.Get("Tx_Get") as LGuiImageNum;
        // Button label and amount stay empty until RefreshDaily fills them.
        free_Tx_Get.Text = "";
        NumberfreeGive = freeGiveModule.Get("Num_Prize") as LGuiImageNum;
        NumberfreeGive.Text = "";
        (freeGiveModule.Get("Title") as LGuiText).Text = "救济金";
        free_btn_Get = freeGiveModule.Get("btn_Get") as LGuiImage;
        free_btn_Get_hui = freeGiveModule.Get("btn_Get2") as LGuiImage;
        free_btn_Get_hui_Tx = freeGiveModule.Get("Tx_Get2") as LGuiImageNum;
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointBonusSystem", freeGiveModule.gameObject.name, free_btn_Get, RedPointType.redPoint, null);

        // 广告GM
        CreateItem(BonusType.adGiveModule);

        // When the panel is opened with the ad type as its argument, the guide hand points at the
        // ad card's claim button.
        if (showUIArg != null && showUIArg.showArg != null && (BonusType)showUIArg.showArg == BonusType.adGiveModule)
        {
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(rootMgrs[BonusType.adGiveModule].Get("btn_Get"), SortingLayerName, UIHandManager.HandPriority.Center, 804, default(Vector3), null);
        }
    }

    /// <summary>
    /// Builds a card from the shared template, names it after the enum value (e.g. "adGiveModule")
    /// and registers its claim button as a red point node. Reward numbers and the button label
    /// start empty. The default branch only runs for values outside the enum.
    /// </summary>
    private void CreateItem(BonusType bonusType)
    {
        LGuiRootMgr module = LGuiGlobal.Mgr.CreateModule(bonusMgr.Get("HContent"), "M_Bonus_Common", 0, "");
        module.gameObject.name = bonusType.ToString();
        LGuiText title = module.Get("Title") as LGuiText;
        LGuiImage icon = module.Get("Icon_Prize") as LGuiImage;
        LGuiText tips = module.Get("Tx_Task_1") as LGuiText;
        LGuiBase btnGet = module.Get("btn_Get") as LGuiBase;
        switch (bonusType)
        {
            case BonusType.luckModule:
                tips.Text = "最高可领";
                title.Text = "幸运转盘";
                icon.ImageName = "Commond_zhuanpan01";
                break;
            case BonusType.freeGiveModule:
                tips.Text = "少于2000金币时可领";
                title.Text = "救济金";
                icon.ImageName = "Commond_jinbi_6";
                break;
            case BonusType.adGiveModule:
                tips.Text = "看完30秒广告立领";
                title.Text = "广告";
                icon.ImageName = "Commond_shipin";
                break;
            default:

                tips.Text = "";
                break;
        }
        (module.Get("Tx_Task_2") as LGuiText).Text = "金币";
        (module.Get("Tx_Get") as LGuiImageNum).Text = "";
        (module.Get("Num_Prize") as LGuiImageNum).Text = "";
        // A second call for the same type replaces the stored reference with the new card.
        rootMgrs[bonusType] = module;
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointBonusSystem", module.gameObject.name, btnGet, RedPointType.redPoint, null);

    }

    //界面显示
    public override void OnShow()
    {
        // EventStop is shown and StopEvent runs before the base show. The box tween and OnShowCall
        // follow.
        EventStop.gameObject.SetActive(true);
        StopEvent();
        base.OnShow();
        Box_Task.PlayTween();
        OnShowCall?.Invoke();
    }

    //界面的隐藏与关闭
    public override void OnHide()
    {
        // Undoes the EventStop shown in OnShow before the base hide and the hide callback.
        EventStop.gameObject.SetActive(false);
        base.OnHide();
        OnHideCall?.Invoke();
    }
    /// <summary>
    /// 刷新幸运礼金界面
    /// </summary>
    /// <param name="isDiaplayLottery"></param>
    public void RefreshLuck(bool isDiaplayLottery)
    {
        // True shows the live button wired to OnBtnLuckGetClickCall. False shows the gray "已领取"
        // button and rebinds the live one with an empty handler.
        if (isDiaplayLottery)
        {
            luck_btn_Get.AddOnClick((ReceiveObj, Arguments, backArg) =>
            {
                OnBtnLuckGetClickCall?.Invoke();

            }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            luck_Tx_Get.Text = "立即领取";
            luck_btn_Get.gameObject.SetActive(true);
            luck_btn_Get_hui.gameObject.SetActive(false);
        }
        else
        {
            luck_btn_Get_hui_Tx.Text = "已领取";
            luck_btn_Get.gameObject.SetActive(false);
            luck_btn_Get_hui.gameObject.SetActive(true);
            luck_btn_Get.AddOnClick((ReceiveObj, Arguments, backArg) =>
            {
            }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        }
    }

    /// <summary>
    /// 刷新每日礼金界面
    /// </summary>
    /// <param name="dailyFreeGive">请求返回数据的实体类</param>
    public void RefreshDaily(DailyFreeGive dailyFreeGive)
    {
        // Value 1 enables the live button and 0 shows the gray one. Any other value leaves both as
        // they were but still updates the texts.
        if (dailyFreeGive.canRecieveFreeGive == 1) // 可以领取
        {
            free_btn_Get.AddOnClick((ReceiveObj, Arguments, backArg) =>
            {
                OnBtnFreeGetClickCall?.Invoke();

            }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            free_btn_Get.gameObject.SetActive(true);
            free_btn_Get_hui.gameObject.SetActive(false);
        }
        else if (dailyFreeGive.canRecieveFreeGive == 0) // 不能领取  
        {
            free_btn_Get.gameObject.SetActive(false);
            free_btn_Get_hui.gameObject.SetActive(true);
            free_btn_Get.AddOnClick((ReceiveObj, Arguments, backArg) =>
            {
            }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        }
        // Count is configured minus left, e.g. 3 configured with 1 left gives "领取2/3". Both
        // buttons carry the same label.
        free_Tx_Get.Text = "领取" + (dailyFreeGive.dailyFreeGiveCountConf - dailyFreeGive.freeGiveCountLeft) + "/" + dailyFreeGive.dailyFreeGiveCountConf;
        free_btn_Get_hui_Tx.Text = free_Tx_Get.Text;
        NumberfreeGive.Text = dailyFreeGive.dailyFreeGiveAmountConf + "";
    }

    /// <summary>
    /// 刷新广告礼金界面
    /// </summary>
    /// <param name="data"></param>
    public void RefreshAd(AdBonusData data)
    {
        // Returns early if CreateItem has not stored the ad card.
        if (!rootMgrs.ContainsKey(BonusType.adGiveModule))
        {
            return;
        }
        LGuiRootMgr adModule = rootMgrs[BonusType.adGiveModule];

        LGuiBase btn_Get = adModule.Get("btn_Get") as LGuiBase;
        LGuiImageNum Tx_Get = adModule.Get("Tx_Get") as LGuiImageNum;

        LGuiBase btn_Get2 = adModule.Get("btn_Get2") as LGuiBase;
        LGuiImageNum Tx_Get2 = adModule.Get("Tx_Get2") as LGuiImageNum;

        LGuiImageNum Num_Prize = adModule.Get("Num_Prize") as LGuiImageNum;

        // Both buttons show the used and total counts, e.g. 1 of 3 gives "领取1/3".
        Tx_Get.Text = "领取" + data.hasUseCount + "/" + data.sumUseCount;
        Tx_Get2.Text = "领取" + data.hasUseCount + "/" + data.sumUseCount;
        Num_Prize.Text = data.rewardNum.ToString();

        // Only a claimable state binds OnBtnAdGetClickCall. Otherwise the live button is rebound
        // with no callback and hidden behind the gray one.
        if (data.canGet)
        {
            btn_Get.AddOnClick((ReceiveObj, Arguments, backArg) =>
            {
                OnBtnAdGetClickCall?.Invoke();

            }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            btn_Get.gameObject.SetActive(true);
            btn_Get2.gameObject.SetActive(false);
        }
        else
        {
            btn_Get.AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            btn_Get.gameObject.SetActive(false);
            btn_Get2.gameObject.SetActive(true);
            // 显示灰调
        }
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Closing is handed to whoever set OnBtnCloseClickCall.
        OnBtnCloseClickCall?.Invoke();
    }

    //开始前的一些的基础东西的初始化
    protected override void Start()
    {
        base.Start();
    }

    #region 不用
    protected override void InitDataAndSetComponentState()
    {

    }
    //界面的初始化
    protected override void InitPanel()
    {

    }
    protected override void RegisterComponent()
    {

    }
    #endregion

    /// <summary>
    /// 界面的Z值
    /// </summary>
    public override int TypeZ()
    {
        return 9000;
    }

    /// <summary>
    /// 启动中介者
    /// </summary>
    protected override void RegisterMediator()
    {
        // The mediator is created with this panel.
        AddMediator(new UIBonusMediator(UIBonusMediator.NAME, this));
    }
}

/*
 * Builds and runs a three-page VIP screen: a level page with a progress slider and scrolling
 * reward cards, a privilege shop page and a gift shop page. OnCreate creates the root module, the
 * background, the tab titles and each page from the config in GameConstDataMgr, and
 * RegisterMediator attaches a UIVIPMediator. Server state arrives through RefreshTab0UI,
 * RefreshTab1UI and RefreshTab2UI. Each of these builds a missing page on demand, then toggles
 * received marks, countdowns and buttons. Button clicks are forwarded through the public Action
 * fields, so the owner must assign them for clicks to have any effect. Scrolling the level page
 * moves its markers and slider, and scrolling a shop page changes which cards show effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LGui;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VIP界面。
/// </summary>
public class UIVIPPanel : BaseUI
{
    // 模块名称
    public const string Name = "UIVIPPanel";
    // 控件管理类
    LGuiRootMgr mgr;

    // 控件
    LGuiBase btnBack; // “关闭”按钮
    /// <summary>
    /// Gets its own Canvas at sorting order 803 in OnCreate. The tip dialog is created under it, so
    /// it draws above the effects set to 802.
    /// </summary>
    LGuiBase globalCoverEffectMountPoint; // 全局可覆盖效果的挂载点
    /// <summary>
    /// Filled by index: 0 is the level page, 1 the privilege page and 2 the gift page. An entry
    /// stays null until its page is built, and the Refresh methods use this to decide whether to
    /// build.
    /// </summary>
    public GameObject[] tabs; // 选项卡对应的页面对象

    // 界面回调
    public Action btnBackClickCall; // “返回”按钮的回调函数
    /// <summary>
    /// Receives the zero-based index of the clicked title, as registered in CreateTabTitle.
    /// </summary>
    public Action<int> btnTabClickCall; // “选项卡”按钮的回调函数
    public Action btnTab0GetAwardClickCall; // VIP0“领取”按钮的回调函数
    public Action btnTab0UpgradeVIPClickCall; // VIP0“升级”按钮的回调函数
    /// <summary>
    /// Receives the argument built from the card's product id and index when that card's button was
    /// registered.
    /// </summary>
    public Action<VIPClickEventArgument> btnTab1BuyClickCall; // VIP1“购买”按钮的回调函数
    public Action<VIPClickEventArgument> btnTab2BuyClickCall; // VIP2“购买”按钮的回调函数

    // 页签数据
    public List<GameObject> selectedTabTitles;
    #region VIP0数据
    GameObject btnTab0GetAward; // VIP0界面下方显示按钮：领取
    GameObject btnTab0UpgradeVIP; // VIP等级升级按钮
    GameObject btnTab0UpgradeVIPGray; // VIP等级升级不可按按钮
    /// <summary>
    /// Holds two entries per level card: index 2*i is the core-award mark and 2*i+1 is the
    /// daily-gift mark for card i.
    /// </summary>
    List<GameObject> tab0ReceivedImages; // 已领取图片对应的UI（每个VIP等级2个）
    LGuiSlider tab0ProgressSlider; // 进度条
    LGuiText tab0RechargeText; // 充值金额文本

    /// <summary>
    /// Set to null once DestroyTab0Effects has despawned the effects, which also makes a second
    /// call do nothing.
    /// </summary>
    List<Transform> tab0EffectTFs; // 特效对象，销毁时一起销毁
    List<LGuiText> tab0VIPLvDeadlineInDaysLabels; // VIP等级剩余时间（天）表示的文本

    /// <summary>
    /// Holds one marker per level, in card order. Markers are clamped to the slider range, so their
    /// local x can differ from tab0VIPStepPosX.
    /// </summary>
    List<Transform> tab0VIPSteps; // VIP标签实例列表
    /// <summary>
    /// Holds the unclamped x of each marker. Each scroll adds the content offset here, so a marker
    /// pinned at an edge comes back once its true position is inside the range again.
    /// </summary>
    List<float> tab0VIPStepPosX; // VIP标签的x轴相对滑块左侧的坐标（相对位置）
    /// <summary>
    /// Set to minus half the slider width, with tab0SliderRightX at plus half; a width of 600 gives
    /// -300 and 300.
    /// </summary>
    float tab0SliderLeftX; // 滑块左侧x轴坐标
    float tab0SliderRightX; // 滑块右侧x轴坐标
    float tab0SliderWidth; // 滑块宽度
    /// <summary>
    /// Card width plus the 10-unit gap, so adjacent markers are exactly one card width apart.
    /// </summary>
    float tab0VIPItemWidth; // 滚动列表上单位VIP奖励组元素的宽度
    float curRechargeAmount; // 当前实际充值金额
    /// <summary>
    /// Thresholds in card order. UpdateSlider looks for the first one not below the current amount,
    /// so they are expected to ascend.
    /// </summary>
    List<float> exps; // 各个VIP等级所需经验值数组（单位：人民币）
    /// <summary>
    /// The amount at which the slider reaches its right end once every threshold is passed.
    /// </summary>
    float maxExp; // 总经验值
    RectTransform scrollContentRTF; // 滚动列表内容对象的RectTransform
    /// <summary>
    /// The last seen anchored x of the scroll content. The difference to the new value is the
    /// distance each marker must move.
    /// </summary>
    float preScrollContentPosX; // （上一次）滚动列表内容对象的x轴坐标值
    /// <summary>
    /// The sum of glyph advances of the recharge label. It keeps the label from running past the
    /// slider's right end.
    /// </summary>
    float textWidth; // 文本宽度（不考虑间距）
    Transform giftsMountPointTF; // VIP标签的中间滑动挂载点
    Transform rightMountPointTF; // VIP标签的右侧固定挂载点
    #endregion
    #region VIP1数据
    List<GameObject> tab1ReceivedImages; // 已领取图片对应的UI
    List<LGuiText> tab1LeftTimeLabels; // 特权剩余时间文本
    List<GameObject> tab1OldPriceLabels; // 原价文本
    List<GameObject> tab1BuyBtns; // 购买按钮
    /// <summary>
    /// Holds one entry per card, null where the config names no effect. This keeps index i pointing
    /// at card i across all page-1 lists.
    /// </summary>
    List<GameObject> tab1Effects;
    /// <summary>
    /// For each card, the texts moved under the card's cover canvas while its effect plays, and
    /// back under the card root otherwise. The entry is null for cards without an effect.
    /// </summary>
    List<List<Transform>> tab1CoverEffectItems;
    /// <summary>
    /// For each card, the CoverEffect node given its own canvas at order 803. The entry is null for
    /// cards without an effect.
    /// </summary>
    List<Transform> tab1CoverEffectTFs;
    /// <summary>
    /// For each card, the card root that cover texts return to. The entry is null for cards without
    /// an effect.
    /// </summary>
    List<Transform> tab1ItemMountPoints;
    /// <summary>
    /// For example, a 1000-wide viewport and 300-wide cards give 3.33 cards: 2 fixed and 1.33
    /// flexible.
    /// </summary>
    int tab1FixedVisibleCount; // 固定可见的道具个数
    float tab1FlexibleVisibleCount; // 最后一个可能不完全可见或完全可见的道具个数
    #endregion
    #region VIP2数据
    List<GameObject> tab2ReceivedImages; // 已领取图片对应的UI
    List<GameObject> tab2OldPriceLabels; // 原价文本对应的对象
    List<GameObject> tab2BuyBtnParents; // 购买按钮的父对象
    /// <summary>
    /// Click handlers on these are registered again on every UpdateTab2State call, because the
    /// action depends on whether the gift is active and buyable.
    /// </summary>
    List<LGuiBase> tab2BuyBtns; // 购买对象列表（可置灰）
    List<GameObject> tab2BuyBtnGrays; // 购买置灰对象列表
    List<GameObject> tab2Effects;
    List<List<Transform>> tab2CoverEffectItems;
    List<Transform> tab2CoverEffectTFs;
    List<Transform> tab2ItemMountPoints;
    int tab2FixedVisibleCount; // 固定可见的道具个数
    /// <summary>
    /// Computed the same way as for page 1, but from the page-2 viewport.
    /// </summary>
    float tab2FlexibleVisibleCount; // 最后一个可能不完全可见或完全可见的道具个数
    #endregion
    // 解锁提示对话框
    GameObject tipDialog;
    /// <summary>
    /// Called when the dialog's confirm button is clicked, just before the dialog hides.
    /// </summary>
    public Action tipDialogUnlockClickCall;
    LGuiText tipDialogLabel;

    /// <summary>
    /// 创建当前UI的时候回调，可以获得传入的数据
    /// </summary>
    /// <param name="createUIMsg"></param>
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        StopEvent();

        // Every later mgr.Get lookup in this class reads from this module, so it must exist before
        // any page or button is built.
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "VIP", 0, SortingLayerName);

        // 创建背景图片
        CreateBackground();

        // 关闭界面
        btnBack = mgr.Get("icon_Back");
        btnBack.AddOnClick(OnBtnBackClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        // 创建（可叠加效果）覆盖层
        globalCoverEffectMountPoint = mgr.Get("CoverEffect");
        // Order 803 places this layer above the effects given order 802, so dialogs created under
        // it cover them.
        ChangeToCoverEffectMountPoint(globalCoverEffectMountPoint.gameObject, SortingLayerName, 803);

        // 创建UI组件
        tabs = new GameObject[GameConstDataMgr.GetVIPItemData.tab0Items.Count]; // 选项卡个数取VIP等级数据的个数
        ApplicationFacade.Instance.SendNotification("VIPTestRedPoint");
        // Help setup reads mgr, so it runs after the module exists.
        InitHelpBtnAndPanel();
        CreateTabTitles();
        var vipItemData = GameConstDataMgr.GetVIPItemData;
        // Each page builder returns without touching tabs when its item list is null; the matching
        // Refresh method can build the page later.
        CreateTab0UI(vipItemData.tab0Items);
        CreateTab1UI(vipItemData.tab1Items);
        CreateTab2UI(vipItemData.tab2Items);

        // Both panel-wide effects go to order 802, beneath the 803 cover layers.
        Singleton<UIManager>.instance.SetFxOrder(Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Vip_Tequan", mgr.transform), 802, SortingLayerName);
        Singleton<UIManager>.instance.SetFxOrder(Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Vip_TopLeft", mgr.Get("TopLeft").transform), 802, SortingLayerName);

        // 打开VIP界面音效
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.common_vip_open, SoundType.Fx);
    }
    #region 创建UI组件
    void CreateBackground()
    {
        // Started by method name, so the same name can stop it. The string argument is the
        // background sprite.
        StartCoroutine("CreateBackgroundImage", "VIP_di12");
    }

    IEnumerator CreateBackgroundImage(string bgName)
    {
        // The background is made 10% larger than the EventStop area in each dimension; 1280x720
        // becomes 1408x792.
        LGuiGlobal.Mgr.CreateImage(BGRoot.gameObject, "BG", bgName).SizeDelta = new Vector2(EventStop.SizeDelta.x * 1.1f, EventStop.SizeDelta.y * 1.1f);
        yield return new WaitForEndOfFrame();
        // SetParent appends each node as the last child of BGRoot, so both pieces come after the
        // new image in draw order. Passing true keeps their world placement.
        mgr.Get("BG_hei").transform.SetParent(BGRoot.transform, true);
        mgr.Get("BG_VIP").transform.SetParent(BGRoot.transform, true);
    }
    #endregion
    #region 界面基础设置
    public override BaseUI.CanvasType GetCanvasType()
    {
        return BaseUI.CanvasType.VIP;
    }

    public override int TypeZ()
    {
        return 11000;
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
        // Hands this panel to a UIVIPMediator, the only mediator added here.
        AddMediator(new UIVIPMediator(UIVIPMediator.NAME, this));
    }
    #endregion
    #region 选项卡标题按钮
    void CreateTabTitles()
    {
        // The list is rebuilt from scratch in tabNams order, so index i is the highlight of tab i.
        selectedTabTitles = new List<GameObject>();
        CreateTabTitle(mgr.Get("di_btn"), "M_VIPbiaoqian_btn", OnBtnTabClick, GameConstDataMgr.GetVIPItemData.tabNams);
        // Only the first title starts highlighted. This indexes three entries, so tabNams must
        // list at least three names.
        selectedTabTitles[0].SetActive(true);
        selectedTabTitles[1].SetActive(false);
        selectedTabTitles[2].SetActive(false);
    }

    void CreateTabTitle(LGuiBase mountPoint, string moduleName, FEventHandleLGui callback, List<string> tabNames)
    {
        // Only the first title gets the red-point binding.
        bool first = true;
        for (int i = 0; i < tabNames.Count; ++i)
        {
            // This local module shadows the panel's mgr field, so lookups in this loop read from
            // the title module.
            var mgr = LGuiGlobal.Mgr.CreateModule(mountPoint, moduleName, 0, SortingLayerName);
            if (first)
            {
                first = false;
                Singleton<RedPointManager>.instance.SetNodeUI("RedPointVIPSystem", moduleName, mgr.Get("Content"), RedPointType.redPoint);
            }
            // The loop index is the click argument that OnBtnTabClick unboxes as an int.
            mgr.Get("Content").AddOnClick(callback, i, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            (mgr.Get("text_normal") as LGuiText).Text = tabNames[i];
            (mgr.Get("text_select") as LGuiText).Text = tabNames[i];
            // The select node is the highlighted state whose visibility CreateTabTitles sets.
            var selectedTabTitle = mgr.Get("select").gameObject;
            selectedTabTitles.Add(selectedTabTitle);
            var titleTF = mgr.Get("M_VIPbiaoqian_btn");

            // Each highlight carries its own effect at order 802, so the effect shows and hides
            // with the highlight.
            Singleton<UIManager>.instance.SetFxOrder(Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Vip_Leftbtn", selectedTabTitle.transform), 802, SortingLayerName);
        }
    }
    #endregion
    #region VIP0
    void CreateTab0UI(List<VIPTab0ItemData> items)
    {
        if (items == null)
        {
            // 数据为空的情况看不到该界面，不需要考虑
            return;
        }

        // Setting tabs[0] here marks the page as built for RefreshTab0UI.
        tabs[0] = mgr.Get("VIP_VIPdengji").gameObject;

        // 4行初始化
        tab0ReceivedImages = new List<GameObject>();
        tab0EffectTFs = new List<Transform>();
        tab0VIPLvDeadlineInDaysLabels = new List<LGuiText>();

        // 第1行
        mgr.Get("btn_1").AddOnClick(OnBtnTab0GetAwardClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        btnTab0GetAward = mgr.Get("Btn_lingqu").gameObject;
        // 第2行
        mgr.Get("btn_2").AddOnClick(OnBtnTab0UpgradeVIPClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        btnTab0UpgradeVIP = mgr.Get("Btn_shengji").gameObject;
        btnTab0UpgradeVIPGray = mgr.Get("Btn_shengji_hui").gameObject;
        // 第3行
        tab0ProgressSlider = mgr.Get("Slider") as LGuiSlider;
        // The slider only displays progress; UpdateSlider writes its value.
        tab0ProgressSlider.GetComponent<Slider>().interactable = false;

        tab0RechargeText = mgr.Get("tx_yichongzhi") as LGuiText;

        // 第4行
        var scrollView = mgr.Get("HScrollView_1");
        var scrollrect = scrollView.GetComponent<LGuiScrollRect>();
        // Every scroll step runs OnScroll, which moves the markers and recomputes the slider.
        scrollrect.onValueChanged.AddListener(OnScroll);

        var vipItemContent = mgr.Get("HContent_1");
        // CreateTab0Items runs first as an argument, so the cards exist and the first one can be
        // measured before slider widths and thresholds are stored.
        InitTab0Parameters(tab0ProgressSlider, CreateTab0Items(vipItemContent, "VIPdengji_Common", items), items, vipItemContent.GetComponent<RectTransform>());
        // Runs after InitTab0Parameters because it uses the slider edges and card width just
        // stored.
        CreateTab0VIPSteps(mgr.Get(giftsMountPointName), "vip_step", items.Count, tab0SliderLeftX, tab0SliderWidth, tab0VIPItemWidth);
    }

    LGuiBase CreateTab0Items(LGuiBase content, string moduleName, List<VIPTab0ItemData> items)
    {
        // 返回展示区域的第一个元素
        LGuiBase ret = null;

        for (int i = 0; i < items.Count; ++i)
        {
            // Each card is its own module; lookups inside the loop use this local manager.
            var mgr = LGuiGlobal.Mgr.CreateModule(content, moduleName, 0, SortingLayerName);
            // 增加反馈按钮
            mgr.Get(moduleName).AddOnClick(null, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
            (mgr.Get("tx_shuzi") as LGuiImage).ImageName = string.Format("VIP_tx_vip{0}", items[i].lv);
            (mgr.Get("tx_shijian") as LGuiText).Text = items[i].coreAwardTip;
            (mgr.Get("tx_zengsong") as LGuiText).Text = items[i].dailyAwardTip;
            (mgr.Get("icon_renwu") as LGuiImage).ImageName = items[i].coreAwardImageName;
            tab0ReceivedImages.Add(mgr.Get("icon_yilingqu").gameObject); // 注意顺序！2 * index
            tab0ReceivedImages.Add(mgr.Get("icon_yilingqu2").gameObject); // 注意顺序！2 * index + 1

            var vipItem = mgr.Get(moduleName);
            // 特效控制
            var commonEffectTF = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Vipdengji_Common", mgr.transform).transform;
            Singleton<UIManager>.instance.SetFxOrder(commonEffectTF.gameObject, 802, SortingLayerName);
            tab0EffectTFs.Add(commonEffectTF);

            // 导入VIP等级剩余时间（天）
            tab0VIPLvDeadlineInDaysLabels.Add(mgr.Get("tx_time") as LGuiText);

            // The first card is returned so the caller can measure a card's width.
            if (i == 0)
            {
                ret = mgr.Get(moduleName);
            }
        }

        // All card effects are despawned 2.1 seconds later by DestroyTab0Effects, which is invoked
        // by name.
        Invoke("DestroyTab0Effects", 2.1f);

        return ret;
    }

    /// <summary>
    /// 更新VIP0页面UI状态。各参数均要求从服务器获得。
    /// </summary>
    /// <param name="canGetCoreAward">各VIP是否可以领取核心奖励</param>
    /// <param name="canGetDailyAward">各VIP是否可以领取每日赠送（可能为false）</param>
    /// <param name="vipLvDeadlineInSec">各VIP等级的截止时间（单位：s）</param>
    /// <param name="surTime">当前的Unix格式服务器时间（单位：s）</param>
    /// <param name="amount">玩家实际充值金额（单位：人民币）</param>
    /// <param name="maxAvailableExp">可升级的充值金额上限，低于此值时可以升级</param>
    /// <param name="items">奖励内容</param>
    public void RefreshTab0UI(List<bool> canGetCoreAward, List<bool> canGetDailyAward, List<long> vipLvDeadlineInSec, long surTime, float amount, float maxAvailableExp, List<VIPTab0ItemData> items = null)
    {
        // 不存在tab0时的初次化
        if (tabs[0] == null)
        {
            // With items null, CreateTab0UI returns early and tabs[0] stays null, so the state
            // update below is skipped.
            CreateTab0UI(items);
        }
        if (tabs[0] != null)
        {
            UpdateTab0State(canGetCoreAward, canGetDailyAward, vipLvDeadlineInSec, surTime, amount, maxAvailableExp);
        }
    }

    void UpdateTab0State(List<bool> canGetCoreAward, List<bool> canGetDailyAward, List<long> vipLvDeadlineInSec, long surTime, float amount, float maxAvailableExp)
    {
        // The amount and slider are left untouched when any list is missing.
        if (canGetCoreAward == null || canGetDailyAward == null || vipLvDeadlineInSec == null)
        {
            return;
        }

        bool canGetAnyAward = false;
        // The other lists and the card widgets are indexed by the same i, so all of them need at
        // least canGetCoreAward.Count entries.
        for (int i = 0; i < canGetCoreAward.Count; ++i)
        {
            // A level counts as held while its deadline is later than the server time. Expired
            // levels hide both marks and the countdown.
            if (vipLvDeadlineInSec[i] > surTime)
            {
                // A mark shows when the award can no longer be claimed, meaning it was already
                // taken.
                tab0ReceivedImages[i * 2].SetActive(!canGetCoreAward[i]);
                tab0ReceivedImages[i * 2 + 1].SetActive(!canGetDailyAward[i]);

                tab0VIPLvDeadlineInDaysLabels[i].gameObject.SetActive(true);
                // Rounded up to whole days, so 90000 s left is 1.04 days and shows as 2.
                tab0VIPLvDeadlineInDaysLabels[i].Text = string.Format("剩余{0}天", Mathf.Ceil((vipLvDeadlineInSec[i] - surTime) / 86400.0f)); // 1天 = 24h * 3600s = 86400s
            }
            else
            {
                tab0ReceivedImages[i * 2].SetActive(false);
                tab0ReceivedImages[i * 2 + 1].SetActive(false);
                tab0VIPLvDeadlineInDaysLabels[i].gameObject.SetActive(false);
            }

            // Claimable flags of expired levels still count toward showing the claim button.
            if (canGetCoreAward[i] || canGetDailyAward[i])
            {
                canGetAnyAward = true;
            }
        }

        // Order matters here. The amount and label width are stored first, UpdateSlider reads the
        // amount, and the label position uses the new slider value.
        UpdateRechargeAmount(amount);
        UpdateSlider();
        UpdateRechargeTextPos(tab0ProgressSlider.ExValue);

        // Upgrading is allowed while the amount is below maxAvailableExp.
        UpdateTab0BtnState(canGetAnyAward, amount < maxAvailableExp);
    }

    void UpdateTab0BtnState(bool canGetAnyAward, bool canUpgrade)
    {
        // Exactly one of the three buttons is visible: claim when anything is claimable, otherwise
        // upgrade or its greyed form.
        btnTab0GetAward.SetActive(canGetAnyAward);
        if (canGetAnyAward)
        {
            btnTab0UpgradeVIP.SetActive(false);
            btnTab0UpgradeVIPGray.SetActive(false);
        }
        else
        {
            btnTab0UpgradeVIP.SetActive(canUpgrade);
            btnTab0UpgradeVIPGray.SetActive(!canUpgrade);
        }
    }

    void DestroyTab0Effects()
    {
        if (tab0EffectTFs != null)
        {
            for (int i = 0; i < tab0EffectTFs.Count; ++i)
            {
                // Each stored effect is handed back through DespawnFX.
                Singleton<FXManager>.instance.DespawnFX(tab0EffectTFs[i]);
            }
            tab0EffectTFs = null;
        }
    }

    #region VIP0辅助
    void OnScroll(Vector2 curScrollPos)
    {
        // The markers move by the content's change in x since the last callback; the scroll value
        // passed in is not used. The stored x is updated afterwards to serve as the base for the
        // next delta.
        UpdateTab0VIPSteps(scrollContentRTF.anchoredPosition.x - preScrollContentPosX, tab0SliderLeftX, tab0SliderRightX);
        preScrollContentPosX = scrollContentRTF.anchoredPosition.x;

        // The slider and label depend on marker positions, so they are recomputed after the
        // markers move.
        UpdateSlider();
        UpdateRechargeTextPos(tab0ProgressSlider.ExValue);
    }

    void UpdateRechargeAmount(float amount)
    {
        curRechargeAmount = amount;
        // Shows the amount cut to whole yuan, then measures the new text.
        tab0RechargeText.Text = string.Format("已充值{0}元", (int)amount);
        textWidth = GetTextWidth(tab0RechargeText);
    }

    void UpdateSlider()
    {
        // 计算对应的value值
        int i = 0;
        // Finds the first threshold not below the amount. i ends at exps.Count when the amount
        // exceeds every threshold.
        for (i = 0; i < exps.Count; ++i)
        {
            if (curRechargeAmount <= exps[i])
            {
                break;
            }
        }

        if (i == exps.Count)
        {
            // 到头了
            if (curRechargeAmount < maxExp)
            {
                // Past the last threshold but below maxExp, the value is interpolated from the
                // last marker to the slider's right end. Example: last threshold 500, maxExp 1000,
                // amount 750, last marker at 225 and right end at 300 give x 262.5, which is
                // 0.9375 on a 600-wide slider.
                --i;
                tab0ProgressSlider.ExValue = PositionXToSliderValue(tab0VIPSteps[i].localPosition.x + (curRechargeAmount - exps[i]) / (maxExp - exps[i]) * (tab0SliderRightX - tab0VIPSteps[i].localPosition.x));
            }
            else
            {
                tab0ProgressSlider.ExValue = 1;
            }
        }
        else
        {
            // An amount exactly at a threshold puts the slider at that marker. It reads 0 or 1
            // when the marker is pinned at an edge.
            if (curRechargeAmount == exps[i])
            {
                // 等于区间左端点：有可能自己就是极限，有可能等于右端点
                if (IsFloatEqual(tab0VIPSteps[i].localPosition.x, tab0SliderLeftX))
                {
                    tab0ProgressSlider.ExValue = 0;
                }
                else if (IsFloatEqual(tab0VIPSteps[i].localPosition.x, tab0SliderRightX))
                {
                    tab0ProgressSlider.ExValue = 1;
                }
                else
                {
                    // 自己不是极限
                    tab0ProgressSlider.ExValue = PositionXToSliderValue(tab0VIPSteps[i].localPosition.x);
                }
            }
            else
            {
                // Below the first threshold, the fill covers a share of the first half card,
                // computed from the card width alone and independent of scrolling. Threshold 100,
                // amount 50, card width 210 and slider width 600 give 0.5*210/600/2 = 0.0875.
                if (i == 0)
                {
                    // 直接返回精确计算的值
                    tab0ProgressSlider.ExValue = curRechargeAmount / exps[i] * tab0VIPItemWidth / tab0SliderWidth / 2;
                }
                else
                {
                    // 不是第1个VIP元素
                    int j = i - 1;
                    // Works between markers j = i-1 and i. If i is pinned left the value is 0; if
                    // j is pinned right it is 1. If j is pinned left the fill is measured back
                    // from i, otherwise forward from j. Example: thresholds 100 and 300, amount
                    // 200, j at -195 and card width 210 give x -90, which is 0.35 on a 600-wide
                    // slider.
                    if (IsFloatEqual(tab0VIPSteps[i].localPosition.x, tab0SliderLeftX))
                    {
                        // 右侧VIP是极限
                        tab0ProgressSlider.ExValue = 0;
                    }
                    else if (IsFloatEqual(tab0VIPSteps[j].localPosition.x, tab0SliderRightX))
                    {
                        // 左侧VIP是极限
                        tab0ProgressSlider.ExValue = 1;
                    }
                    else if (IsFloatEqual(tab0VIPSteps[j].localPosition.x, tab0SliderLeftX))
                    {
                        // 左侧VIP在滑动条左端
                        tab0ProgressSlider.ExValue = PositionXToSliderValue(tab0VIPSteps[i].localPosition.x - (exps[i] - curRechargeAmount) / (exps[i] - exps[j]) * tab0VIPItemWidth);
                    }
                    else
                    {
                        // 两个VIP都不是滑动滚动条上的极限
                        tab0ProgressSlider.ExValue = PositionXToSliderValue(tab0VIPSteps[j].localPosition.x + (curRechargeAmount - exps[j]) / (exps[i] - exps[j]) * tab0VIPItemWidth);
                    }
                }
            }
        }
    }

    float PositionXToSliderValue(float posX)
    {
        // Maps a local x onto 0..1 across the slider; with edges -300 and 300, x 0 gives 0.5.
        return (posX - tab0SliderLeftX) / tab0SliderWidth;
    }

    void InitTab0Parameters(LGuiBase slider, LGuiBase vipItem, List<VIPTab0ItemData> items, RectTransform scrollContentRTF)
    {
        // The edges are taken as half the width on either side of zero.
        tab0SliderWidth = GetUIWidth(slider);
        tab0SliderRightX = tab0SliderWidth * 0.5f;
        tab0SliderLeftX = -tab0SliderRightX;
        tab0VIPItemWidth = GetUIWidth(vipItem) + 10.0f; // 10为间距
        exps = new List<float>();
        for (int i = 0; i < items.Count; ++i)
        {
            exps.Add(items[i].exp);
        }
        // The end value comes from the shared config, not from the item list.
        maxExp = GameConstDataMgr.GetVIPItemData.maxExp;
        this.scrollContentRTF = scrollContentRTF;
        // The starting content x, used as the base for the first OnScroll delta.
        preScrollContentPosX = scrollContentRTF.anchoredPosition.x;
    }

    void CreateTab0VIPSteps(LGuiBase mountPoint, string moduleName, int count, float sliderLeftX, float sliderWidth, float vipItemWidth)
    {
        giftsMountPointTF = mountPoint.transform;
        // Markers past the right edge are parented here; markers in range go back under the Gifts
        // mount.
        rightMountPointTF = this.mgr.Get("RightMountPoint").transform;
        LGuiRootMgr mgr = null;
        tab0VIPSteps = new List<Transform>();
        tab0VIPStepPosX = new List<float>();
        for (int i = 0; i < count; ++i)
        {
            mgr = LGuiGlobal.Mgr.CreateModule(mountPoint, moduleName, 0, SortingLayerName);
            (mgr.Get("tx") as LGuiText).Text = new System.Text.StringBuilder().Append('V').Append(i + 1).ToString();
            tab0VIPSteps.Add(mgr.transform);
            // Marker i sits at the center of card i. With left edge -300 and card width 210,
            // markers fall at -195, 15, 225 and 435.
            tab0VIPSteps[i].localPosition = new Vector3(sliderLeftX + (i + 0.5f) * vipItemWidth, -4, 0);
            // The unclamped x is recorded before the clamping below.
            tab0VIPStepPosX.Add(tab0VIPSteps[i].localPosition.x);
        }

        // Clamps each marker into the slider range; in the example, the fourth marker at 435 is
        // pinned at 300 and moved under the right mount point.
        for (int i = count - 1; i >= 0; --i)
        {
            SetTab0VIPStepPos(tab0VIPSteps[i], tab0VIPSteps[i].localPosition.x, sliderLeftX, sliderLeftX + sliderWidth);
        }
    }

    void UpdateTab0VIPSteps(float offsetX, float sliderLeftLimit, float sliderRightLimit)
    {
        if (tab0VIPSteps != null)
        {
            for (int i = 0; i < tab0VIPSteps.Count; ++i)
            {
                // The running unclamped x accumulates scroll deltas, so a marker can leave the
                // range and re-enter it.
                tab0VIPStepPosX[i] += offsetX;
                SetTab0VIPStepPos(tab0VIPSteps[i], tab0VIPStepPosX[i], sliderLeftLimit, sliderRightLimit);
            }
        }
    }

    void SetTab0VIPStepPos(Transform curStep, float posX, float sliderLeftLimit, float sliderRightLimit)
    {
        // Markers left of the range keep their current parent and sit at the left edge.
        if (posX < sliderLeftLimit)
        {
            posX = sliderLeftLimit;
        }
        else if (posX > sliderRightLimit)
        {
            posX = sliderRightLimit;
            // Passing true keeps the world position during reparenting; x is then overwritten
            // below in the new parent's local space.
            curStep.SetParent(rightMountPointTF, true);
        }
        else if (curStep.parent.name != giftsMountPointName)
        {
            curStep.SetParent(giftsMountPointTF, true);
        }

        // 设置偏移量
        var pos = curStep.localPosition;
        pos.x = posX;
        curStep.localPosition = pos;
    }

    void UpdateRechargeTextPos(float curSliderValue)
    {
        // The label width as a share of the slider; 120 over 600 is 0.2.
        float curRatio = textWidth / tab0SliderWidth;
        var pos = tab0RechargeText.transform.localPosition;
        // At 0 the label starts at the left edge. At 1 it is placed so that x plus its width meets
        // the right edge.
        if (curSliderValue <= 0)
        {
            tab0RechargeText.transform.localPosition = new Vector3(tab0SliderLeftX, pos.y, pos.z);
        }
        else if (curSliderValue >= 1)
        {
            tab0RechargeText.transform.localPosition = new Vector3(tab0SliderLeftX + tab0SliderWidth * (1 - curRatio), pos.y, pos.z);
        }
        else
        {
            // The label follows the fill while it fits. With ratio 0.2, a value of 0.5 puts x at
            // 0. A value of 0.9 would overflow, so x stays at 180 on a 600-wide slider.
            if (curRatio + curSliderValue <= 1)
            {
                tab0RechargeText.transform.localPosition = new Vector3(tab0SliderLeftX + tab0SliderWidth * curSliderValue, pos.y, pos.z);
            }
            else
            {
                tab0RechargeText.transform.localPosition = new Vector3(tab0SliderLeftX + tab0SliderWidth * (1 - curRatio), pos.y, pos.z);
            }
        }
    }
    #endregion
    #endregion
    #region VIP1
    /// <summary>
    /// 至尊特权界面
    /// </summary>
    void CreateTab1UI(List<VIPTab1ItemData> items)
    {
        if (items == null)
        {
            // 数据为空的情况看不到该界面，不需要考虑
            return;
        }

        // Marks the privilege page as built.
        tabs[1] = mgr.Get("VIP_zhizuntequan").gameObject;
        tab1ReceivedImages = new List<GameObject>();
        tab1LeftTimeLabels = new List<LGuiText>();
        tab1OldPriceLabels = new List<GameObject>();
        tab1BuyBtns = new List<GameObject>();
        tab1Effects = new List<GameObject>();
        tab1CoverEffectItems = new List<List<Transform>>();
        tab1CoverEffectTFs = new List<Transform>();
        tab1ItemMountPoints = new List<Transform>();

        var scrollView = mgr.Get("HScrollView_2");
        var scrollrect = scrollView.GetComponent<LGuiScrollRect>();
        // The lambda passes the horizontal normalized scroll position (0 at the start, 1 at the
        // end) together with the page-1 lists by ref.
        scrollrect.onValueChanged.AddListener((Vector2 curScrollPos) => { UpdateItemVisibleState(curScrollPos.x, tab1FixedVisibleCount, tab1FlexibleVisibleCount, ref tab1Effects, ref tab1CoverEffectItems, ref tab1CoverEffectTFs, ref tab1ItemMountPoints); });
        // The first card is measured to find how many cards fit in the viewport.
        InitTabItemScrollVisibleControlParameters(CreateTab1Items(mgr.Get("HContent_2"), "VIP_Privilege", items), "HViewport_2", out tab1FixedVisibleCount, out tab1FlexibleVisibleCount);

        // 至尊特权界面初始化
        UpdateItemVisibleState(0, tab1FixedVisibleCount, tab1FlexibleVisibleCount, ref tab1Effects, ref tab1CoverEffectItems, ref tab1CoverEffectTFs, ref tab1ItemMountPoints);
    }

    LGuiBase CreateTab1Items(LGuiBase content, string moduleName, List<VIPTab1ItemData> items)
    {
        // 返回展示区域的第一个元素
        LGuiBase ret = null;

        // Every page-1 list gets exactly one entry per card in this loop, so index i lines up
        // across them.
        for (int i = 0; i < items.Count; ++i)
        {
            var mgr = LGuiGlobal.Mgr.CreateModule(content, moduleName, 0, SortingLayerName);
            // 增加反馈按钮
            mgr.Get(moduleName).AddOnClick(null, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);

            // The top section is a separate module chosen per item; some of its texts are
            // collected for the cover layer below.
            var di_top = LGuiGlobal.Mgr.CreateModule(mgr.Get("di_top"), items[i].topModuleName, 0, SortingLayerName);
            (mgr.Get("di_0") as LGuiImage).ImageName = items[i].img_di_0;
            (mgr.Get("di_1") as LGuiImage).ImageName = items[i].img_di_1;
            (mgr.Get("di_huawen1") as LGuiImage).ImageName = items[i].img_di_huawen1;
            (mgr.Get("di_huawen2") as LGuiImage).ImageName = items[i].img_di_huawen2;
            (mgr.Get("di_huawen3") as LGuiImage).ImageName = items[i].img_di_huawen3;
            (mgr.Get("di_huawen4") as LGuiImage).ImageName = items[i].img_di_huawen4;
            (mgr.Get("di_huawen5") as LGuiImage).ImageName = items[i].img_di_huawen5;

            string discount = items[i].discount.ToString();
            (mgr.Get("tx_shuzi") as LGuiText).Text = discount;
            var txZhe = mgr.Get("tx_zhe").transform;
            // The 折 label is shifted to suit the number of characters: length 1 puts it at 14,
            // length 3 at 28, and any other length at 41.5.
            if (discount.Length <= 1)
            {
                txZhe.localPosition = new Vector3(14, txZhe.localPosition.y, txZhe.localPosition.z);
            }
            else if (discount.Length == 3)
            {
                txZhe.localPosition = new Vector3(28, txZhe.localPosition.y, txZhe.localPosition.z);
            }
            else
            {
                txZhe.localPosition = new Vector3(41.5f, txZhe.localPosition.y, txZhe.localPosition.z);
            }

            (mgr.Get("tx_icon") as LGuiText).Text = items[i].tableTip;
            (mgr.Get("tx_jinbi") as LGuiText).Text = string.Format("{0}金币", items[i].golds);
            // A bonus count of zero or less hides its icon instead of showing x0.
            if (items[i].baopei > 0) (mgr.Get("tx_pei") as LGuiText).Text = string.Format("x{0}", items[i].baopei);
            else mgr.Get("icon_pei").gameObject.SetActive(false);
            if (items[i].shuangbei > 0) (mgr.Get("tx_shuang") as LGuiText).Text = string.Format("x{0}", items[i].shuangbei);
            else mgr.Get("icon_shuang").gameObject.SetActive(false);
            (mgr.Get("tx_jiage") as LGuiText).Text = string.Format("￥{0}", items[i].price);
            (mgr.Get("icon_zhuozi") as LGuiImage).ImageName = items[i].imageName;
            mgr.Get("hui").gameObject.SetActive(false);
            (mgr.Get("tx_yuanjia") as LGuiText).Text = string.Format("原价：{0}", items[i].oldPrice);
            tab1OldPriceLabels.Add(mgr.Get("tx_yuanjia").gameObject);

            var btn = mgr.Get("btn");
            // The argument is built once here from the product id and card index, and comes back
            // to OnBtnTab1BuyClick.
            btn.AddOnClick(OnBtnTab1BuyClick, VIPProxy.BuildVIPClickEventArgument(items[i].productId, i), BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            tab1ReceivedImages.Add(mgr.Get("icon_yiqingqu").gameObject);
            tab1LeftTimeLabels.Add(mgr.Get("tx_shijian") as LGuiText);
            tab1BuyBtns.Add(btn.gameObject);

            var vipItem = mgr.Get(moduleName);
            // Cards with a named effect get the effect, their cover texts and a cover canvas; the
            // others get null placeholders.
            if (items[i].effectName != null && items[i].effectName != "")
            {
                tab1Effects.Add(Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/" + items[i].effectName, mgr.transform));
                // Indexing with i right after Add relies on one entry per earlier card, nulls
                // included.
                Singleton<UIManager>.instance.SetFxOrder(tab1Effects[i], 802, SortingLayerName);

                var customizedCoverEffectItems = new List<Transform>();
                customizedCoverEffectItems.Add(di_top.Get("tx_privilege").transform);
                customizedCoverEffectItems.Add(di_top.Get("tx_tequan").transform);
                customizedCoverEffectItems.Add(mgr.Get("zhekou").transform);
                tab1CoverEffectItems.Add(customizedCoverEffectItems);

                tab1CoverEffectTFs.Add(mgr.Get("CoverEffect").transform);
                // The card's cover node gets order 803, above its own effect at 802.
                ChangeToCoverEffectMountPoint(tab1CoverEffectTFs[i].gameObject, SortingLayerName, 803);
                tab1ItemMountPoints.Add(mgr.transform);
            }
            else
            {
                // 保持和tab1Items个数同步状态
                tab1Effects.Add(null);
                tab1CoverEffectItems.Add(null);
                tab1CoverEffectTFs.Add(null);
                tab1ItemMountPoints.Add(null);
            }

            if (i == 0)
            {
                ret = mgr.Get(moduleName);
            }
        }

        return ret;
    }

    void UpdateTab1State(List<long> deadlineInSec, long curSvrTime)
    {
        if (deadlineInSec == null)
        {
            return;
        }

        // The card lists are indexed by i, so deadlineInSec must not be longer than the card
        // count.
        for (int i = 0; i < deadlineInSec.Count; ++i)
        {
            // leftTime > 0 means the privilege is active; only then do the received mark and
            // countdown show.
            long leftTime = deadlineInSec[i] - curSvrTime;
            bool received = leftTime > 0;
            tab1ReceivedImages[i].SetActive(received);
            // Whole days and remaining whole hours by integer division; 90000 s shows as 1 day 1
            // hour.
            tab1LeftTimeLabels[i].Text = string.Format("剩余时间：{0}天{1}时", leftTime / 86400, leftTime % 86400 / 3600); // 1天 = 24h * 3600s = 86400s
            tab1LeftTimeLabels[i].gameObject.SetActive(received);
        }
    }

    public void RefreshTab1UI(List<long> deadlineInSec, long curSvrTIme, List<VIPTab1ItemData> items = null)
    {
        // Builds the page on the first refresh if OnCreate did not create it. With null items the
        // page stays unbuilt and no update runs.
        if (tabs[1] == null)
        {
            CreateTab1UI(items);
        }
        if (tabs[1] != null)
        {
            UpdateTab1State(deadlineInSec, curSvrTIme);
        }
    }

    #region VIP1辅助
    void InitTabItemScrollVisibleControlParameters(LGuiBase tabItem, string viewportName, out int fixedVisibleItemCount, out float flexibleVisibleItemCount)
    {
        // The viewport width in cards; 1000 over 300 gives 3.33.
        flexibleVisibleItemCount = GetUIWidth(mgr.Get(viewportName)) / GetUIWidth(tabItem);
        // One less than the whole-card count, so 2 for 3.33. The partly shown card and one more
        // are covered by the flexible part.
        fixedVisibleItemCount = (int)(flexibleVisibleItemCount - 1); // 初始完全可见的个数
        if (fixedVisibleItemCount < 0)
        {
            fixedVisibleItemCount = 0;
        }
        // The remainder, 1.33 here. It lies between 1 and 2 when at least one card fits; otherwise
        // it is the fraction itself.
        flexibleVisibleItemCount -= fixedVisibleItemCount; // 最后一个可能不完全可见的道具个数
    }

    void UpdateItemVisibleState(float curScrollX, int fixedVisibleItemCount, float flexibleVisibleItemCount, ref List<GameObject> effects, ref List<List<Transform>> coverEffectItems, ref List<Transform> coverEffectTF, ref List<Transform> itemMountPoints)
    {
        // The scroll fraction times the number of cards that can scroll out of view gives the
        // first visible position. With 5 cards, 2 fixed and 1.33 flexible, scroll 0.5 gives 0.83.
        float visibleCountIndex = curScrollX * (effects.Count - fixedVisibleItemCount - flexibleVisibleItemCount);
        // At a whole position, exactly fixed+1 cards count as visible; otherwise the fraction
        // decides whether one more is partly in view. In the example, 0.83 gives 2 + (int)(1.33 -
        // 1 + 0.83) = 3, and scroll 0 gives 3 as well.
        int visibleCount = fixedVisibleItemCount + (IsFloatEqual(visibleCountIndex, (int)visibleCountIndex, 0.0001f) ? 1 : (int)(flexibleVisibleItemCount - 1 + visibleCountIndex - (int)visibleCountIndex)); // 防止刚显示其实隔了一位
        for (int i = 0; i < effects.Count; ++i)
        {
            if (effects[i] != null)
            {
                // Cards without an effect are skipped and do not use up the count. The
                // post-decrement turns on exactly visibleCount effect cards from the first visible
                // position, so scroll 0.5 activates cards 1, 2 and 3.
                if (i >= visibleCountIndex && (visibleCount--) > 0)
                {
                    effects[i].SetActive(true);

                    // 挂载自定义特效到需要特效表现的父对象上
                    for (int j = 0; j < coverEffectItems[i].Count; ++j)
                    {
                        // Reparenting under the cover node lets these texts draw at order 803 over
                        // the 802 effect; passing true keeps them in place on screen.
                        coverEffectItems[i][j].SetParent(coverEffectTF[i], true);
                    }
                }
                else
                {
                    effects[i].SetActive(false);
                    for (int j = 0; j < coverEffectItems[i].Count; ++j)
                    {
                        // Back under the card root, the texts return to the card's normal draw
                        // order.
                        coverEffectItems[i][j].SetParent(itemMountPoints[i], true);
                    }
                }
            }
        }
    }
    #endregion
    #endregion
    #region VIP2
    /// <summary>
    /// 至尊礼包界面
    /// </summary>
    void CreateTab2UI(List<VIPTab2ItemData> items)
    {
        if (items == null)
        {
            // 数据为空的情况看不到该界面，不需要考虑
            return;
        }

        // Marks the gift page as built.
        tabs[2] = mgr.Get("VIP_zhizunlibao").gameObject;
        tab2ReceivedImages = new List<GameObject>();
        tab2OldPriceLabels = new List<GameObject>();
        tab2BuyBtnParents = new List<GameObject>();
        tab2BuyBtns = new List<LGuiBase>();
        tab2BuyBtnGrays = new List<GameObject>();
        tab2Effects = new List<GameObject>();
        tab2CoverEffectItems = new List<List<Transform>>();
        tab2CoverEffectTFs = new List<Transform>();
        tab2ItemMountPoints = new List<Transform>();

        var scrollView = mgr.Get("HScrollView");
        var scrollrect = scrollView.GetComponent<LGuiScrollRect>();
        // Same wiring as the privilege page, using the page-2 lists.
        scrollrect.onValueChanged.AddListener((Vector2 curScrollPos) => { UpdateItemVisibleState(curScrollPos.x, tab2FixedVisibleCount, tab2FlexibleVisibleCount, ref tab2Effects, ref tab2CoverEffectItems, ref tab2CoverEffectTFs, ref tab2ItemMountPoints); });
        // The page-2 viewport and first gift card set the fixed and flexible counts.
        InitTabItemScrollVisibleControlParameters(CreateTab2Items(mgr.Get("HContent"), "VIP_Gift", items), "HViewport", out tab2FixedVisibleCount, out tab2FlexibleVisibleCount);

        // 至尊礼包界面初始化
        UpdateItemVisibleState(0, tab2FixedVisibleCount, tab2FlexibleVisibleCount, ref tab2Effects, ref tab2CoverEffectItems, ref tab2CoverEffectTFs, ref tab2ItemMountPoints);
    }

    LGuiBase CreateTab2Items(LGuiBase content, string moduleName, List<VIPTab2ItemData> items)
    {
        // 返回展示区域的第一个元素
        LGuiBase ret = null;

        for (int i = 0; i < items.Count; ++i)
        {
            var mgr = LGuiGlobal.Mgr.CreateModule(content, moduleName, 0, SortingLayerName);
            // 增加反馈按钮
            mgr.Get(moduleName).AddOnClick(null, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);

            // Four texts from this top module and the discount node form the card's cover set
            // below.
            var di_top = LGuiGlobal.Mgr.CreateModule(mgr.Get("di_top"), items[i].topModuleName, 0, SortingLayerName);
            (mgr.Get("di_1") as LGuiImage).ImageName = items[i].img_di_1;
            (mgr.Get("di_2") as LGuiImage).ImageName = items[i].img_di_2;
            (mgr.Get("tx_zhekou") as LGuiText).Text = string.Format("{0}折", items[i].oldDiscount);
            string discount = items[i].discount.ToString();
            (mgr.Get("tx_shuzi") as LGuiText).Text = discount;
            var txZhe = mgr.Get("tx_zhe").transform;
            // Length 1 puts 折 at 20, length 3 at 30, and any other length at 41.5.
            if (discount.Length <= 1)
            {
                txZhe.localPosition = new Vector3(20, txZhe.localPosition.y, txZhe.localPosition.z);
            }
            else if (discount.Length == 3)
            {
                txZhe.localPosition = new Vector3(30, txZhe.localPosition.y, txZhe.localPosition.z);
            }
            else
            {
                txZhe.localPosition = new Vector3(41.5f, txZhe.localPosition.y, txZhe.localPosition.z);
            }

            (mgr.Get("tx_icon") as LGuiText).Text = string.Format("{0}万 金币", items[i].golds);
            (mgr.Get("tx_jiage") as LGuiText).Text = string.Format("￥{0}", items[i].price);
            (mgr.Get("icon_zhuozi") as LGuiImage).ImageName = items[i].imageName;
            var oldPriceLabel = mgr.Get("tx_yuanjia") as LGuiText;
            oldPriceLabel.Text = string.Format("原价：{0}", items[i].oldPrice);
            var btn = mgr.Get("btn");

            tab2ReceivedImages.Add(mgr.Get("icon_yiqingqu").gameObject);
            tab2OldPriceLabels.Add(oldPriceLabel.gameObject);
            // Btn_qianshu is the button's parent, whose visibility UpdateTab2State toggles.
            tab2BuyBtnParents.Add(mgr.Get("Btn_qianshu").gameObject);
            tab2BuyBtns.Add(btn);
            tab2BuyBtnGrays.Add(mgr.Get("hui").gameObject);

            var vipItem = mgr.Get(moduleName);
            if (items[i].effectName != null && items[i].effectName != "")
            {
                tab2Effects.Add(Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/" + items[i].effectName, mgr.transform));
                // Indexing with i right after Add relies on the null placeholders keeping the
                // lists in step with the cards.
                Singleton<UIManager>.instance.SetFxOrder(tab2Effects[i], 802, SortingLayerName);

                var customizedCoverEffectItems = new List<Transform>();
                customizedCoverEffectItems.Add(di_top.Get("tx_privilege").transform);
                customizedCoverEffectItems.Add(di_top.Get("tx_gift").transform);
                customizedCoverEffectItems.Add(di_top.Get("tx_shuoming").transform);
                customizedCoverEffectItems.Add(mgr.Get("zhekou").transform);
                tab2CoverEffectItems.Add(customizedCoverEffectItems);

                tab2CoverEffectTFs.Add(mgr.Get("CoverEffect").transform);
                ChangeToCoverEffectMountPoint(tab2CoverEffectTFs[i].gameObject, SortingLayerName, 803);
                tab2ItemMountPoints.Add(mgr.transform);
            }
            else
            {
                // 保持和tab2Items个数同步状态
                tab2Effects.Add(null);
                tab2CoverEffectItems.Add(null);
                tab2CoverEffectTFs.Add(null);
                tab2ItemMountPoints.Add(null);
            }

            if (i == 0)
            {
                ret = mgr.Get(moduleName);
            }
        }

        return ret;
    }

    void UpdateTab2State(List<bool> canBuyDailyGift, List<long> deadlineInSec, long curSvrTIme)
    {
        if (canBuyDailyGift == null || deadlineInSec == null)
        {
            return;
        }

        // Product ids come from the shared config by the same index, so its tab2Items must cover
        // every index used.
        var items = GameConstDataMgr.GetVIPItemData.tab2Items;
        for (int i = 0; i < canBuyDailyGift.Count; ++i)
        {
            // For an active gift, a buyable one shows the working button, and an already bought
            // one shows the received mark and the greyed button.
            if (deadlineInSec[i] - curSvrTIme > 0)
            {
                tab2ReceivedImages[i].SetActive(!canBuyDailyGift[i]);
                tab2BuyBtnParents[i].SetActive(canBuyDailyGift[i]);

                if (canBuyDailyGift[i])
                {
                    // A fresh argument is built on each refresh from the config product id and
                    // card index.
                    tab2BuyBtns[i].AddOnClick(OnBtnTab2BuyClick, VIPProxy.BuildVIPClickEventArgument(items[i].productId, i), BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
                }
                else
                {
                    // For an already bought gift, the click is registered with no handler and no
                    // animation.
                    tab2BuyBtns[i].AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
                }

                tab2BuyBtnGrays[i].SetActive(!canBuyDailyGift[i]);
            }
            else
            {
                // 已过期
                tab2ReceivedImages[i].SetActive(false);
                // For an expired gift, the button stays visible but greyed, and clicking it opens
                // the unlock tip for that card index.
                tab2BuyBtnParents[i].SetActive(true);
                tab2BuyBtns[i].AddOnClick(OnTab2ShowTipDialog, i, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface); // 带tipDialog的专用功能
                tab2BuyBtnGrays[i].SetActive(true);
            }
        }
    }

    public void RefreshTab2UI(List<bool> canBuyDailyGift, List<long> deadlineInSec, long curSvrTIme, List<VIPTab2ItemData> items = null)
    {
        if (tabs[2] == null)
        {
            // With null items the page stays unbuilt and the update below is skipped.
            CreateTab2UI(items);
        }
        if (tabs[2] != null)
        {
            UpdateTab2State(canBuyDailyGift, deadlineInSec, curSvrTIme);
        }
    }
    #endregion

    void ChangeToCoverEffectMountPoint(GameObject mountPoint, string sortingLayerName, int sortingOrder, bool raycastTarget = true)
    {
        // A nested Canvas with overrideSorting draws this object and its children at the given
        // order in the given layer, whatever the parent canvas uses.
        var canvas = mountPoint.AddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingLayerName = sortingLayerName;
        canvas.sortingOrder = sortingOrder;
        // Without a GraphicRaycaster on the nested canvas, its children would not receive pointer
        // events.
        mountPoint.AddComponent<GraphicRaycaster>();
        // The object must already carry an LGuiEmptyEx; raycastTarget defaults to true here.
        mountPoint.GetComponent<LGuiEmptyEx>().raycastTarget = raycastTarget;
    }

    /// <summary>
    /// 检查值value0和value1的大小关系（若两者足够接近，认为两者相等）。
    /// </summary>
    /// <param name="value0">检查数值</param>
    /// <param name="value1">被检查数值</param>
    /// <param name="accuracy">检查精度</param>
    /// <returns>是否相等</returns>
    bool IsFloatEqual(float value0, float value1, float accuracy = 0.001f)
    {
        // Called with 0.001 for marker x positions and 0.0001 for the scroll-position test.
        return Mathf.Abs(value0 - value1) <= accuracy;
    }

    float GetUILeftX(LGuiBase uiElement)
    {
        if (uiElement == null)
        {
            return 0;
        }
        // Returns the anchored x, or 0 when no element is given.
        return uiElement.GetComponent<RectTransform>().anchoredPosition.x;
    }

    float GetUIWidth(LGuiBase uiElement)
    {
        if (uiElement == null)
        {
            return 0;
        }
        // Returns the width of the RectTransform's rect, or 0 for null; callers divide by this
        // value.
        return uiElement.GetComponent<RectTransform>().rect.width;
    }

    /// <summary>
    /// 获得文本的宽度（不计间距）。
    /// </summary>
    /// <param name="label">文本控件</param>
    /// <returns>文本控件宽度</returns>
    int GetTextWidth(LGuiText label)
    {
        int width = 0;

        CharacterInfo info;
        var text = label.GetComponent<Text>();
        int fontSize = text.fontSize;
        FontStyle fontStyle = text.fontStyle;

        string content = label.Text;
        for (int i = 0; i < content.Length; ++i)
        {
            char c = content[i];
            // Adds up each character's advance at the label's font size and style; extra spacing
            // is not counted.
            text.font.GetCharacterInfo(c, out info, fontSize, fontStyle);
            width += info.advance;
        }

        return width;
    }
    #region 界面回调
    void OnBtnBackClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Each callback is invoked only if assigned, so an unassigned one makes the click do
        // nothing.
        btnBackClickCall?.Invoke();
    }

    void OnBtnTabClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Arguments is the tab index registered in CreateTabTitle.
        btnTabClickCall?.Invoke((int)Arguments);
    }

    void OnBtnTab0GetAwardClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        btnTab0GetAwardClickCall?.Invoke();
    }

    void OnBtnTab0UpgradeVIPClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        btnTab0UpgradeVIPClickCall?.Invoke();
    }

    void OnBtnTab1BuyClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The as-cast yields null if the argument is not a VIPClickEventArgument.
        btnTab1BuyClickCall?.Invoke(Arguments as VIPClickEventArgument);
    }

    void OnBtnTab2BuyClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        btnTab2BuyClickCall?.Invoke(Arguments as VIPClickEventArgument);
    }

    void OnTab2ShowTipDialog(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Arguments is the card index registered in UpdateTab2State.
        ShowTipDialog((int)Arguments);
    }
    #endregion
    #region 帮助与解锁提示
    /// <summary>
    /// 帮助按钮：打开规则说明界面
    /// </summary>
    public void InitHelpBtnAndPanel()
    {
        // The help icon opens the rule panel with the help text from the shared config, using the
        // DestorySameLayer open action.
        mgr.Get("wenhao").AddOnClick((LGuiBase ReceiveObj, object Arguments, object backArg) =>
        {
            ApplicationFacade.Instance.CreateUIHandle("UIRuleDesPanel", GameConstDataMgr.GetVIPItemData.helpText, UIManager.UIOpenAction.DestorySameLayer);
        }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }
    /// <summary>
    /// 打开解锁提示对话框
    /// </summary>
    /// <param name="level">礼包下标</param>
    public void ShowTipDialog(int level)
    {
        // The dialog is built once, under the global cover layer at 803; later calls only show it
        // again.
        if (tipDialog == null)
        {
            var tipDialogMgr = LGuiGlobal.Mgr.CreateModule(globalCoverEffectMountPoint, "VIP_tishi", 0, SortingLayerName);

            tipDialogMgr.Get("bg").AddOnClick((LGuiBase ReceiveObj, object Arguments, object backArg) =>
            {
                // 无事可做，只用于屏蔽背景的点击事件
            }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

            // Kept for later showing and hiding; the label reference is reused to update the text
            // on each call.
            tipDialog = tipDialogMgr.Get("VIP_tishi").gameObject;
            tipDialogLabel = tipDialogMgr.Get("Tx_yaoqing_1") as LGuiText;

            tipDialogMgr.Get("btn_yellow").AddOnClick((LGuiBase ReceiveObj, object Arguments, object backArg) =>
            {
                // The unlock callback fires before the dialog hides.
                tipDialogUnlockClickCall?.Invoke();
                tipDialog.gameObject.SetActive(false);
            }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

            tipDialogMgr.Get("btn_blue").AddOnClick((LGuiBase ReceiveObj, object Arguments, object backArg) =>
            {
                tipDialog.gameObject.SetActive(false);
            }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        }
        else
        {
            tipDialog.gameObject.SetActive(true);
        }

        // The message names the level taken from the config for that gift index; this runs both on
        // creation and on reuse.
        tipDialogLabel.Text = string.Format("激活了{0}特权的用户方可享受此优惠！", GameConstDataMgr.GetVIPItemData.tab2Items[level].lv);
    }
    #endregion

    /// <summary>
    /// The lookup key for the marker mount in CreateTab0UI and the parent name checked in
    /// SetTab0VIPStepPos, so the node name must match in both places.
    /// </summary>
    string giftsMountPointName = "Gifts";
}

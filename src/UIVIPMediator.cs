/*
 * Mediates the VIP panel. The constructor fetches three proxies (account, VIP and game data),
 * wires the view's button callbacks to tab switching, reward requests, analytics reports and
 * purchases, and then requests VIP state. Proxy data flows into the panel's RefreshTab0UI,
 * RefreshTab1UI and RefreshTab2UI, either all at once through RefreshAllTabs or one tab at a time
 * through SwitchTab. ShowAwards merges the claimable rewards into one popup, and BuyProduct opens
 * a loading overlay and starts payment. The mediator subscribes to no notifications, so the panel
 * is refreshed only when its public methods are called.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine.Events;

public class UIVIPMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string NAME = "UIVIPMediator";
    /// <summary>
    /// These are filled once in the constructor by proxy name; the as cast leaves a field null if
    /// no proxy of that type is registered under that name.
    /// </summary>
    AccountProxy accountProxy;
    VIPProxy vipProxy;
    GameDataProxy gameDataProxy;
    public UIVIPMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        vipProxy = Facade.RetrieveProxy(VIPProxy.NAME) as VIPProxy;
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;

        // Without a view component, no callbacks are wired and no state is requested, because
        // GetUI would be null.
        if (viewComponent != null)
        {
            GetUI.btnBackClickCall = delegate
            {
                ApplicationFacade.Instance.CreateUIHandle("MainUI");
            };
            GetUI.btnTabClickCall = delegate (int index)
            {
                SwitchTab(index);
            };

            //领取vip奖励
            GetUI.btnTab0GetAwardClickCall = () =>
            {
                // This only sends the request; the reward popup comes from ShowAwards.
                SendNotification("VIPRequestAward");
            };
            //升级vip
            GetUI.btnTab0UpgradeVIPClickCall = () =>
            {
                //埋点-VIP权益页-升级VIP按钮
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BIConstDefine.VIPTriggeType.btnUpgrade).ToString());
                //切换界面
                SwitchTab(1);
            };
            //购买界面购买按钮
            GetUI.btnTab1BuyClickCall = (VIPClickEventArgument arg) =>
            {
                //埋点-VIP购买页
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BIConstDefine.VIPTriggeType.tab_buy).ToString(), new List<string> { arg.index.ToString() });
                // Both purchase tabs report the clicked slot index and then hand the shop key in
                // productId to BuyProduct.
                BuyProduct(arg.productId);
            };
            //每日福利购买按钮
            GetUI.btnTab2BuyClickCall = (VIPClickEventArgument arg) =>
            {
                //埋点-VIP购买页
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BIConstDefine.VIPTriggeType.tab_gift).ToString(), new List<string> { arg.index.ToString() });
                BuyProduct(arg.productId);
            };
            //解锁专属特权按钮
            GetUI.tipDialogUnlockClickCall = () =>
            {
                //埋点-VIP购买页
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BIConstDefine.VIPTriggeType.tipDialogUnlock).ToString());
                //切换界面
                SwitchTab(1);
            };

            // Tab 0 is selected with playSound false so opening the panel is silent; SwitchTab
            // also hides every other tab, so the panel starts with only tab 0 visible.
            SendNotification("VIPRequestState");
            SendNotification("VIPHasCreatedVIPPanel", vipProxy.GetData);
            SwitchTab(0, false);
        }
    }

    /// <summary>
    /// Unlike SwitchTab, this passes the config item lists as well as the VIP state, and it leaves
    /// the active tab unchanged.
    /// </summary>
    public void RefreshAllTabs()
    {
        VIPData vipData = vipProxy.GetData;
        VIPConfigData itemData = GameConstDataMgr.GetVIPItemData;
        // Server time is read once, so all three tabs get the same value.
        long svrTime = gameDataProxy.GetData.svrTime;
        GetUI.RefreshTab0UI(vipData.canGetCoreAward, vipData.canGetDailyAward, vipData.vipLvDeadlineInSec, svrTime, vipData.curRechargeAmount, GetMaxAvailableExp(itemData), itemData.tab0Items);
        GetUI.RefreshTab1UI(vipData.privilegeDeadlineInSec, svrTime, itemData.tab1Items);
        GetUI.RefreshTab2UI(vipData.canBuyDailyGift, vipData.privilegeDeadlineInSec, svrTime, itemData.tab2Items);
    }

    /// <summary>
    /// 切换按钮
    /// </summary>
    /// <param name="index">按钮的index</param>
    private bool SwitchTab(int index, bool playSound = true)
    {
        // A null slot returns false and changes nothing; an index outside tabs throws instead of
        // returning false.
        if (GetUI.tabs[index] == null) return false;
        //先刷新数据
        VIPData vipData = vipProxy.GetData;
        long svrTime = gameDataProxy.GetData.svrTime;
        // Only the chosen tab is refreshed; an index other than 0 to 2 skips the refresh but still
        // plays the sound and updates visibility.
        switch (index)
        {
            case 0://VIP简介
                GetUI.RefreshTab0UI(vipData.canGetCoreAward, vipData.canGetDailyAward, vipData.vipLvDeadlineInSec, svrTime, vipData.curRechargeAmount, GetMaxAvailableExp());
                break;
            case 1://解锁特权
                GetUI.RefreshTab1UI(vipData.privilegeDeadlineInSec, svrTime);
                break;
            case 2://每日福利
                GetUI.RefreshTab2UI(vipData.canBuyDailyGift, vipData.privilegeDeadlineInSec, svrTime);
                break;
            default: break;
        }
        if (playSound) MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.common_vip_switch, SoundType.Fx);
        //最后设置激活情况
        for (int i = 0; i < GetUI.tabs.Length; i++)
        {
            // Each non-null tab and its title marker are shown only when i equals index;
            // selectedTabTitles is read with the same i, so it must be at least as long as tabs.
            if (GetUI.tabs[i] != null)
            {
                GetUI.tabs[i].SetActive(i == index);
                GetUI.selectedTabTitles[i].SetActive(i == index);
            }
        }
        return true;
    }

    /// <summary>
    /// 弹奖励弹窗
    /// </summary>
    /// <param name="vipData">奖励数据</param>
    public void ShowAwards(VIPData vipData)
    {
        //创建商品列表丢给弹窗
        List<VIPTab0ItemData> itemDatas = GameConstDataMgr.GetVIPItemData.tab0Items;
        ShowRewardData showData = new ShowRewardData() { rewardList = new List<RewardDetail>() };
        // This maps a picture URL to its position in rewardList, so rewards that share a picture
        // merge into one entry. For example, core rewards of 100 and 50 with the same picture
        // become one entry with a count of 150.
        Dictionary<string, int> used = new Dictionary<string, int>();
        string url = null;
        int count = 0;
        string unit = null;
        string desc = null;
        // canGetDailyAward and itemDatas are read at the same i, so both must be at least as long
        // as canGetCoreAward.
        for (int i = 0; i < vipData.canGetCoreAward.Count; i++)
        {
            //查询核心奖励界面
            if (vipData.canGetCoreAward[i])
            {
                url = itemDatas[i].coreAwardPic;
                count = itemDatas[i].coreAwardCount;
                unit = itemDatas[i].coreAwardUnit;
                desc = itemDatas[i].coreAwardDesc;
                // A merged entry keeps the unit and description of the first reward that used that
                // picture; only the count grows.
                if (used.ContainsKey(url))
                {
                    //有重复的就让第一个的数值递增
                    showData.rewardList[used[url]].count += count;
                }
                else
                {
                    showData.rewardList.Add(new RewardDetail() { isLguiImage = true, picUrl = url, count = count, unit = unit, preDes = desc });
                    used.Add(url, showData.rewardList.Count - 1);
                }
            }
            //查询每日登录界面
            if (vipData.canGetDailyAward[i])
            {
                // dailyAwardCounts and dailyAwardUnits are read at j, so each must be as long as
                // dailyAwardPics.
                for (int j = 0; j < itemDatas[i].dailyAwardPics.Count; j++)
                {
                    url = itemDatas[i].dailyAwardPics[j];
                    count = itemDatas[i].dailyAwardCounts[j];
                    unit = itemDatas[i].dailyAwardUnits[j];
                    if (used.ContainsKey(itemDatas[i].dailyAwardPics[j]))
                    {
                        //有重复的就让第一个的数值递增
                        showData.rewardList[used[url]].count += count;
                    }
                    else
                    {
                        showData.rewardList.Add(new RewardDetail() { isLguiImage = true, picUrl = url, count = count, unit = unit });
                        used.Add(url, showData.rewardList.Count - 1);
                    }
                }
            }
            //发送领奖埋点
            if (vipData.canGetCoreAward[i] || vipData.canGetDailyAward[i])
            {
                //埋点-VIP权益页-领取成功
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BIConstDefine.VIPTriggeType.success).ToString(), new List<string> { (i + 1).ToString() });
            }
        }
        // The popup opens even when no flag is set, in which case its reward list is empty.
        ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", new PrizeTipsData()
        {
            timer = 2f,
            showRewardData = showData,
            HeadImg = "Commond_UI1_57",
            prizeTipsType = PrizeTipsType.NormalBtnNeedClick
        });
    }

    /// <summary>
    /// 购买产品
    /// </summary>
    /// <param name="productId">商品id</param>
    private void BuyProduct(string productId)
    {
        // An unknown product id returns silently, with no overlay, no payment call and no report.
        if (!GameConstDataMgr.shopItem.ContainsKey(productId))
        {
            return;
        }
        ShopItemConstData itemData = GameConstDataMgr.shopItem[productId];
        // When the overlay's 10-second timer runs out, timerOutCallBack opens a second tip lasting
        // 1 second that says the network timed out.
        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
        {
            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
            text = "正在为您购买，请稍候",
            isShowBgMask = true,
            timer = 10f,
            timerOutCallBack = () =>
            {
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                {
                    loadingImageName = "Commond_UI1_113",
                    isStopEvent = false,
                    timer = 1f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "网络超时，请检查网络设置...",
                });
            }
        });
        // Every argument goes in as a string, and userId is converted by concatenation. The
        // purchase report below runs right after this call, before any payment result arrives.
        MonoSingleton<TalnotiaSDK>.Instance.payBy(
            itemData.price.ToString(),
            "1",
            productId,
            itemData.displayName,
            accountProxy.GetData.userId + "",
            9999 + "",
            "", "");
        //埋点-VIP购买页-调起支付
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BIConstDefine.VIPTriggeType.purchase).ToString(), new List<string> {productId});
    }

    /// <summary>
    /// 获取最大的可用经验
    /// </summary>
    private float GetMaxAvailableExp(VIPConfigData itemData = null)
    {
        // With no argument, the config is loaded here; a missing config or an empty tab0Items
        // gives 0.
        if (itemData == null) itemData = GameConstDataMgr.GetVIPItemData;
        if (itemData != null && itemData.tab0Items != null && itemData.tab0Items.Count > 0)
        {
            // The last entry's exp counts as the maximum, so items with exp values of 100, 500 and
            // 2000 give 2000.
            return itemData.tab0Items[itemData.tab0Items.Count - 1].exp;
        }
        return 0;
    }

    public UIVIPPanel GetUI
    {
        // A view component that is not a UIVIPPanel also yields null.
        get { return ViewComponent != null ? ViewComponent as UIVIPPanel : null; }
    }

    /// <summary>
    /// The list is empty, so HandleNotification is never called and its switch has no cases.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> ret = new List<string>();
        return ret.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
        }
    }

    /// <summary>
    /// This adds nothing to the base class's registration or removal behaviour.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}

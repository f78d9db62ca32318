/*
 * Gift-bag tab content. InitHandler creates one M_tehuilibao card per gift entry, fills its icons,
 * texts and prices from config, shows either the buy button or the grey one according to canBuy,
 * and indexes the card in rootDic by productId. RefreshHandler later flips those buttons for known
 * product ids and rebinds the card's red point, while OnShow plays each card's scale tween. A card
 * click passes the price, product id, name and a cash tag to OnBtnBuyClickCall.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LGui;

public class UIComeBackGiftBagHandler : UIHandlerBase
{
    public class ComeBackGiftBagData
    {
        public ComeBackGiftConfigData backGiftConfigData;
        public bool canBuy;
    }
    /// <summary>
    /// Buy state per product as parsed by OldUserSvrCmd from a productInfo reply; RefreshHandler
    /// itself takes ComeBackGiftBagData, not this type.
    /// </summary>
    public class ComeBackGiftBagRefreshData
    {
        public string prodId;
        public bool canBuy;
    }

    /// <summary>
    /// Keyed by productId; Add throws on a duplicate id, so each configured gift needs a unique
    /// productId.
    /// </summary>
    public Dictionary<string, LGuiRootMgr> rootDic = new Dictionary<string, LGuiRootMgr>();
    private List<LGuiRootMgr> giftBagRoots = new List<LGuiRootMgr>();
    private LGuiRootMgr rootMgr;

    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI, object arg)
    {
        base.InitHandler(lGuiRootMgr, baseUI, arg);
        rootMgr = lGuiRootMgr;
        // arg must be a List of ComeBackGiftBagData.
        var comeBackDailyRewardsConfigDatas = arg as List<ComeBackGiftBagData>;
        int index = 0;
        giftBagRoots.Clear();

        foreach (var itemData in comeBackDailyRewardsConfigDatas)
        {
            var tehuilibao = LGuiGlobal.Mgr.CreateModule(lGuiRootMgr.Get("tehuilibaoUIContent"), "M_tehuilibao", sortingLayerName: lGuiRootMgr.mSortingLayerName);
            giftBagRoots.Add(tehuilibao);
            // The index suffix makes each card name unique, e.g. the first card gets _0 appended.
            // RefreshHandler uses that name as the card's red point node key.
            tehuilibao.gameObject.name = tehuilibao.gameObject.name + "_" + index++;
            tehuilibao.Get("btn_goumai").gameObject.SetActive(itemData.canBuy);
            tehuilibao.Get("btn_hui").gameObject.SetActive(!itemData.canBuy);

            for (int j = 0; j < itemData.backGiftConfigData.storeGiftContents.Count; j++)
            {
                var real = itemData.backGiftConfigData.storeGiftContents[j];
                // A card has three content slots, icon_1 to icon_3 and text_shuzi_1 to
                // text_shuzi_3. Contents beyond the third are skipped, and slots past the content
                // count keep their prefab values.
                if (j <= 2)
                {
                    (tehuilibao.Get("icon_" + (j + 1)) as LGuiImage).ImageName = real.picUrl;
                    (tehuilibao.Get("text_shuzi_" + (j + 1)) as LGuiText).Text = real.des;
                }
            }
            (tehuilibao.Get("text_libao1") as LGuiText).Text = (int)itemData.backGiftConfigData.price + "";
            (tehuilibao.Get("text_libao2") as LGuiText).Text = itemData.backGiftConfigData.desc;
            (tehuilibao.Get("text_wancheng_1") as LGuiImageNum).Text = itemData.backGiftConfigData.buyButton;
            (tehuilibao.Get("text_zhekou") as LGuiText).Text = itemData.backGiftConfigData.discount;
            (tehuilibao.Get("text_yuanjia") as LGuiText).Text = itemData.backGiftConfigData.originPrice;
            // The price label above casts price to int, dropping any fraction (4.99 shows 4). The
            // click passes the whole config entry so the handler can read the price and product
            // id.
            tehuilibao.Get("di_1").AddOnClick(OnBtnGetRewardClick
                ,itemData.backGiftConfigData
                ,BtnAnimType.ColorBlack
                ,ClickType.Open
                , SoundName.clickInterface);
            // Only the tween type is set here; OnShow plays it.
            tehuilibao.Get("di_1").SetTweenType(TweenType.ScaleLoop);
            rootDic.Add(itemData.backGiftConfigData.productId, tehuilibao);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        foreach (var item in giftBagRoots)
        {
            item.Get("di_1").PlayTween();
        }
    }

    public override void RefreshHandler(object data)
    {
        var refreshDatas = data as List<ComeBackGiftBagData>;
        // Entries whose productId has no card are ignored.
        foreach (var item in refreshDatas)
        {
            if (rootDic.TryGetValue(item.backGiftConfigData.productId,out var value))
            {
                value.Get("btn_goumai").gameObject.SetActive(item.canBuy);
                value.Get("btn_hui").gameObject.SetActive(!item.canBuy);
                // Each refresh rebinds the card's red point node to btn_goumai with
                // RedPointType.NULL.
                Singleton<RedPointManager>.instance.SetNodeUI("RedPointComeBackSystem",value.gameObject.name, value.Get("btn_goumai"), RedPointType.NULL);
            }
        }
    }

    public Action<int, string, string, string> OnBtnBuyClickCall;
    private void OnBtnGetRewardClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var data = Arguments as ComeBackGiftConfigData;
        // (int)data.price drops the fraction the same way the label does, and the currency
        // argument is always the literal cash.
        OnBtnBuyClickCall?.Invoke((int)data.price, data.productId, data.displayName, "cash");
    }
}

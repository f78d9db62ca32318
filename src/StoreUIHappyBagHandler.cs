/*
 * Builds the happy-bag store page from a CurStoreGiftData. The page has one featured gift-bag
 * panel, created once and reused, and a grid of coin-pack cells that is rebuilt on every
 * RefreshHandler call. RefreshHandler fills both, wires their buttons to OnGitfBagBuyClick,
 * OnBuyItemClick and OnTableIconClick, and arms the countdown by setting totalSecond. Update
 * compares totalSecond with GetGiftPassSecond to drive the countdown label and raise
 * LimitTimeGiftBagOver. Both buy handlers pass price, product id, display name and coin type to
 * itemBuyCall, while a cell click only moves the highlight tracked by curId. InitHandler must run
 * first, because it sets root and VContent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class StoreUIHappyBagHandler : UIHandlerBase
{
    private LGuiBase VContent;
    private LGuiBase icon_put_here;

    LGuiRootMgr root;
    public Action<int, string, string,string> itemBuyCall;
    public Action<string> avatarItemCall;
    public LGuiBase GridVScrollView_gift;
    public Func<int> GetGiftPassSecond;
    public Action LimitTimeGiftBagOver;

    List<ShopCommonData> shopCommons = new List<ShopCommonData>();
    Dictionary<string, ShopCommonData> shopCommonsDic = new Dictionary<string, ShopCommonData>();
    /// <summary>
    /// Maps each discount type to the name of its title node in the gift panel; RefreshHandler
    /// keeps only the matching title active.
    /// </summary>
    private Dictionary<StoreProxyBaseDataType, string> giftTypeDic;
    /// <summary>
    /// Reused buffer that GameUtility.CountDown writes the remaining time into on each Update, so
    /// no new builder is needed per call.
    /// </summary>
    StringBuilder stringBuilder;
    public StoreUIHappyBagHandler()
    {
        giftTypeDic = new Dictionary<StoreProxyBaseDataType, string>() { { StoreProxyBaseDataType.dailyDiscount, "Title_mrth" }, { StoreProxyBaseDataType.enjoyDiscount, "Title_cwth" }, { StoreProxyBaseDataType.limitTimeDiscount, "Title_xsth" } };
        this.stringBuilder = new StringBuilder();
    }


    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);
        root = lGuiRootMgr;
        GridVScrollView_gift = root.Get("GridVScrollView");
        VContent = root.Get("VContent");
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    public void OnDestroy()
    {
    }

    /// <summary>
    /// Countdown label of the gift panel, taken only when a current gift exists; Update checks it
    /// for null because it stays unset until then.
    /// </summary>
    private LGuiText Tx_daojishi;
    /// <summary>
    /// Remaining time is totalSecond minus the elapsed seconds from GetGiftPassSecond, so a limit
    /// of 3600 with 600 elapsed shows 3000. Nothing happens while totalSecond is -1 or no callback
    /// is set.
    /// </summary>
    void Update()
    {
        if (GetGiftPassSecond != null && totalSecond != -1)
        {
            int nowSecond = GetGiftPassSecond();
            if (nowSecond != -1 && totalSecond - nowSecond > 0)
            {
                GameUtility.CountDown(ref stringBuilder, totalSecond - nowSecond);
                if (Tx_daojishi != null)
                {
                    Tx_daojishi.Text = stringBuilder.ToString();
                }
            }
            else
            {
                if (Tx_daojishi != null)
                {
                    Tx_daojishi.gameObject.SetActive(false);
                }
                LimitTimeGiftBagOver?.Invoke();
            }
        }
    }

    /// <summary>
    /// Featured gift panel, created on the first RefreshHandler and reused by later refreshes.
    /// </summary>
    LGuiRootMgr libao;
    public override void OnShow()
    {
        base.OnShow();
        // Clearing curId makes the next cell click count as a new selection; only Pitch_on is
        // hidden here, and Icon_Pitch_on keeps its state.
        curId = "";
        foreach (ShopCommonData shopCommonData in shopCommons)
        {
            shopCommonData.shopCommon.Get("Pitch_on").gameObject.SetActive(false);
        }
    }

    void OnBuyItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        StoreCoinConfigData storeCoinConfigData = (StoreCoinConfigData)Arguments;
        itemBuyCall?.Invoke((int)storeCoinConfigData.price, storeCoinConfigData.productId, storeCoinConfigData.displayName,storeCoinConfigData.coinType);
    }
    void OnGitfBagBuyClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        StoreDiscountGiftData storeDiscountGiftData = (StoreDiscountGiftData)Arguments;
        itemBuyCall?.Invoke((int)storeDiscountGiftData.price, storeDiscountGiftData.productId, storeDiscountGiftData.displayName,storeDiscountGiftData.coinType);
    }

    /// <summary>
    /// Seconds the current gift lasts; -1 means there is no countdown and keeps Update idle.
    /// </summary>
    int totalSecond = -1;
    public override void RefreshHandler(object data)
    {
        // Reset first so that an earlier countdown stops when the new data has no time limit.
        totalSecond = -1;
        // Cells from the previous refresh are destroyed at once, so the grid holds only the new
        // data's cells.
        if (shopCommons.Count > 0)
        {
            foreach (ShopCommonData itemData in shopCommons)
            {
                GameObject.DestroyImmediate(itemData.shopCommon.gameObject);
            }
                
            shopCommons.Clear();
        }
        CurStoreGiftData curStoreGiftData = data as CurStoreGiftData;
        if (libao == null)
        {
            // Parented to the root's own LGuiBase rather than VContent and never added to
            // shopCommons, so the cell teardown above leaves it intact.
            libao = LGuiGlobal.Mgr.CreateModule(root.GetComponent<LGuiBase>(), "Shop_Common_libaoNew", 0, root.mSortingLayerName);
        }
        if (curStoreGiftData.curStoreGift != null)
        {
            libao.Get("content").gameObject.SetActive(true);
            libao.Get("Tx_shouwan").gameObject.SetActive(false);
            foreach (var item in giftTypeDic)
            {
                // Only the title whose type equals the gift's dataType stays active.
                libao.Get(item.Value).gameObject.SetActive(item.Key == curStoreGiftData.curStoreGift.dataType);
            }
            // Count and picture come from the first content item only, so the list must hold at
            // least one entry.
            List<StoreGiftContentItem> storeGiftContentItems = curStoreGiftData.curStoreGift.storeGiftContent.storeGiftContentItems;
            (libao.Get("Tx_jinbishu") as LGuiImageNum).Text = storeGiftContentItems[0].count.ToString();
            (libao.Get("Role_image") as LGuiImage).ImageName = storeGiftContentItems[0].picUrl.ToString();
            (libao.Get("tx_youhui") as LGuiText).Text = curStoreGiftData.curStoreGift.tag;
            (libao.Get("Tx_yuanjia") as LGuiText).Text = curStoreGiftData.curStoreGift.originPrice;
            (libao.Get("Tx_Assets_Shop_goumai") as LGuiImageNum).Text = curStoreGiftData.curStoreGift.BuyButton;
            libao.Get("btn_Assets_Shop").AddOnClick(OnGitfBagBuyClick, curStoreGiftData.curStoreGift, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
            Tx_daojishi = libao.Get("Tx_daojishi") as LGuiText;
            // A limitTime of -1 marks a gift with no time limit: the label is hidden and
            // totalSecond stays -1.
            if (curStoreGiftData.curStoreGift.limitTime == -1)
            {
                Tx_daojishi.gameObject.SetActive(false);
            }
            else
            {
                totalSecond = curStoreGiftData.curStoreGift.limitTime;
                Tx_daojishi.gameObject.SetActive(true);
            }
        }
        else
        {
            // With no current gift, the daily title is shown with the Tx_shouwan notice and the
            // content, including its buy button, is hidden.
            foreach (var item in giftTypeDic)
            {
                libao.Get(item.Value).gameObject.SetActive(item.Key == StoreProxyBaseDataType.dailyDiscount);
            }
            libao.Get("Tx_shouwan").gameObject.SetActive(true);
            libao.Get("content").gameObject.SetActive(false);
        }
        // The first six cells fit inside the base height of 600 (see the resize below).
        int nullcount = 6;
        float height = 600f;
        foreach (StoreCoinConfigData item in curStoreGiftData.storeCoinConfigDatas)
        {
            var shopCommon = LGuiGlobal.Mgr.CreateModule(VContent, "Shop_Common", 0, root.mSortingLayerName);
            shopCommons.Add(new ShopCommonData { shopCommon = shopCommon, itemId = item.productId });
            (shopCommon.Get("Icon_Assets_Shop") as LGuiImage).ImageName = item.pic;
            (shopCommon.Get("Icon_Assets_Shop") as LGuiImage).SizeDelta = item.size;
            (shopCommon.Get("Title_Assets_Shop") as LGuiText).Text = item.title;
            (shopCommon.Get("jiangquan") as LGuiImage).ImageName = item.tagPicUrl;
            shopCommon.Get("Shop_Common").AddOnClick(OnTableIconClick, item.productId, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
            shopCommon.Get("Tx_Show").gameObject.SetActive(false);
            // Nothing is set on the button or tip of a cell that can't be bought, so those parts
            // keep the prefab's default state.
            if (item.canBuy)
            {
                shopCommon.Get("btn_Assets_Shop").gameObject.SetActive(true);
                shopCommon.Get("btn_Assets_Shop").AddOnClick(OnBuyItemClick, item, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
                shopCommon.Get("Tx_Buy").gameObject.SetActive(true);
                (shopCommon.Get("Tx_Buy") as LGuiImageNum).Text = item.priceDiamond.ToString();
                (shopCommon.Get("Icon_Buy") as LGuiImage).ImageName = "zuanshi";
                shopCommon.Get("di_Tips").gameObject.SetActive(false);
            }
            shopCommon.Get("Pitch_on").gameObject.SetActive(item.itemId == curId);
            shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(item.itemId == curId);
            shopCommon.Get("Tx_Assets_Shop_goumai").gameObject.SetActive(false);
            shopCommon.Get("di_Buff").gameObject.SetActive(false);
            shopCommon.Get("Lable").gameObject.SetActive(false);
        }
        var height2 = VContent.GetComponent<GridLayoutGroup>().cellSize.y;
        // VContent grows only beyond six cells, at three cells per row. For example, 10 cells with
        // a cell height of 200 give ceil(4 / 3) = 2 rows, so the height becomes 2 × 200 + 600 =
        // 1000. With six or fewer cells the height is left as it was.
        if (curStoreGiftData.storeCoinConfigDatas.Count - nullcount >= 1)
        {
            VContent.GetComponent<RectTransform>().sizeDelta = new Vector2(VContent.GetComponent<RectTransform>().sizeDelta.x, Mathf.CeilToInt((float)(curStoreGiftData.storeCoinConfigDatas.Count - nullcount) / 3) * height2 + height);
        }
        
    }
string curId;
    /// <summary>
    /// Highlights the clicked cell by product id and clears every other cell; a click on the
    /// already selected cell does nothing.
    /// </summary>
    void OnTableIconClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var item = (string)Arguments;
        if (curId != item)
        {
            curId = item;
            foreach (ShopCommonData shopCommonData in shopCommons)
            {
                shopCommonData.shopCommon.Get("Pitch_on").gameObject.SetActive(shopCommonData.itemId == curId);
                shopCommonData.shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(shopCommonData.itemId == curId);
            }
        }
    }

    /// <summary>
    /// Links a created cell to the product id used for highlight matching.
    /// </summary>
    private class ShopCommonData
    {
        public LGuiRootMgr shopCommon;
        public string itemId;
    }
    private class ItemData
    {
        public string proID;
        public string itemId;
    }
}

/*
 * Builds the store's grid of purchasable background entries, tracks which entry is selected, and
 * turns an entry into the data the buy window shows. RefreshHandler destroys the previous rows and
 * creates one module per config entry, with its click handlers bound to that entry, then resizes
 * the content area. Clicking a row or its buy button updates the shared selected id and
 * re-highlights every row. Through RefreshBuyWindow it passes a ToggleRefreshData to whoever
 * subscribed to OnRefreshBuyWindowCall. InitHandler must run before RefreshHandler, because it
 * resolves VContent from the root.
 */
using LGui;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreUIBGHandler : UIHandlerBase
{
    /// <summary>
    /// Parent that receives one "Shop_Common" module per entry; its GridLayoutGroup cell height is
    /// also used to size it at the end of RefreshHandler.
    /// </summary>
    private LGuiBase VContent;

    private LGuiRootMgr root;
    /// <summary>
    /// Placeholder module shown when there are no entries; it is created on first need and then
    /// only toggled.
    /// </summary>
    private LGuiRootMgr empty;

    /// <summary>
    /// Item id of the selected entry; each row's highlight is on exactly when its itemId equals
    /// this, and it is kept across RefreshHandler calls so a rebuilt grid keeps the selection.
    /// </summary>
    private string curId;

    private string selectDays;


    public Action<string> OnBGIconClickCall;
    public Action<StoreBuyUI.ToggleRefreshData> OnRefreshBuyWindowCall;
    public Action OnBuyItemClickCall;


    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);
        root = lGuiRootMgr;
        VContent = root.Get("VContent");
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    public override void OnShow()
    {
        base.OnShow();
    }


    
    /// <summary>
    /// Converts one background config into buy-window data: each content item becomes one toggle
    /// option, all sharing the config's itemId, with buyPrice starting equal to presentPrice. For
    /// example, a config with 7-day and 30-day content items yields two toggles in that order.
    /// </summary>
    private void RefreshBuyWindow(StoreBGConfigData storeBGData)
    {
        List<StoreBuyUI.ToggleDaysData> toggleDaysDatas = new List<StoreBuyUI.ToggleDaysData>();

        foreach (var storeTableContentItem in storeBGData.storeBGContent.storeBGContentItems)
        {
            StoreBuyUI.ToggleDaysData toggleDaysData = new StoreBuyUI.ToggleDaysData();
            toggleDaysData.SelectDay = storeTableContentItem.days;
            toggleDaysData.presentPrice = storeTableContentItem.presentPrice;
            toggleDaysData.buyPrice = toggleDaysData.presentPrice;
            toggleDaysData.originPrice = storeTableContentItem.originPrice;
            toggleDaysData.productId = storeTableContentItem.productId;
            toggleDaysData.itemId = storeBGData.itemId;
            toggleDaysData.displayName = storeTableContentItem.displayName;
            toggleDaysData.coinType = storeTableContentItem.coinType;
            toggleDaysDatas.Add(toggleDaysData);
        }
        StoreBuyUI.ToggleRefreshData toggleRefreshData = new StoreBuyUI.ToggleRefreshData()
        {
            pic = storeBGData.pic,
            tagPicUrl = storeBGData.tagPicUrl,
            title = storeBGData.storeBGContent.title,
            des = storeBGData.storeBGContent.des,
            toggleDaysData = toggleDaysDatas,
            
        };

        OnRefreshBuyWindowCall?.Invoke(toggleRefreshData);
    }

    /// <summary>
    /// Arguments is the StoreBGConfigData bound to the buy button in RefreshHandler; the entry is
    /// selected first, then the buy window is opened and filled.
    /// </summary>
    private void OnBuyItemClick(LGuiBase ReceiveObj, object Arguments, object backArg = null)
    {
        StoreBGConfigData storeBGData = Arguments as StoreBGConfigData;
        RefreshBGState(storeBGData);
        OnBuyItemClickCall();
        RefreshBuyWindow(storeBGData);
    }


    /// <summary>
    /// Does nothing when the entry is already selected; otherwise it stores the new id, pushes its
    /// buy data and updates the highlight on every existing row.
    /// </summary>
    private void RefreshBGState(StoreBGConfigData storeBGData)
    {
        if (curId != storeBGData.itemId)
        {
            curId = storeBGData.itemId;
            RefreshBuyWindow(storeBGData);
            foreach (var item in shopCommons)
            {
                item.shopCommon.Get("Pitch_on").gameObject.SetActive(item.itemId == curId);
                item.shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(item.itemId == curId);
            }
        }
    }


    /// <summary>
    /// Pairs a created row module with the item id it shows, so selection changes can find and
    /// re-highlight rows without reading the config again.
    /// </summary>
    class ShopCommonData
    {
        public LGuiRootMgr shopCommon;
        public string itemId;
    }

    List<ShopCommonData> shopCommons = new List<ShopCommonData>();

    /// <summary>
    /// The selection update runs only when a different entry is clicked, but the icon callback and
    /// the analytics report (event code 22009 with the item id) run on every click.
    /// </summary>
    private void OnTableIconClick(LGuiBase ReceiveObj, object Arguments, object backArg = null)
    {
        StoreBGConfigData storeBGData = Arguments as StoreBGConfigData;
        if (curId != storeBGData.itemId)
        {
            curId = storeBGData.itemId;
            RefreshBuyWindow(storeBGData);
            foreach (var item in shopCommons)
            {
                item.shopCommon.Get("Pitch_on").gameObject.SetActive(item.itemId == curId);
                item.shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(item.itemId == curId);
            }
        }
        OnBGIconClickCall?.Invoke(storeBGData.itemId);

        MonoSingleton<TalnotiaSDK>.Instance.BIReport(22009.ToString(),new List<string> { storeBGData.itemId });
    }
   
    /// <summary>
    /// Rebuilds the grid from a List&lt;StoreBGConfigData&gt;; the old row objects are destroyed
    /// immediately so they are gone before the new ones are added to VContent.
    /// </summary>
    public override void RefreshHandler(object data)
    {
        if (shopCommons.Count > 0)
        {
            foreach (var item in shopCommons)
            {
                GameObject.DestroyImmediate(item.shopCommon.gameObject);
            }
            shopCommons.Clear();
        }
        var datas = data as List<StoreBGConfigData>;
        // A null or empty list shows the placeholder under "GridVScrollView" and returns without
        // creating rows or resizing.
        if (data == null || datas.Count == 0)
        {
            if (empty == null)
            {
                empty = LGuiGlobal.Mgr.CreateModule(root.Get("GridVScrollView"), "M_Nothing", sortingLayerName: root.mSortingLayerName);
            }
            empty.gameObject.SetActive(true);
            return;
        }
        else
        {
            if (empty != null) empty.gameObject.SetActive(false);
        }

        int offsetNum = 6;
        float offsetY = 600;

        shopCommons.Clear();
        foreach (var item in datas)
        {
            var shopCommonData = LGuiGlobal.Mgr.CreateModule(VContent, "Shop_Common", sortingLayerName: root.mSortingLayerName);
            shopCommons.Add(new ShopCommonData() { shopCommon = shopCommonData, itemId = item.itemId });

            (shopCommonData.Get("Icon_Assets_Shop") as LGuiImage).ImageName = item.pic;
            (shopCommonData.Get("Title_Assets_Shop") as LGuiText).Text = item.title;
            (shopCommonData.Get("jiangquan") as LGuiImage).ImageName = item.tagPicUrl;

            // Each row's click handler receives its own config object as Arguments, which is how
            // OnTableIconClick knows which entry was clicked.
            shopCommonData.Get("Shop_Common").AddOnClick(OnTableIconClick, item);


            shopCommonData.Get("Tx_Show").gameObject.SetActive(false);
            // Buyable entries show a buy button whose price is the presentPrice of the first
            // content item, so they need at least one content item; other entries show a tip with
            // the BuyButton text instead.
            if (item.canBuy)
            {
                shopCommonData.Get("btn_Assets_Shop").gameObject.SetActive(true);
                shopCommonData.Get("btn_Assets_Shop").AddOnClick(OnBuyItemClick, item);
                shopCommonData.Get("Tx_Buy").gameObject.SetActive(true);
                (shopCommonData.Get("Tx_Buy") as LGuiImageNum).Text = item.storeBGContent.storeBGContentItems[0].presentPrice.ToString();
                (shopCommonData.Get("Icon_Buy") as LGuiImage).ImageName = "jinbi";
                shopCommonData.Get("di_Tips").gameObject.SetActive(false);
            }
            else
            {
                shopCommonData.Get("btn_Assets_Shop").gameObject.SetActive(false);
                shopCommonData.Get("di_Tips").gameObject.SetActive(true);
                (shopCommonData.Get("Tx_Tips_1") as LGuiText).Text = item.BuyButton;
                shopCommonData.Get("Tx_Buy").gameObject.SetActive(false);
            }
            shopCommonData.Get("Pitch_on").gameObject.SetActive(item.itemId == curId);
            shopCommonData.Get("Icon_Pitch_on").gameObject.SetActive(item.itemId == curId);
            shopCommonData.Get("Tx_Assets_Shop_goumai").gameObject.SetActive(false);

            shopCommonData.Get("di_Buff").gameObject.SetActive(false);
            shopCommonData.Get("Lable").gameObject.SetActive(false);
        }

        // Height grows only past six entries: every started group of three further entries adds
        // one cell height on top of 600. For example, with 10 entries and cells 200 high, ceil(4 /
        // 3.0) = 2, giving 2 × 200 + 600 = 1000. With six or fewer entries the height is left
        // unchanged.
        var cellOffsetY = VContent.GetComponent<GridLayoutGroup>().cellSize.y;
        if (datas.Count - offsetNum >= 1)
        {
            VContent.GetComponent<RectTransform>().sizeDelta = new Vector2(VContent.GetComponent<RectTransform>().sizeDelta.x, Mathf.CeilToInt((datas.Count - offsetNum) / 3.0f) * cellOffsetY + offsetY);
        }
    }
}

/*
 * Lists store items as a grid of cells built from a dictionary of StoreItemData, or shows a shared
 * M_Nothing placeholder when there are none. A cell click selects the item through
 * RefreshItemState, which records curId, moves the highlight and sends the item to
 * OnRefreshBuyWindowCall. The buy button does the same and also raises OnBuyItemClickCall. OnShow
 * and OnHide both clear the highlights, and OnShow also resets the selection. InitHandler must run
 * before RefreshHandler so that root and VContent are set.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class StoreUIProHandler : UIHandlerBase
{
    private LGuiBase VContent;

    List<ShopCommonData> shopCommons = new List<ShopCommonData>();

    LGuiRootMgr root;
    public System.Action<string> itemBuyCall;
    /// <summary>
    /// Placeholder created the first time a refresh has no items; after that it is only shown or
    /// hidden.
    /// </summary>
    LGuiRootMgr empty;
    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);
        root = lGuiRootMgr;
        VContent = root.Get("VContent");
        
    }


    public override void OnHide()
    {
        base.OnHide();
        foreach (ShopCommonData shopCommonData in shopCommons)
        {
            shopCommonData.shopCommon.Get("Pitch_on").gameObject.SetActive(false);
            shopCommonData.shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(false);
        }
    }
    public override void OnShow()
    {
        base.OnShow();
        curId = "";
        foreach (ShopCommonData shopCommonData in shopCommons)
        {
            shopCommonData.shopCommon.Get("Pitch_on").gameObject.SetActive(false);
            shopCommonData.shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(false);
        }
    }
    public Action OnBuyItemClickCall;
    public Action<StoreItemData> OnRefreshBuyWindowCall;
    void RefreshBuyWindow(StoreItemData storeItemData)
    {
        OnRefreshBuyWindowCall?.Invoke(storeItemData);
    }
    /// <summary>
    /// If the click also changes the selection, OnRefreshBuyWindowCall fires twice: once inside
    /// RefreshItemState before OnBuyItemClickCall, and once after it. Otherwise only the second
    /// call runs.
    /// </summary>
    void OnBuyItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var curStoreItemData = (StoreItemData)Arguments;
        RefreshItemState(curStoreItemData);
        OnBuyItemClickCall?.Invoke();
        RefreshBuyWindow(curStoreItemData);
    }

    /// <summary>
    /// Acts only when the product id differs from curId, so repeated clicks on one item neither
    /// refresh the buy window nor touch the highlights.
    /// </summary>
    void RefreshItemState(StoreItemData storeItem)
    {
        if (curId != storeItem.productId)
        {
            curId = storeItem.productId;
            RefreshBuyWindow(storeItem);
            foreach (ShopCommonData shopCommonData in shopCommons)
            {
                shopCommonData.shopCommon.Get("Pitch_on").gameObject.SetActive(shopCommonData.itemId == curId);
                shopCommonData.shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(shopCommonData.itemId == curId);
            }
        }
    }
    public Action<string> OnProItemBuyClickCall;

    void OnIconClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var storeItemData = (StoreItemData)Arguments;
        RefreshItemState(storeItemData);
        // Sends the analytics event id as its numeric string with the product id as the only
        // parameter, on every icon click, whether or not the selection changed.
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BIEventIDConst.clickStatEventStoreSelectItemItemClick).ToString(), new List<string> { storeItemData.productId });
    }
    public override void RefreshHandler(object data)
    {
        // Old cells are destroyed before the empty check, so an empty refresh leaves only the
        // placeholder visible.
        if (shopCommons.Count > 0)
        {
            foreach (ShopCommonData shopCommon in shopCommons)
            {
                GameObject.DestroyImmediate(shopCommon.shopCommon.gameObject);
            }
            shopCommons.Clear();
        }
        var storeItems = data as Dictionary<string, StoreItemData>;
        // Null data or an empty dictionary shows the placeholder and stops before any cell is
        // built.
        if (data == null || storeItems.Count == 0)
        {
            if (empty == null)
            {
                empty = LGuiGlobal.Mgr.CreateModule(root.Get("GridVScrollView"), "M_Nothing", 0, root.mSortingLayerName);
            }
            empty.gameObject.SetActive(true);
            return;

        }
        else if (empty != null)
        {
            empty.gameObject.SetActive(false);
        }
		
        int nullcount = 6;
        float height = 600f;
        foreach (var storeItem in storeItems)
        {
            var shopCommon = LGuiGlobal.Mgr.CreateModule(VContent, "Shop_Common", 0, root.mSortingLayerName);
            shopCommons.Add(new ShopCommonData { shopCommon = shopCommon, itemId = storeItem.Value.productId });
            shopCommon.Get("Pitch_on").gameObject.SetActive(false);
            shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(false);
            shopCommon.Get("Tx_Show").gameObject.SetActive(false);
            (shopCommon.Get("Icon_Assets_Shop") as LGuiImage).ImageName = storeItem.Value.pic;
            (shopCommon.Get("Title_Assets_Shop") as LGuiText).Text = storeItem.Value.title;
            // Icon size and diamond price come from the first content item. A zero size, the
            // Vector2 default, leaves the prefab's icon size in place.
            var size = storeItem.Value.storeItemContent.storeItemContentItems[0].size;
            if (size != default(Vector2))
            {
                shopCommon.Get("Icon_Assets_Shop").SizeDelta = size;
            }
            (shopCommon.Get("jiangquan") as LGuiImage).ImageName = storeItem.Value.tagPicUrl;
            shopCommon.Get("Shop_Common").AddOnClick(OnIconClick, storeItem.Value, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
            // Buyable items get an active buy button showing the diamond price; others hide the
            // button and show their BuyButton text in the tip instead.
            if (storeItem.Value.canBuy)
            {
                shopCommon.Get("btn_Assets_Shop").gameObject.SetActive(true);
                shopCommon.Get("btn_Assets_Shop").AddOnClick(OnBuyItemClick, storeItem.Value, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
                shopCommon.Get("Tx_Assets_Shop_goumai").gameObject.SetActive(false);
                shopCommon.Get("Tx_Buy").gameObject.SetActive(true);
                (shopCommon.Get("Tx_Buy") as LGuiImageNum).Text = storeItem.Value.storeItemContent.storeItemContentItems[0].priceDiamond.ToString();
                shopCommon.Get("di_Tips").gameObject.SetActive(false);
            }
            else
            {
                shopCommon.Get("btn_Assets_Shop").gameObject.SetActive(false);
                shopCommon.Get("di_Tips").gameObject.SetActive(true);
                (shopCommon.Get("Tx_Tips_1") as LGuiText).Text = storeItem.Value.BuyButton;
                shopCommon.Get("Tx_Buy").gameObject.SetActive(false);

            }
            shopCommon.Get("di_Buff").gameObject.SetActive(false);
            shopCommon.Get("Lable").gameObject.SetActive(false);
        }
        var height2 = VContent.GetComponent<GridLayoutGroup>().cellSize.y;
        // Beyond six items, ceil((count - 6) / 3) rows of cell height are added to the 600 base,
        // so 7 items add one row.
        if (storeItems.Count - nullcount >= 1)
        {
            VContent.GetComponent<RectTransform>().sizeDelta = new Vector2(VContent.GetComponent<RectTransform>().sizeDelta.x, Mathf.CeilToInt((float)(storeItems.Count - nullcount) / 3) * height2 + height);
        }
        
    }
    /// <summary>
    /// Product id of the selected cell; it is empty after OnShow and null before the first
    /// selection.
    /// </summary>
    string curId;
    private class ShopCommonData
    {
        public LGuiRootMgr shopCommon;
        public string itemId;
    }
}

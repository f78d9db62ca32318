/*
 * Lists suits as grid cells built from a dictionary of StoreSuitData, or shows a shared M_Nothing
 * placeholder when the dictionary is empty. Picking a different suit sets curAvatarId, notifies
 * OnChangeAvatarItemClick, moves the highlight and sends the suit's duration options to
 * OnRefreshBuyWindowCall as a ToggleRefreshData. The buy button raises OnBuyItemClickCall and then
 * sends the same buy-window data without changing the selection. Cells are matched to the
 * selection by itemId, so a suit held in curAvatarId is highlighted again after a refresh, while
 * OnShow resets it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class StoreUISuitHandler : UIHandlerBase
{
    private LGuiBase VContent;

    List<ShopCommonData> shopCommons = new List<ShopCommonData>();

    LGuiRootMgr root;
    public System.Action<string> itemBuyCall;
    public System.Action<string> OnChangeAvatarItemClick;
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
    }

    /// <summary>
    /// Item id of the selected suit. It survives RefreshHandler, which highlights the matching cell
    /// again, and OnShow clears it.
    /// </summary>
    string curAvatarId;
    public override void OnShow()
    {
        base.OnShow();
        curAvatarId = "";
        foreach (ShopCommonData shopCommonData in shopCommons)
        {
            shopCommonData.shopCommon.Get("Pitch_on").gameObject.SetActive(false);
            shopCommonData.shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(false);
        }
    }
    string selectDays;
    public Action<StoreBuyUI.ToggleRefreshData> OnRefreshBuyWindowCall;
    /// <summary>
    /// Builds one ToggleDaysData per duration entry, in the content list's order. buyPrice starts
    /// equal to presentPrice, and the title and description come from the suit content rather than
    /// the cell.
    /// </summary>
    void RefreshBuyWindow(StoreSuitData storeSuitData)
    {
        List<StoreBuyUI.ToggleDaysData> toggleDaysDatas = new List<StoreBuyUI.ToggleDaysData>();
        foreach (StoreSuitContentItem item in storeSuitData.storeSuitContent.storeSuitContentItems)
        {
            StoreBuyUI.ToggleDaysData toggleDaysData = new StoreBuyUI.ToggleDaysData();
            toggleDaysData.SelectDay = item.days;
            toggleDaysData.presentPrice = item.presentPrice;
            toggleDaysData.buyPrice = toggleDaysData.presentPrice;
            toggleDaysData.originPrice = item.originPrice;
            toggleDaysData.productId = item.productId;
            toggleDaysData.displayName = item.displayName;
            toggleDaysData.coinType = item.coinType;
            toggleDaysDatas.Add(toggleDaysData);
        }
        OnRefreshBuyWindowCall?.Invoke(new StoreBuyUI.ToggleRefreshData { pic = storeSuitData.pic, tagPicUrl = storeSuitData.tagPicUrl, title = storeSuitData.storeSuitContent.title, des = storeSuitData.storeSuitContent.des, toggleDaysData = toggleDaysDatas });
    }
    public Action OnBuyItemClickCall;
    /// <summary>
    /// OnBuyItemClickCall runs before the buy-window data is sent; the clicked suit is not selected
    /// or highlighted.
    /// </summary>
    void OnBuyItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBuyItemClickCall.Invoke();
        var storeSuitData = (StoreSuitData)Arguments;
        RefreshBuyWindow(storeSuitData);
    }

    void OnAvatarIconClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var storeSuitData = (StoreSuitData)Arguments;
        // The avatar change, buy-window refresh and highlight update run only when a different
        // suit is picked, but the analytics report below is sent on every click.
        if (curAvatarId != storeSuitData.itemId)
        {
            curAvatarId = storeSuitData.itemId;
            OnChangeAvatarItemClick?.Invoke(curAvatarId);
            RefreshBuyWindow(storeSuitData);
            foreach (ShopCommonData shopCommonData in shopCommons)
            {
                shopCommonData.shopCommon.Get("Pitch_on").gameObject.SetActive(shopCommonData.itemId == curAvatarId);
                shopCommonData.shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(shopCommonData.itemId == curAvatarId);
            }
        }
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BIEventIDConst.clickStatEventStoreSelectSuitItemClick).ToString(), new List<string> { storeSuitData.productId });
    }

    public override void RefreshHandler(object data)
    {
        if (shopCommons.Count > 0)
        {
            foreach (ShopCommonData shopCommon in shopCommons)
            {
                GameObject.DestroyImmediate(shopCommon.shopCommon.gameObject);
            }
            shopCommons.Clear();
        }
        // Null data or an empty dictionary shows the placeholder and returns after the old cells
        // are already gone.
        var storeAvatars = data as Dictionary<string, StoreSuitData>;
        if (data == null || storeAvatars.Count == 0)
        {
            if (empty == null)
            {
                // The placeholder is parented to GridVScrollView rather than VContent and is not
                // kept in shopCommons, so the cell teardown never destroys it.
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
        shopCommons.Clear();
        foreach (var storeAvatar in storeAvatars)
        {
            var shopCommon = LGuiGlobal.Mgr.CreateModule(VContent, "Shop_Common", 0, root.mSortingLayerName);
            shopCommons.Add(new ShopCommonData { shopCommon = shopCommon, itemId = storeAvatar.Value.itemId });
            (shopCommon.Get("Icon_Assets_Shop") as LGuiImage).ImageName = storeAvatar.Value.pic;
            (shopCommon.Get("Title_Assets_Shop") as LGuiText).Text = storeAvatar.Value.title;
            (shopCommon.Get("jiangquan") as LGuiImage).ImageName = storeAvatar.Value.tagPicUrl;
            shopCommon.Get("Tx_Show").gameObject.SetActive(false);
            shopCommon.Get("Shop_Common").AddOnClick(OnAvatarIconClick, storeAvatar.Value, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
            // Buyable suits show the buy button labelled with BuyButton; the others hide the
            // button and put the same text in the tip.
            if (storeAvatar.Value.canBuy)
            {
                shopCommon.Get("btn_Assets_Shop").gameObject.SetActive(true);
                shopCommon.Get("btn_Assets_Shop").AddOnClick(OnBuyItemClick, storeAvatar.Value, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
                (shopCommon.Get("Tx_Assets_Shop_goumai") as LGuiImageNum).Text = storeAvatar.Value.BuyButton;
                shopCommon.Get("di_Tips").gameObject.SetActive(false);
            }
            else
            {
                shopCommon.Get("di_Tips").gameObject.SetActive(true);
                shopCommon.Get("btn_Assets_Shop").gameObject.SetActive(false);
                (shopCommon.Get("Tx_Tips_1") as LGuiText).Text = storeAvatar.Value.BuyButton;
            }
            // Restores the highlight for a suit that was still selected before the refresh.
            shopCommon.Get("Pitch_on").gameObject.SetActive(storeAvatar.Value.itemId == curAvatarId);
            shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(storeAvatar.Value.itemId == curAvatarId);

            shopCommon.Get("di_Buff").gameObject.SetActive(false);
            // Tx_Buy is hidden for every suit.
            shopCommon.Get("Tx_Buy").gameObject.SetActive(false);
            shopCommon.Get("Lable").gameObject.SetActive(false);
        }
        var height2 = VContent.GetComponent<GridLayoutGroup>().cellSize.y;
        // VContent grows past six suits by one cell height per started row of three. For example,
        // 13 suits give ceil(7 / 3) = 3 extra rows on top of the 600 base.
        if (storeAvatars.Count - nullcount >= 1)
        {
            VContent.GetComponent<RectTransform>().sizeDelta = new Vector2(VContent.GetComponent<RectTransform>().sizeDelta.x, Mathf.CeilToInt((float)(storeAvatars.Count - nullcount) / 3) * height2 + height);
        }
        
    }

    /// <summary>
    /// Pairs a cell with its suit's item id, which selection compares against curAvatarId.
    /// </summary>
    private class ShopCommonData
    {
        public LGuiRootMgr shopCommon;
        public string itemId;
    }
}

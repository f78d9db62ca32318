/*
 * Builds a grid of purchasable item cards from a dictionary of store entries, with one card per
 * configured item. Each card has a go-to-store button and a new-item badge. InitData destroys the
 * previous cards and rebuilds them, recording each card with its item id in shopCommonDatas.
 * RefreshHandler then swaps the buy button for an owned-count label on every card whose id appears
 * in the bag list. OnIconClick and OnShow share curId and the two highlight children, so at most
 * one card is selected. InitHandler must run first, because it resolves the content container and
 * the empty tip that the other methods use.
 */
using System;
using System.Collections.Generic;
using LGui;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 背包称号
/// </summary>
public class BagUIItemHandler : UIHandlerBase
{
    /// <summary>
    /// Pairs a created card with the item id string it shows, so later refreshes and clicks can
    /// find the card for a given id.
    /// </summary>
    class ShopCommonData
    {
        public LGuiRootMgr shopCommon;
        public string itemId;
    }

    private LGuiRootMgr root;

    private LGuiBase VContent_2;

    /// <summary>
    /// Remembered so OnShow can restore the empty tip, because InitData only toggles the tip while
    /// the handler's object is active.
    /// </summary>
    private bool isEmpty;

    /// <summary>
    /// Id of the highlighted card; OnShow sets it to an empty string, meaning no card is selected.
    /// </summary>
    private string curId;

    private List<ShopCommonData> shopCommonDatas = new List<ShopCommonData>();

    private LGuiRootMgr empty;

    public LGuiBase emptyTips;

    /// <summary>
    /// Invoked by every card's go-to-store button; the handler does nothing else on that click.
    /// </summary>
    public Action OnBtnJumpToStoreItemClickCall;

    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);
        root = lGuiRootMgr;
        VContent_2 = root.Get("VContent_2");
        emptyTips = lGuiRootMgr.Get("di_Empty");
        emptyTips.gameObject.SetActive(false);
    }

    public void InitData(object data)
    {
        // Old badge nodes and cards are dropped before rebuilding, so repeated calls do not pile
        // up duplicate cards.
        tabIcon.Clear();
        if (shopCommonDatas.Count > 0)
        {
            foreach (ShopCommonData icon in shopCommonDatas)
            {
                GameObject.DestroyImmediate(icon.shopCommon.gameObject);
            }
            shopCommonDatas.Clear();
        }

        var maxShowEquip = 6;
        var itemSpaceHeight = 600f;
        // Expects a dictionary of store entries; null or an empty dictionary shows the empty tip
        // and builds no cards.
        var itemData = data as Dictionary<string, StoreItemData>;
        if (data == null || itemData.Count == 0)
        {
            isEmpty = true;
            if (gameObject.activeSelf)
            {
                emptyTips.gameObject.SetActive(true);
            }
            return;
        }
        isEmpty = false;
        if (gameObject.activeSelf)
        {
            emptyTips.gameObject.SetActive(false);
        }
        Dictionary<string, ItemConfig> itemConfigList = new Dictionary<string, ItemConfig>();
        foreach (var item in itemData)
        {
            // Configs are keyed by item id, so two store entries for the same item collapse into
            // one card; ids missing from the config table are logged and skipped.
            if (GameConstDataMgr.itemConfig.ContainsKey(item.Value.itemId))
            {
                itemConfigList[item.Value.itemId] = GameConstDataMgr.itemConfig[item.Value.itemId];
                // The icon size comes from the first content item of the store entry and is
                // written onto the config object held in GameConstDataMgr.itemConfig.
                itemConfigList[item.Value.itemId].size = item.Value.storeItemContent.storeItemContentItems[0].size;
            }
            else
            {
                Debug.LogError("item do not contain " + item.Value.itemId);
            }
        }


        foreach (var item in itemConfigList)
        {
            var config = item.Value;
            var module0 = LGuiGlobal.Mgr.CreateModule(VContent_2, "Shop_Common", 0, root.mSortingLayerName);
            shopCommonDatas.Add(new ShopCommonData { shopCommon = module0,itemId = config.itemId });
            // A zero size keeps the prefab's own icon size.
            if (item.Value.size != Vector2.zero)
            {
                module0.Get("Icon_Assets_Shop").SizeDelta = item.Value.size;
            }
            module0.Get("btn_Assets_Shop").gameObject.SetActive(true);
            module0.Get("btn_Assets_Shop").AddOnClick(OnBtnJumpToStoreItemClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            (module0.Get("Tx_Assets_Shop_goumai") as LGuiImageNum).Text = "前往购买";
            (module0.Get("Icon_Assets_Shop") as LGuiImage).ImageName = config.picUrl;
            (module0.Get("Title_Assets_Shop") as LGuiText).Text = config.itemName;
            module0.Get("jiangquan").gameObject.SetActive(false);
            module0.Get("Pitch_on").gameObject.SetActive(false);
            module0.Get("Icon_Pitch_on").gameObject.SetActive(false);
            // The card body passes its item id to OnIconClick, which uses it to pick the one card
            // to highlight.
            module0.Get("Shop_Common").AddOnClick(OnIconClick, config.itemId, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
            module0.Get("di_Buff").gameObject.SetActive(false);
            module0.Get("Tx_Buy").gameObject.SetActive(false);
            module0.Get("di_Tips").gameObject.SetActive(false);
            module0.Get("Lable").gameObject.SetActive(false);

            LGuiBase m_Tab = module0.Get("Shop_Common");
            LGuiRootMgr tabIconNode = LGuiGlobal.Mgr.CreateModule(m_Tab, "M_Tab_new", 0, "");
            // The number after the colon decides whether the new badge shows; for example,
            // "item:4601" gives 4601, which is then looked up in newItemListConfig.
            var itId = int.Parse(config.itemId.Split(':')[1]);
            if (GameConstDataMgr.newItemListConfig.Contains(itId))
                tabIconNode.gameObject.SetActive(true);
            else
                tabIconNode.gameObject.SetActive(false);
            // Places the badge at 40% of the card's width and height, measured from the card's
            // anchor.
            tabIconNode.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_Tab.SizeDelta.x / 2.5f, m_Tab.SizeDelta.y / 2.5f);
            tabIcon.Add(tabIconNode);
        }

        var itemSize = VContent_2.GetComponent<GridLayoutGroup>().cellSize.y;
        // Up to six cards fit in the default height. Past that, the container grows by one cell
        // height per started row of three on top of a 600 base. For example, 10 items give
        // ceil(4/3) = 2 rows, so the height is 2 × cellSize.y + 600.
        if (itemConfigList.Count - maxShowEquip >= 1)
            VContent_2.GetComponent<RectTransform>().sizeDelta = new Vector2(VContent_2.GetComponent<RectTransform>().sizeDelta.x, Mathf.CeilToInt((itemConfigList.Count - maxShowEquip) / 3f) * itemSize + itemSpaceHeight);

    }
    
    public override void OnShow()
    {
        base.OnShow();
        // Clears the selection on every show, so no card stays highlighted from an earlier visit.
        curId = "";
        foreach (var equip in shopCommonDatas)
        {
            equip.shopCommon.Get("Pitch_on").gameObject.SetActive(false);
            equip.shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(false);
        }
        emptyTips.gameObject.SetActive(isEmpty);
    }

    public override void RefreshHandler(object data)
    {
        var datas = data as List<BagDetail>;

        // For each card, searches the bag list for an entry whose "item:" + itemKindId equals the
        // card's id; for example, kind 4601 matches "item:4601".
        foreach (var shopCommon in shopCommonDatas)
        {
            BagDetail bagData = null;
            foreach (var d in datas)
            {
                if ("item:" + d.itemKindId == shopCommon.itemId)
                {
                    bagData = d;
                    break;
                }
            }
            if (bagData == null)
            {
                // No matching bag entry: show the purchase button and hide the owned-count label.
                shopCommon.shopCommon.Get("btn_Assets_Shop").gameObject.SetActive(true);
                shopCommon.shopCommon.Get("Tx_Show").gameObject.SetActive(false);
            }
            else
            {
                shopCommon.shopCommon.Get("btn_Assets_Shop").gameObject.SetActive(false);
                // Owned: hide the purchase button and show the count taken from the matching bag
                // entry.
                shopCommon.shopCommon.Get("Tx_Show").gameObject.SetActive(true);
                (shopCommon.shopCommon.Get("Tx_Show") as LGuiText).Text = "已拥有：" + bagData.itemNum + "张";
            }

        }
    }

    private void OnBtnJumpToStoreItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnJumpToStoreItemClickCall?.Invoke();
    }

    private void OnIconClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var itemId = (string)Arguments;
        // Clicking the card that is already selected changes nothing. Any other id turns on both
        // highlight children for that card and turns them off on all the rest.
        if (curId != itemId)
        {
            curId = itemId;
            foreach (var equip in shopCommonDatas)
            {
                if (equip.itemId == curId)
                {
                    equip.shopCommon.Get("Pitch_on").gameObject.SetActive(true);
                    equip.shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(true);
                }
                else
                {
                    equip.shopCommon.Get("Pitch_on").gameObject.SetActive(false);
                    equip.shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(false);
                }
            }
        }

    }
}

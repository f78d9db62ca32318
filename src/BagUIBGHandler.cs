/*
 * Builds and refreshes a grid of owned background items under VContent_4. RefreshHandler unpacks a
 * BagBGData payload and InitBag rebuilds the grid: it skips expired items, marks the worn item,
 * shows the remaining time and resizes the content height. shopCommonDatas keeps every created
 * cell with its item kind id as a string, and OnBtnDetail and RefreshWearBG walk that list to move
 * the highlight. isEmpty remembers whether the last list was empty so OnShow can show the empty
 * tip. InitHandler must run first because it looks up VContent_4 and emptyTips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 头像框UIHandler
/// </summary>
public class BagUIBGHandler : UIHandlerBase
{
    /// <summary>
    /// Grid parent that InitBag empties and refills with one Shop_Common module per shown item; its
    /// GridLayoutGroup cell height drives the resize at the end of InitBag.
    /// </summary>
    LGui.LGuiBase VContent_4 = null;
    public LGui.LGuiBase emptyTips = null;
    /// <summary>
    /// Invoked by OnBtnDetail with the clicked cell's BtnDetailArguments, after the highlight has
    /// moved.
    /// </summary>
    public Action<object> OnBtnDetailCall = null;

    public class BagBGData
    {
        public List<BagDetail> curItemList;
        public WearingBGData wearingBGData;
        /// <summary>
        /// Server time compared with each item's time; the difference is divided by 3600 to get
        /// hours, so both are treated as seconds.
        /// </summary>
        public int curSvrTime;
    }

    private LGui.LGuiRootMgr lGuiRootMgr = null;

    /// <summary>
    /// Set by InitBag and reapplied in OnShow, because InitBag only toggles emptyTips while the
    /// handler's object is active.
    /// </summary>
    private bool isEmpty = false;

    public override void InitHandler(LGui.LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);
        this.lGuiRootMgr = lGuiRootMgr;
        VContent_4 = lGuiRootMgr.Get("VContent_4");
        emptyTips = lGuiRootMgr.Get("di_Empty");
        emptyTips.gameObject.SetActive(false);
    }

    public override void RefreshHandler(object data)
    {
        // A payload of any other type yields null here, and the next line then throws.
        BagBGData curData = data as BagBGData;
        InitBag(curData.curItemList, curData.wearingBGData, curData.curSvrTime);
    }

    void InitBag(List<BagDetail> curItemList, WearingBGData wearingBGData, int curSvrTime)
    {
        // Clearing the cells and shopCommonDatas together restarts positions at 0, which keeps
        // Arg.index in line with shopCommonDatas.
        VContent_4.DestroyChildren();
        shopCommonDatas.Clear();
        tabIcon.Clear();
        if (curItemList.Count > 0)
        {
            isEmpty = false;
            if (gameObject.activeSelf)
                emptyTips.gameObject.SetActive(false);
            // A null wearingBGData returns after the clear, which leaves the grid empty and the
            // empty tip hidden.
            if (wearingBGData == null)
            {
                Logger.LogError("InitBag gameData.avatarData == null");
                return;
            }
            int wornItemKindId = wearingBGData.itemKindId;
            // Six items fit without growing the content; 600 is the base content height used in
            // the resize.
            int showtempCount = 6;
            float VContent_3_Y = 600;
            for (int i = 0; i < curItemList.Count; i++)
            {
                int expireTime = curItemList[i].time;
                int leftTime = expireTime - curSvrTime;

                // A time of zero or less means permanent. Otherwise the item is kept only while
                // time remains: time 1000 with server time 900 leaves 100 and the item is kept,
                // while server time 1000 leaves 0 and the item is skipped.
                if (expireTime <= 0 || leftTime > 0)
                {
                    LGui.LGuiRootMgr LGuiRootMgr = LGui.LGuiGlobal.Mgr.CreateModule(VContent_4, "Shop_Common", 0, "");
                    // The kind id is stored as a string because RefreshWearBG compares string ids.
                    shopCommonDatas.Add(new ShopCommonData() { shopCommon = LGuiRootMgr, itemId = curItemList[i].itemKindId.ToString() });
                    var Arg = new BtnDetailArguments();
                    Arg.itemKindId = curItemList[i].itemKindId;
                    Arg.itemId = curItemList[i].itemId;
                    // Stores this cell's position in shopCommonDatas, which OnBtnDetail compares
                    // with positions in that list.
                    Arg.index = shopCommonDatas.Count - 1;
                    LGuiRootMgr.Get("Shop_Common").AddOnClick(OnBtnDetail, Arg, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);

                    // The config is looked up by "item:" plus the kind id; on a null result the
                    // error is logged and the cell keeps the template's content with no tab badge.
                    ItemConfig itemConfigData = GameConstDataMgr.itemConfig["item:" + curItemList[i].itemKindId];
                    if (itemConfigData == null)
                    {
                        Debug.LogError("item:" + curItemList[i].itemKindId + " config is empty");
                    }
                    else
                    {
                        ((LGui.LGuiImage)LGuiRootMgr.Get("Icon_Assets_Shop")).ImageName = itemConfigData.picUrl;
                        ((LGui.LGuiText)LGuiRootMgr.Get("Title_Assets_Shop")).Text = itemConfigData.itemName;
                        LGuiRootMgr.Get("Pitch_on").gameObject.SetActive(curItemList[i].itemKindId == wornItemKindId);
                        LGuiRootMgr.Get("Icon_Pitch_on").gameObject.SetActive(curItemList[i].itemKindId == wornItemKindId);
                        LGui.LGuiText TxTime = ((LGui.LGuiText)LGuiRootMgr.Get("Tx_Time"));
                        if (expireTime <= 0)
                        {
                            TxTime.Text = "永 久";
                        }
                        else
                        {
                            // Whole hours, rounded down: 90000 seconds gives 25 hours, shown as
                            // "1天"; 3000 seconds gives 0 hours, which the clamp below shows as
                            // 1小时.
                            int longTime = leftTime / 3600;
                            if (longTime >= 24)
                            {
                                TxTime.Text = (longTime / 24) + "天";
                            }
                            else
                            {
                                longTime = (longTime < 1) ? 1 : longTime;
                                TxTime.Text = longTime + "小时";
                            }
                        }
                        // Adapts the shared Shop_Common template for the bag: di_Buff is shown and
                        // the other listed parts are hidden.
                        LGuiRootMgr.Get("jiangquan").gameObject.SetActive(false);
                        LGuiRootMgr.Get("di_Buff").gameObject.SetActive(true);
                        LGuiRootMgr.Get("Tx_Buy").gameObject.SetActive(false);
                        LGuiRootMgr.Get("btn_Assets_Shop").gameObject.SetActive(false);
                        LGuiRootMgr.Get("di_Tips").gameObject.SetActive(false);
                        LGuiRootMgr.Get("Lable").gameObject.SetActive(false);
                        LGuiRootMgr.Get("Tx_Show").gameObject.SetActive(false);

                        var commonPMgr = LGuiRootMgr.Get("Shop_Common");
                        // Each cell gets its own M_Tab_new badge, offset by 1/2.5 of the cell size
                        // and visible only for kinds listed in newItemListConfig.
                        var tab = LGui.LGuiGlobal.Mgr.CreateModule(commonPMgr, "M_Tab_new", 0, "");
                        if (GameConstDataMgr.newItemListConfig.Contains(curItemList[i].itemKindId))
                        {
                            tab.gameObject.SetActive(true);
                        }
                        else
                        {
                            tab.gameObject.SetActive(false);
                        }
                        tab.transform.GetComponent<RectTransform>().anchoredPosition =
                            new Vector2(commonPMgr.SizeDelta.x / 2.5f, commonPMgr.SizeDelta.y / 2.5f);
                        tabIcon.Add(tab);
                    }
                }
            }
            float cellSizeY = VContent_4.GetComponent<GridLayoutGroup>().cellSize.y;
            // The height uses curItemList.Count, which includes expired items that got no cell.
            // With 10 items, (10-6)/3 rounds up to 2, giving a height of 2*cellSizeY+600; with six
            // or fewer items the previous height stays.
            if (curItemList.Count - showtempCount >= 1)
            {
                VContent_4.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(VContent_4.GetComponent<RectTransform>().sizeDelta.x, Mathf.CeilToInt((curItemList.Count - showtempCount) / 3f) * cellSizeY + VContent_3_Y);

            }
        }
        else
        {
            isEmpty = true;
            if (gameObject.activeSelf)
                emptyTips.gameObject.SetActive(true);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        emptyTips.gameObject.SetActive(isEmpty);
    }

    /// <summary>
    /// Click payload for a cell; index is the cell's position in shopCommonDatas.
    /// </summary>
    public class BtnDetailArguments
    {
        public int itemKindId;
        public int itemId;
        public int index;
    }
    /// <summary>
    /// Highlights only the cell whose position equals args.index, then forwards the same arguments
    /// to OnBtnDetailCall.
    /// </summary>
    void OnBtnDetail(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        BtnDetailArguments args = (BtnDetailArguments)Arguments;
        for (int i = 0; i < shopCommonDatas.Count; i++)
        {
            var shopCommon = shopCommonDatas[i].shopCommon;
            shopCommon.Get("Pitch_on").gameObject.SetActive(args.index == i);
            shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(args.index == i);
        }
        OnBtnDetailCall?.Invoke(Arguments);
    }

    /// <summary>
    /// Highlights every cell whose stored kind id string equals itemKindId and clears all the
    /// others; a value that matches no cell clears every highlight.
    /// </summary>
    public void RefreshWearBG(string itemKindId)
    {
        for (int i = 0; i < shopCommonDatas.Count; i++)
        {
            var shopCommon = shopCommonDatas[i].shopCommon;
            shopCommon.Get("Pitch_on").gameObject.SetActive(itemKindId == shopCommonDatas[i].itemId);
            shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(itemKindId == shopCommonDatas[i].itemId);
        }
    }

    List<ShopCommonData> shopCommonDatas = new List<ShopCommonData>();
    class ShopCommonData
    {
        public LGui.LGuiRootMgr shopCommon;
        public string itemId;
    }
}

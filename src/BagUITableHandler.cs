/*
 * Lists the player's owned table items as cards and marks the one currently in use. Expired
 * entries and ids without an item config are skipped. RefreshHandler unpacks BagTableData into
 * InitBag, which clears the container and the lists and rebuilds the cards. Each card is recorded
 * in shopCommonDatas with its kind id as a plain number string. Selection is shown by two
 * highlight children: OnBtnDetail sets them by list index after a click, and RefreshWearTable sets
 * them by kind id from outside.
 */
using System;
using System.Collections.Generic;
using LGui;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 球桌处理
/// </summary>
public class BagUITableHandler : UIHandlerBase
{
    /// <summary>
    /// Links a card to its kind id string. Unlike the item handler, the id has no "item:" prefix;
    /// for example, "4601".
    /// </summary>
    private class ShopCommonData
    {
        public LGuiRootMgr shopCommon;
        public string itemId;
    }

    /// <summary>
    /// Input for RefreshHandler; curSvrTime must be in the same units as each entry's time field.
    /// </summary>
    public class BagTableData
    {
        public List<BagDetail> curItemList;
        public WearingTableData wearingTableData;
        public int curSvrTime;
    }

    /// <summary>
    /// Click argument for each card. index is the card's position in shopCommonDatas; btnShowTxt is
    /// never set in this class.
    /// </summary>
    public class BtnDetailArguments
    {
        public int itemKindId;
        public int itemId;
        public int index;
        public string btnShowTxt;
    }

    private LGuiBase VContent_3;

    public LGuiBase emptyTips;

    public Action<object> OnBtnDetailCall;

    private LGuiRootMgr lGuiRootMgr;

    /// <summary>
    /// Kept so OnShow can set the empty tip, because InitBag only toggles it while the object is
    /// active.
    /// </summary>
    private bool isEmpty;

    private List<ShopCommonData> shopCommonDatas = new List<ShopCommonData>();

    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);
        this.lGuiRootMgr = lGuiRootMgr;
        VContent_3 = lGuiRootMgr.Get("VContent_3");
        emptyTips = lGuiRootMgr.Get("di_Empty");
        emptyTips.gameObject.SetActive(false);
    }

    public override void RefreshHandler(object data)
    {
        // The data must be a BagTableData, since its fields are read directly.
        var datas = data as BagTableData;

        InitBag(datas.curItemList,datas.wearingTableData, datas.curSvrTime);
    }

    public override void OnShow()
    {
        base.OnShow();
        emptyTips.gameObject.SetActive(isEmpty);
    }

    private void InitBag(List<BagDetail> curItemList, WearingTableData wearingTableData, int curSvrTime)
    {
        VContent_3.DestroyChildren();

        // Clearing the lists together with the children keeps each stored index in step with the
        // newly built cards.
        shopCommonDatas.Clear();
        tabIcon.Clear();

        if (curItemList.Count > 0)
        {
            isEmpty = false;
            if (gameObject.activeSelf)
            {
                emptyTips.gameObject.SetActive(false);
            }
            //整理数据
            if (wearingTableData == null)
            {
                // A missing worn table is logged and returns before any card is built, after the
                // empty tip has already been hidden.
                Logger.LogError($"InitBag gameData.avatarData == null");
                return;
            }

            var itemKindId = wearingTableData.itemKindId;
            var maxShowEquip = 6;
            var itemSpaceHeight = 600f;
            for (int i = 0; i < curItemList.Count; i++)
            {
                int timeOutTime = curItemList[i].time - curSvrTime;
                // A positive time is a deadline, and the entry is skipped once the server time
                // reaches it; for example, time 5000 at server time 5000 gives 0, so it is
                // skipped. A zero or negative time means permanent.
                if (curItemList[i].time > 0 && timeOutTime <= 0)
                    continue;//过期道具不展示

                string item = $"item:{curItemList[i].itemKindId}";
                ItemConfig itemConfig = null;
                if (GameConstDataMgr.itemConfig.ContainsKey(item)) // 球桌饰品处理
                {
                    itemConfig = GameConstDataMgr.itemConfig[item];
                }
                else
                {
                    // Ids with no item config get no card.
                    continue;
                }

                LGuiRootMgr module0 = LGuiGlobal.Mgr.CreateModule(VContent_3, "Shop_Common", 0, "");
                // Stored without a prefix so RefreshWearTable can compare plain kind id strings.
                shopCommonDatas.Add(new ShopCommonData { shopCommon = module0, itemId = curItemList[i].itemKindId.ToString() });


                //生成物品列表
                var arguments = new BtnDetailArguments();
                arguments.itemKindId = curItemList[i].itemKindId;
                arguments.itemId = curItemList[i].itemId;
                // Read after the card is added, so the first card gets index 0.
                arguments.index = shopCommonDatas.Count - 1;
                module0.Get("Shop_Common").AddOnClick(OnBtnDetail, arguments, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
                LGuiImage icon = (module0.Get("Icon_Assets_Shop") as LGuiImage);
                // The icon is set to 124×124 whatever size the prefab has.
                icon.SizeDelta = new Vector2(124, 124);
                icon.ImageName = itemConfig.picUrl;
                (module0.Get("Title_Assets_Shop") as LGuiText).Text = itemConfig.itemName;
                // The card whose kind id equals the worn table's starts highlighted.
                module0.Get("Pitch_on").gameObject.SetActive(curItemList[i].itemKindId == itemKindId);
                module0.Get("Icon_Pitch_on").gameObject.SetActive(curItemList[i].itemKindId == itemKindId);
                DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                TimeSpan ts = DateTime.Now - dt1970;
                Convert.ToInt64(ts.TotalSeconds).ToString();
                LGuiText time_mono = module0.Get("Tx_Time") as LGuiText;
                if (curItemList[i].time <= 0)
                {
                    time_mono.Text = "永 久";
                }
                else
                {
                    // Remaining hours, rounded down. For example, 90000 seconds gives 25 hours,
                    // shown as 1 day; anything under an hour shows as 1 hour.
                    var hour = timeOutTime / 3600;
                    if (hour >= 24)
                    {
                        time_mono.Text = $"{hour / 24}天";
                    }
                    else
                    {
                        hour = hour < 1 ? 1 : hour;
                        time_mono.Text = $"{hour}小时";
                    }
                }
                module0.Get("jiangquan").gameObject.SetActive(false);
                module0.Get("di_Buff").gameObject.SetActive(true);
                module0.Get("Tx_Buy").gameObject.SetActive(false);
                module0.Get("btn_Assets_Shop").gameObject.SetActive(false);

                module0.Get("di_Tips").gameObject.SetActive(false);
                module0.Get("Lable").gameObject.SetActive(false);

                module0.Get("Tx_Show").gameObject.SetActive(false);

                //设置tab状态
                LGuiBase m_Tab = module0.Get("Shop_Common");
                LGuiRootMgr tabIconNode = LGuiGlobal.Mgr.CreateModule(m_Tab, "M_Tab_new", 0, "");
                // The new badge shows only when the kind id is listed in newItemListConfig.
                if (GameConstDataMgr.newItemListConfig.Contains(curItemList[i].itemKindId))
                    tabIconNode.gameObject.SetActive(true);
                else
                    tabIconNode.gameObject.SetActive(false);
                // Places the badge at 40% of the card's width and height, measured from the card's
                // anchor.
                tabIconNode.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_Tab.SizeDelta.x / 2.5f, m_Tab.SizeDelta.y / 2.5f);
                tabIcon.Add(tabIconNode);
            }

            var itemSize = VContent_3.GetComponent<GridLayoutGroup>().cellSize.y;
            // Past six entries, the container grows by one cell height per started row of three on
            // top of 600. For example, 12 entries give ceil(6/3) = 2 rows, so the height is 2 ×
            // cellSize.y + 600.
            if (curItemList.Count - maxShowEquip >= 1)
                VContent_3.GetComponent<RectTransform>().sizeDelta = new Vector2(VContent_3.GetComponent<RectTransform>().sizeDelta.x, Mathf.CeilToInt((curItemList.Count - maxShowEquip) / 3f) * itemSize + itemSpaceHeight);

        }
        else
        {
            isEmpty = true;
            if (gameObject.activeSelf)
            {
                emptyTips.gameObject.SetActive(true);
            }
        }

    }

    private void OnBtnDetail(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var btnDetailArguments = (BtnDetailArguments)Arguments;
        // Turns on the highlight only for the card at the clicked index and clears it on the
        // others, then passes the same arguments to the listener.
        for (int i = 0; i < shopCommonDatas.Count; i++)
        {
            var shopCommon = shopCommonDatas[i].shopCommon;
            if (btnDetailArguments.index == i)
            {
                shopCommon.Get("Pitch_on").gameObject.SetActive(true);
                shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(true);
            }
            else
            {
                shopCommon.Get("Pitch_on").gameObject.SetActive(false);
                shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(false);
            }
        }

        OnBtnDetailCall?.Invoke(Arguments);
    }

    /// <summary>
    /// Highlights every card whose stored id equals the given string, so callers must pass the kind
    /// id as plain digits such as "4601". A string that matches no card clears every highlight.
    /// </summary>
    public void RefreshWearTable(string itemKindId)
    {
        for (int i = 0; i < shopCommonDatas.Count; i++)
        {
            var shopCommon = shopCommonDatas[i].shopCommon;
            shopCommon.Get("Pitch_on").gameObject.SetActive(itemKindId == shopCommonDatas[i].itemId);
            shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(itemKindId == shopCommonDatas[i].itemId);
        }
    }
}

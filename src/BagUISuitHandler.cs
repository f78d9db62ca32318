/*
 * Lists the player's owned avatar outfit items as cards and marks the one currently worn. Expired
 * entries and ids without an avatar config are skipped. RefreshHandler unpacks a BagSuitData into
 * InitBag, which clears the container, itemContent and the badge list, then rebuilds the cards
 * with their remaining time. itemContent holds the cards in build order, and each card's click
 * argument carries its index in that list. OnBtnDetail uses that index to move the highlight, then
 * forwards the same arguments to OnBtnDetailCall.
 */
using System;
using System.Collections.Generic;
using LGui;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 球员装扮
/// </summary>
public class BagUISuitHandler : UIHandlerBase
{
    /// <summary>
    /// Input for RefreshHandler: the bag entries, the worn outfit, and the server time in the same
    /// units as each entry's time field.
    /// </summary>
    public class BagSuitData
    {
        public List<BagDetail> curItemList;
        public WearingAvatarData wearingAvatarData;
        public int curSvrTime;
    }

    /// <summary>
    /// Bound to each card's click; index is the card's position in itemContent when it was built.
    /// </summary>
    public class BtnDetailArguments
    {
        public int itemKindId;
        public int itemId;
        public int index;
    }

    private LGuiBase VContent_1;

    public LGuiBase emptyTips;

    public Action<object> OnBtnDetailCall;

    /// <summary>
    /// Cards in build order; their positions match BtnDetailArguments.index until the next rebuild
    /// clears the list.
    /// </summary>
    public List<LGuiRootMgr> itemContent = new List<LGuiRootMgr>();

    private LGuiRootMgr lGuiRootMgr;

    /// <summary>
    /// Kept so OnShow can set the empty tip, because InitBag only toggles it while the object is
    /// active.
    /// </summary>
    private bool isEmpty;

    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);

        this.lGuiRootMgr = lGuiRootMgr;
        VContent_1 = lGuiRootMgr.Get("VContent_1");
        emptyTips = lGuiRootMgr.Get("di_Empty");
        emptyTips.gameObject.SetActive(false);
    }

    public override void OnShow()
    {
        base.OnShow();
        emptyTips.gameObject.SetActive(isEmpty);
    }

    public override void RefreshHandler(object data)
    {
        // The data must be a BagSuitData, since its fields are read directly.
        var datas = data as BagSuitData;

        InitBag(datas.curItemList, datas.wearingAvatarData, datas.curSvrTime);
    }

    private void InitBag(List<BagDetail> curItemList, WearingAvatarData wearingAvatarData, int curSvrTime)
    {
        VContent_1.DestroyChildren();

        itemContent.Clear();
        tabIcon.Clear();

        if (curItemList.Count > 0)
        {
            isEmpty = false;
            if (gameObject.activeSelf)
            {
                emptyTips.gameObject.SetActive(false);
            }

            //整理数据
            if (wearingAvatarData == null)
            {
                // A missing worn outfit is logged and stops the build before any card exists, with
                // the empty tip already hidden.
                Logger.LogError($"InitBag gameData.avatarData == null");
                return;
            }

            var itemKindId = wearingAvatarData.itemKindId;
            var maxShowEquip = 6;
            var itemSpaceHeight = 600f;
            for (int i = 0; i < curItemList.Count; i++)
            {
                // Seconds left until the entry's deadline; only used when the entry's time is
                // positive.
                int timeOutTime = curItemList[i].time - curSvrTime;
                // A positive time is a deadline, and a zero or negative time means permanent. For
                // example, time 1000 with server time 1200 gives -200, so the entry is skipped;
                // time 0 is never skipped.
                if (curItemList[i].time > 0 && timeOutTime <= 0)
                    continue;//过期道具不展示

                string item = $"item:{curItemList[i].itemKindId}";
                AvatarConfig itemConfig = null;
                if (GameConstDataMgr.avatarConfig.ContainsKey(item)) // 球员头像
                {
                    itemConfig = GameConstDataMgr.avatarConfig[item];
                }
                else
                {
                    // Ids with no avatar config get no card.
                    continue;
                }


                //生成物品列表
                var module0 = LGuiGlobal.Mgr.CreateModule(VContent_1, "Shop_Common", 0, "");
                itemContent.Add(module0);
                BtnDetailArguments arguments = new BtnDetailArguments();
                arguments.itemKindId = curItemList[i].itemKindId;
                arguments.itemId = curItemList[i].itemId;
                // Read after the card is added, so the first card gets index 0.
                arguments.index = itemContent.Count - 1;
                module0.Get("Shop_Common").AddOnClick(OnBtnDetail, arguments, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
                (module0.Get("Icon_Assets_Shop") as LGuiImage).ImageName = itemConfig.picUrl;
                (module0.Get("Title_Assets_Shop") as LGuiText).Text = itemConfig.itemName;
                // The card whose kind id equals the worn outfit's starts highlighted.
                module0.Get("Pitch_on").gameObject.SetActive(curItemList[i].itemKindId == itemKindId);
                module0.Get("Icon_Pitch_on").gameObject.SetActive(curItemList[i].itemKindId == itemKindId);
                DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                TimeSpan ts = DateTime.Now - dt1970;
                Convert.ToInt64(ts.TotalSeconds).ToString();
                LGuiText time_mono = module0.Get("Tx_Time") as LGuiText;
                // A zero or negative time shows the permanent label instead of a countdown.
                if (curItemList[i].time <= 0)
                {
                    time_mono.Text = "永 久";
                }
                else
                {
                    // Integer division rounds down. For example, 90000 seconds gives 25 hours,
                    // shown as 1 day; 172799 seconds gives 47 hours, still 1 day; 1800 seconds
                    // gives 0 hours, raised to 1 hour below.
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
                if (GameConstDataMgr.newItemListConfig.Contains(curItemList[i].itemKindId))
                    tabIconNode.gameObject.SetActive(true);
                else
                    tabIconNode.gameObject.SetActive(false);
                tabIconNode.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_Tab.SizeDelta.x / 2.5f, m_Tab.SizeDelta.y / 2.5f);
                tabIcon.Add(tabIconNode);
            }
            var itemSize = VContent_1.GetComponent<GridLayoutGroup>().cellSize.y;
            // Past six entries, the container grows by one cell height per started row of three on
            // top of 600. The count is the number of input entries, including ones skipped above.
            if (curItemList.Count - maxShowEquip >= 1)
                VContent_1.GetComponent<RectTransform>().sizeDelta = new Vector2(VContent_1.GetComponent<RectTransform>().sizeDelta.x, Mathf.CeilToInt((curItemList.Count - maxShowEquip) / 3f) * itemSize + itemSpaceHeight);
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
        // others, then passes the same arguments object to the listener.
        for (int i = 0; i < itemContent.Count; i++)
        {
            var itemKindId = itemContent[i];
            if (btnDetailArguments.index == i)
            {
                itemKindId.Get("Pitch_on").gameObject.SetActive(true);
                itemKindId.Get("Icon_Pitch_on").gameObject.SetActive(true);
            }
            else
            {
                itemKindId.Get("Pitch_on").gameObject.SetActive(false);
                itemKindId.Get("Icon_Pitch_on").gameObject.SetActive(false);
            }
        }

        OnBtnDetailCall?.Invoke(Arguments);
    }
}

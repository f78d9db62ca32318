/*
 * Shows a grid of cards for a list of numeric item ids. Each id's picture and name come from the
 * item config or, failing that, the avatar config. InitBag destroys the container's children and
 * clears the badge list before building. It also records whether the list was empty, so OnShow can
 * restore the empty tip. Tapping a card opens a two-button prompt; confirming it opens the store
 * UI and sends the card's store category in a notification.
 */
using LGui;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BagUIOutDateHandler : UIHandlerBase
{
    private LGuiBase VContent_5;

    private LGuiRootMgr lGuiRootMgr;

    public LGuiBase emptyTips;
    /// <summary>
    /// Kept so OnShow can set the empty tip, because InitBag only toggles it while the object is
    /// active.
    /// </summary>
    private bool isEmpty;
    public override void OnShow()
    {
        base.OnShow();
        emptyTips.gameObject.SetActive(isEmpty);
    }
    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);
        this.lGuiRootMgr = lGuiRootMgr;
        VContent_5 = lGuiRootMgr.Get("VContent_5");
        emptyTips = lGuiRootMgr.Get("di_Empty");
        emptyTips.gameObject.SetActive(false);

    }

    public override void RefreshHandler(object data)
    {
        // The data is expected to be a list of numeric ids; each one is turned into an "item:<id>"
        // key below.
        var datas = data as List<int>;

        InitBag(datas);
    }

    private void InitBag(List<int> curItemIdList)
    {
        // Removes every card from the previous call before new ones are created.
        VContent_5.DestroyChildren();

        tabIcon.Clear();

        if (curItemIdList.Count > 0)
        {
            isEmpty = false;
            if (gameObject.activeSelf)
            {
                emptyTips.gameObject.SetActive(false);
            }
            var itemSpaceHeight = 600f;
            var maxShowEquip = 6;
            for (int i = 0; i < curItemIdList.Count; i++)
            {
                var module0 = LGuiGlobal.Mgr.CreateModule(VContent_5, "Shop_Common", 0, "");
                string item = $"item:{curItemIdList[i]}";
                var picName = "";
                var itemName = "";
                // Store category passed on a click. It stays Suit unless an item-config id falls
                // in one of the ranges below; avatar-config ids always keep Suit.
                StoreUI.StoreHandlerTpye type = StoreUI.StoreHandlerTpye.Suit;
                if (GameConstDataMgr.itemConfig.ContainsKey(item)) // 球桌饰品处理
                {
                    picName = GameConstDataMgr.itemConfig[item].picUrl;
                    itemName = GameConstDataMgr.itemConfig[item].itemName;
                    // For example, 4650 found in the item config lies between 4601 and 4698, so
                    // its card opens the store as Table; 4750 gives BG.
                    if (curItemIdList[i] >= 4601 && curItemIdList[i] < 4699) // 球桌
                        type = StoreUI.StoreHandlerTpye.Table;
                    if (curItemIdList[i] >= 4701 && curItemIdList[i] < 4799) // 背景
                        type = StoreUI.StoreHandlerTpye.BG;
                }
                else if (GameConstDataMgr.avatarConfig.ContainsKey(item)) // 头像处理
                {
                    picName = GameConstDataMgr.avatarConfig[item].picUrl;
                    itemName = GameConstDataMgr.avatarConfig[item].itemName;
                }
                else
                {
                    Debug.LogError(item + " config is empty");
                    // An id found in neither config is logged, and its card gets no click handler,
                    // picture or text.
                    continue;
                }

                //生成物品列表

                module0.Get("Shop_Common").AddOnClick(OnBtnDetail, type, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
                (module0.Get("Icon_Assets_Shop") as LGuiImage).ImageName = picName;
                (module0.Get("Title_Assets_Shop") as LGuiText).Text = itemName;
                module0.Get("btn_Assets_Shop").gameObject.SetActive(true);
                module0.Get("Tx_Assets_Shop_goumai").gameObject.SetActive(false);
                module0.Get("Tx_Assets_Shop").gameObject.SetActive(true);
                module0.Get("jiangquan").gameObject.SetActive(false);
                module0.Get("di_Buff").gameObject.SetActive(false);
                module0.Get("Tx_Buy").gameObject.SetActive(false);

                module0.Get("di_Tips").gameObject.SetActive(false);
                module0.Get("Lable").gameObject.SetActive(false);

                module0.Get("Tx_Show").gameObject.SetActive(false);
            }

            var itemSize = VContent_5.GetComponent<GridLayoutGroup>().cellSize.y;
            // Same growth rule as the other bag lists: past six ids, add one cell height per
            // started row of three on top of 600. For example, 7 ids give ceil(1/3) = 1 row.
            if (curItemIdList.Count - maxShowEquip >= 1)
                VContent_5.GetComponent<RectTransform>().sizeDelta = new Vector2(VContent_5.GetComponent<RectTransform>().sizeDelta.x, Mathf.CeilToInt((curItemIdList.Count - maxShowEquip) / 3f) * itemSize + itemSpaceHeight);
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

    /// <summary>
    /// 提示商品已过期，可前往商城
    /// </summary>
    private void OnBtnDetail(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The argument is the StoreHandlerTpye bound to the card when it was built.
        var type = (StoreUI.StoreHandlerTpye)Arguments;
        ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", new TwoBtnTipsData()
        {
            text = "该商品内容已过期，是否去商城看看？",
            sureBtnTxt = "前往",
            cancelBtnTxt = "不用",
            yesCallBack = () =>
            {
                var rp = ApplicationFacade.Instance.RetrieveProxy("RoleProxy") as RoleProxy;
                if (rp == null)
                    throw new Exception("RoleProxyis null.");
                // Before the store opens, the worn avatar's animation type is reset to NULL on the
                // role proxy; a missing RoleProxy throws just above this line.
                rp.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.NULL;
                ApplicationFacade.Instance.CreateUIHandle("StoreUI", null, UIManager.UIOpenAction.HideSameLayer, false);
                // Sent after StoreUI is created, with the card's category as the notification
                // body.
                ApplicationFacade.Instance.SendNotification("RefreshStoreSelectState", type, null);
            },
            noCallBack = () =>
            {

            }
        }, UIManager.UIOpenAction.DestorySameLayer, false);
    }

}

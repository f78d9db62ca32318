/*
 * Shows the store gifts of the activity window. RefreshData stores the list and fills one slot per
 * gift: its buy button, its label and a two-column grid of item icons. Controls are looked up by
 * name on the shared root module with a 1-based slot number appended, so slot i uses names ending
 * in i+1. The buy button starts either an SDK cash payment or a coin-purchase notification,
 * depending on the gift's coin type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LGui;


public class UIDoubleEggGiftsHandler : MonoBehaviour
{
    protected LGuiRootMgr rootMgr;

    public List<LGuiBase> giftObj = new List<LGuiBase>();
    protected LGuiText timeText;



    public List<StoreGiftData> giftData;
    /// <summary>
    /// Origin and step of the icon grid inside a slot; the height is negative so each new row is
    /// placed lower.
    /// </summary>
    private Vector2 iconInitPoint = new Vector2(-207f, 22f);
    private float iconWidth = 127f;
    private float iconHeight = -139f;

    public void InitComponent(LGuiRootMgr mgr)
    {
        rootMgr = mgr;
        timeText = mgr.Get("Tx_time_2") as LGuiText;
        // The time label is filled once at setup from local configuration, not from gift data.
        timeText.Text = GameLocalResConfig.doubleEggTime;
        // Cleared first so that calling InitComponent again does not append duplicate slots.
        giftObj.Clear();
        var btnGos = rootMgr.Get("Libao1");
        var imgs = rootMgr.Get("Libao1");

        giftObj.Add(btnGos);
        giftObj.Add(imgs);
    }
    public void RefreshData(List<StoreGiftData> datas)
    {
        giftData = datas;
        RefreshPanelAboutStatic();
        RefreshPanelAboutDynamic();
    }

    public void RefreshPanelAboutStatic()
    {
    }

    /// <summary>
    /// Fills one slot per gift up to the number of slots. Slots beyond the gift count are hidden,
    /// and gifts beyond the slot count are not shown. A null or empty list hides every slot; for
    /// example, with 2 slots and 1 gift, slot 0 is filled and slot 1 is hidden.
    /// </summary>
    public void RefreshPanelAboutDynamic()
    {
        if (giftData != null && giftData.Count > 0) 
        {
            for (int i = 0; i < giftObj.Count; i++)
            {
                if (i < giftData.Count)
                {
                    giftObj[i].gameObject.SetActive(true);
                    UpdateGiftData(giftData[i],i);
                }
                else
                {
                    giftObj[i].gameObject.SetActive(false);
                }
            }
            return;
        }
        for (int i = 0; i < giftObj.Count; i++)
        {
            giftObj[i].gameObject.SetActive(false);
        }

    }

    void UpdateGiftData(StoreGiftData data,int index)
    {
        // Index 0 maps to suffix "1", so the first gift uses btn_get_libao1, Tx_get1_1, line_1 and
        // small_gift_bg_1.
        var indexStr = (index+1).ToString();
        var btn_get_libao = rootMgr.Get("btn_get_libao"+ indexStr);
        btn_get_libao.AddOnClick(OnBtnGoToBuy, data, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        // A gift that has been bought keeps its content but hides its buy button.
        btn_get_libao.gameObject.SetActive(!data.hasBought);

        var tx_get = rootMgr.Get("Tx_get"+ indexStr + "_1") as LGuiText;
        tx_get.Text = data.BuyButton;
        // Only the buy text is shown, moved to its label's origin; the cost label and the line
        // below are hidden.
        tx_get.transform.localPosition = Vector3.zero;
        var tx_cost = rootMgr.Get("Tx_get" + indexStr + "_2") as LGuiText;
        tx_cost.gameObject.SetActive(false);
        var line = rootMgr.Get("line_"+indexStr);
        line.gameObject.SetActive(false);
        var smallGiftBg = rootMgr.Get("small_gift_bg_"+ indexStr);
        // Old icons are destroyed before the new ones are created, so repeated refreshes do not
        // stack them.
        smallGiftBg.DestroyChildren();
        for (int i = 0; i < data.storeGiftContent.storeGiftContentItems.Count; i++)
        {
            var smallGift = LGuiGlobal.Mgr.CreateModule(smallGiftBg, "M_Shengdan_Libao", 0, null);
            // Two icons per row: item i = 3 lands at column 1, row 1, which is (-207 + 127, 22 -
            // 139) = (-80, -117).
            var col = i % 2;
            var row = i / 2;
            smallGift.transform.GetComponent<RectTransform>().localPosition = (Vector3)(iconInitPoint + new Vector2(col * iconWidth, row * iconHeight));
            var icon = smallGift.Get("Zuanshi_1") as LGuiImage;
            var desc = smallGift.Get("Tx_day_1") as LGuiText;
            var count = smallGift.Get("Tx_neirong_1") as LGuiText;
            icon.ImageName = data.storeGiftContent.storeGiftContentItems[i].picUrl;
            desc.Text = data.storeGiftContent.storeGiftContentItems[i].name;
            count.Text = data.storeGiftContent.storeGiftContentItems[i].des;
        }
    }

    /// <summary>
    /// The gift's StoreGiftData is the click argument bound in UpdateGiftData; a null argument
    /// returns at once.
    /// </summary>
    private void OnBtnGoToBuy(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        StoreGiftData productData = (StoreGiftData)Arguments;
        if (productData == null)
        {
            return;
        }
        int price = (int)productData.price;
        string produceId = productData.productId;
        string produceName = productData.displayName;
        string coinType = productData.coinType;
        // Only the coin types "cash" and "coin" are handled; any other value does nothing.
        if (coinType == "cash")
        {
            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
            {
                loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                text = "正在为您购买，请稍候",
            }, UIManager.UIOpenAction.DestorySameLayer, false);
            //购买鱼票
            var accountProxy = (ApplicationFacade.Instance.RetrieveProxy("AccountProxy")) as AccountProxy;
            MonoSingleton<TalnotiaSDK>.Instance.payBy(price.ToString(), "1", produceId, produceName, "" + accountProxy.GetData.userId, "" + 9999, "", "");
            List<string> customIds = new List<string>();
            customIds.Add(produceId);
            // After the payment call, the product id is sent in a report with the given event
            // code.
            MonoSingleton<TalnotiaSDK>.Instance.BIReport("22002", customIds);
        }
        else if (coinType == "coin")
        {
            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
            {
                loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                text = "正在为您购买，请稍候",
            }, UIManager.UIOpenAction.DestorySameLayer, false);
            //购买金豆
            Store5CliData data = new Store5CliData();
            data.action = "coinbuy";
            data.prodId = produceId;
            data.prodCount = 1;
            // Coin purchases go out as a notification requesting one unit of the product, not
            // through the SDK.
            ApplicationFacade.Instance.SendNotification("store5CliCmd", data);
        }
    }

    private void OnDestroy()
    {
        giftObj.Clear();
    }

    private void ResetContent()
    {
    }
}

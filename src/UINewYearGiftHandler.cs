/*
 * Fills the gift bag tab of the New Year panel from GameDataProxy's festival gift list and starts
 * purchases. InitPanel shows the first two gifts, each in a slot whose control names end in 1 or
 * 2. A buy button passes its StoreGiftData to Buy, which takes the cash path through the payment
 * SDK or the coin path through a store notification.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using System;
using LGui;

public class UINewYearGiftHandler : MonoBehaviour
{
    LGuiRootMgr mgr;
    LGuiBase itemParent;
    string SortingLayerName;
    LGuiBase btnGet1;
    LGuiBase btnGetGray1;
    LGuiBase btnGet2;
    LGuiBase btnGetGray2;

    LGuiBase di1;
    LGuiBase di2;

    int tabIndex;
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitPanel(LGuiRootMgr aMgr,int tabIndex)
    {
        mgr = aMgr;
        this.tabIndex = tabIndex;
        btnGet1 = mgr.Get("btn_get_libao1");
        btnGetGray1 = mgr.Get("btn_get_libao1_gray");
        btnGet2 = mgr.Get("btn_get_libao2");
        btnGetGray2 = mgr.Get("btn_get_libao2_gray");

        di1 = mgr.Get("di_libao1");
        di2 = mgr.Get("di_libao2");
        // A missing proxy throws, and the exception propagates to the caller of InitPanel.
        var proxy = ApplicationFacade.Instance.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (proxy==null)
        {

            throw new Exception(GameDataProxy.NAME + "is null");
        }
        List<StoreGiftData> giftsInfo = proxy.GetData.FestivalGiftsInfoList;
        if (giftsInfo!=null)
        {
           // With fewer than two gifts, both slots stay as laid out; with more than two, only the
           // first two are shown.
           if (giftsInfo.Count>=2)
            {
                UpdateGiftData(giftsInfo[0],0);
                UpdateGiftData(giftsInfo[1], 1);
            }
        }
        else
        {
            Debug.Log("FestivalGiftsInfoList is null");
        }
        
    }
    void UpdateGiftData(StoreGiftData data,int index)
    {
        // Control names use 1-based suffixes, so index 0 binds btn_get_libao1 and its gray copy.
        string indexStr =(index+1).ToString();
        LGuiBase btnGet1 = mgr.Get("btn_get_libao"+ indexStr);
        btnGet1.AddOnClick(OnBtnGoToBuy, data, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        // The buy button and its gray copy are always opposite, so a gift already bought shows
        // only the gray one.
        btnGet1.gameObject.SetActive(data.hasBought==false);
        mgr.Get(string.Format("btn_get_libao{0}_gray", indexStr)).gameObject.SetActive(data.hasBought);
        LGuiText lgText = mgr.Get(string.Format("Tx_get_libao{0}", indexStr)) as LGuiText;
        lgText.Text = data.BuyButton;
        lgText.transform.localPosition = Vector3.zero;
        
        LGuiBase smallBg = mgr.Get("small_gift_bg_libao" + indexStr);
        // Old content items are removed before rebuilding, so repeated calls do not stack them.
        smallBg.DestroyChildren();
        for (int i = 0; i < data.storeGiftContent.storeGiftContentItems.Count && i < giftItemPos.Length; i++)
        {
            var item = LGuiGlobal.Mgr.CreateModule(smallBg, "M_Shengdan_Libao", 0, null);
            // Each content item takes a fixed slot from giftItemPos, which has four entries, so a
            // pack with more than four items shows only the first four.
            item.transform.GetComponent<RectTransform>().anchoredPosition = giftItemPos[i];
            LGuiImage icon = item.Get("Zuanshi_1") as LGuiImage;
            LGuiText tilte = item.Get("Tx_day_1") as LGuiText;
            LGuiText content = item.Get("Tx_neirong_1") as LGuiText;
            icon.ImageName = data.storeGiftContent.storeGiftContentItems[i].picUrl;
            tilte.Text = data.storeGiftContent.storeGiftContentItems[i].name;
            content.Text = data.storeGiftContent.storeGiftContentItems[i].des;
            icon.GetComponent<RectTransform>().sizeDelta = new Vector2(70, 70);

        }
    }

    /// <summary>
    /// One anchored position per content slot, forming a two by two grid.
    /// </summary>
    Vector2[] giftItemPos = new Vector2[]
    {
        new Vector2(-202,42),
         new Vector2(-82,42),
           new Vector2(-82,-97),
            new Vector2(-202,-97),
    };

    void OnBtnGoToBuy(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        StoreGiftData giftData = (StoreGiftData)Arguments;
        // The cast to int drops any fractional part of the price before it is sent.
        Buy((int)giftData.price, giftData.productId, giftData.displayName, giftData.coinType);
    }
    /// <summary>
    /// Only the coin types "cash" and "coin" start a purchase, and both show a loading tip first;
    /// any other value does nothing.
    /// </summary>
    void Buy(int price, string proId, string displayName,string buyType)
    {
        if (buyType == "cash")
        {
            var proxy = ApplicationFacade.Instance.RetrieveProxy("AccountProxy") as AccountProxy;
            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() { loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您购买，请稍候" }, UIManager.UIOpenAction.DestorySameLayer);
            // The price and user id are sent as strings, and the purchase is then reported through
            // BIReport with the product id as its only extra field.
            MonoSingleton<TalnotiaSDK>.Instance.payBy(price.ToString(), "1", proId, displayName, proxy.GetData.userId + "", 9999 + "", "", "");
            List<string> additionA = new List<string>();
            additionA.Add(proId);
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(22002.ToString(), additionA);
        }
        else if (buyType == "coin")
        {
            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() { loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您购买，请稍候" }, UIManager.UIOpenAction.DestorySameLayer);
            // A coin purchase goes out as a coinbuy request for one unit of the product.
            ApplicationFacade.Instance.SendNotification("store5CliCmd", new Store5CliData() { action = "coinbuy", prodId = proId, prodCount = 1 });
        }
    }



    /// <summary>
    /// Buys by product id through the same cash path, with the price and name taken from
    /// GameConstDataMgr.shopItem; an unknown id does nothing.
    /// </summary>
    public void OnBtnBuy(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        string productId = Arguments as string;
        if (GameConstDataMgr.shopItem.ContainsKey(productId))
        {
            var proxy = ApplicationFacade.Instance.RetrieveProxy("AccountProxy") as AccountProxy;
            ShopItemConstData shopData = GameConstDataMgr.shopItem[productId];
            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() { loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您购买，请稍候" }, UIManager.UIOpenAction.DestorySameLayer);
            string tempPrice = ((int)shopData.price).ToString();
            MonoSingleton<TalnotiaSDK>.Instance.payBy(tempPrice, "1", shopData.productId, shopData.displayName, proxy.GetData.userId + "", 9999 + "", "", "");

        }
    }
}

/*
 * Shows a purchase confirmation panel for one shop product and turns a confirm click into a charge
 * request. A ShowJuBaoPenBuyPanel notification carries a JubaopenGetMoreItemInfo. Its product id
 * is stored in mProductId and used to fill the price label and reward slots from
 * GameConstDataMgr.shopItem and itemConfig. A later confirm click reads the same mProductId, so
 * the request targets the product of the most recent show. Both buttons hide the panel first.
 */
using System;using UnityEngine;using System.Collections.Generic;using LitJson;public class UIJubaopenBuyMediator : PureMVC.Patterns.Mediator.Mediator {
    public static string UIJubaopenBuyMediatorName = "UIJubaopenBuyMediator";
    private RoomProxy roomProxy;
    private string mProductId;
    
    /// <summary>
    /// Button handlers are attached only when a view is passed in; with no view they are never
    /// attached.
    /// </summary>
    public UIJubaopenBuyMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIPanel.OnConfirmBtnCall += () => {
                GetUIPanel.Show(false);
               // An empty id means no show notification has set a product yet, so nothing is
               // charged; an id missing from shopItem is logged instead.
               if(!string.IsNullOrEmpty(mProductId)){
                   Facade.RetrieveProxy("AccountProxy");
                    if(GameConstDataMgr.shopItem.ContainsKey(mProductId)){
                        var data = GameConstDataMgr.shopItem[mProductId];
                        // The request is built from the shop config entry, not from the
                        // notification body, so the price sent matches the one RefreshUI put on
                        // the confirm label.
                        ChargeCmd.ChargeRequest(
                            new ChargeRuestData { chargeType = ChargeRequestType.Charge, 
                            productId = data.productId,displayName = data.displayName,price = data.price });
                    }else{
                        Debug.LogError("JubaopenBuy shopItem not contain :" + mProductId);
                    }
               }
            };
            GetUIPanel.OnCancelBtnCall += () => {
                GetUIPanel.Show(false);
            };
        }
    }

    /// <summary>
    /// Null when the view component is not a UIJubaopenBuyPanel.
    /// </summary>
    protected UIJubaopenBuyPanel GetUIPanel
    {
        get
        {
            return ViewComponent as UIJubaopenBuyPanel;
        }
    }
    /// <summary>
    /// Registration throws when RoomProxy is not in the facade, so that proxy must be registered
    /// before this mediator.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }
    }
    public override void OnRemove()
    {
        base.OnRemove();
    }
    public override string[] ListNotificationInterests()
    {
        List<string> topicList = new List<string>();
        topicList.Add(JuBaoPenNotification.ShowJuBaoPenBuyPanel);
        topicList.Add(JuBaoPenNotification.HideJuBaoPenBuyPanel);
        return topicList.ToArray();
    }
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case JuBaoPenNotification.ShowJuBaoPenBuyPanel:
                // The panel is shown before its contents are filled, and the body must be a
                // JubaopenGetMoreItemInfo because RefreshUI reads its productId directly.
                GetUIPanel.Show(true);
                JubaopenGetMoreItemInfo data = notification.Body as JubaopenGetMoreItemInfo;
                RefreshUI(data);
                break;
            case JuBaoPenNotification.HideJuBaoPenBuyPanel:   
                GetUIPanel.Show(false);
                break;
        }
    }
    private void RefreshUI(JubaopenGetMoreItemInfo data){
        // The id is stored even when shopItem lacks it; in that case nothing on the panel changes,
        // and a later confirm logs an error.
        mProductId = data.productId;
        if(GameConstDataMgr.shopItem.ContainsKey(mProductId)){
            var shopItemData = GameConstDataMgr.shopItem[mProductId];
            // The label is the shop price followed by the purchase suffix, e.g. a price of 6 gives
            // 6元购买.
            GetUIPanel.confirmText.Text = string.Format("{0}元购买",shopItemData.price.ToString());
            // A null content or an empty item list skips the whole block, so the reward slots keep
            // whatever they showed before.
            if(shopItemData.content != null && shopItemData.content.items != null && shopItemData.content.items.Count > 0){
                // With two or more items only the first two are shown, at x = -100 and x = 100
                // with the plus sign between them; an item whose id is absent from itemConfig
                // leaves its slot unchanged.
                if(shopItemData.content.items.Count >= 2){
                    if(GameConstDataMgr.itemConfig.ContainsKey(shopItemData.content.items[0].itemId)){
                        ItemConfig itemconfig = GameConstDataMgr.itemConfig[shopItemData.content.items[0].itemId];
                        GetUIPanel.awardItemImage1.ImageName = itemconfig.picUrl;
                        GetUIPanel.awardItemText1.Text = shopItemData.content.items[0].count.ToString();
                        GetUIPanel.awardItemImage1.gameObject.SetActive(true);
                        GetUIPanel.awardItemImage1.transform.localPosition = new Vector3(-100,50);
                    }
                    if(GameConstDataMgr.itemConfig.ContainsKey(shopItemData.content.items[1].itemId)){
                        ItemConfig itemconfig2 = GameConstDataMgr.itemConfig[shopItemData.content.items[1].itemId];
                        GetUIPanel.awardItemImage2.ImageName = itemconfig2.picUrl;
                        GetUIPanel.awardItemText2.Text = shopItemData.content.items[1].count.ToString();
                        GetUIPanel.awardItemImage2.gameObject.SetActive(true);
                        GetUIPanel.awardItemImage2.transform.localPosition = new Vector3(100,50);
                    }
                    GetUIPanel.plusObj.gameObject.SetActive(true);
                }else if(shopItemData.content.items.Count == 1){
                    GetUIPanel.plusObj.gameObject.SetActive(false);
                    GetUIPanel.awardItemImage2.gameObject.SetActive(false);
                    if(GameConstDataMgr.itemConfig.ContainsKey(shopItemData.content.items[0].itemId)){
                        ItemConfig itemconfig = GameConstDataMgr.itemConfig[shopItemData.content.items[0].itemId];
                        GetUIPanel.awardItemImage1.ImageName = itemconfig.picUrl;
                        GetUIPanel.awardItemText1.Text = shopItemData.content.items[0].count.ToString() + itemconfig.unit + itemconfig.itemName;
                        GetUIPanel.awardItemText1.gameObject.SetActive(true);
                        GetUIPanel.awardItemImage1.transform.localPosition = new Vector3(0,50);
                    }
                }else{
                    GetUIPanel.plusObj.gameObject.SetActive(false);
                    GetUIPanel.awardItemImage2.gameObject.SetActive(false);
                    GetUIPanel.awardItemImage1.gameObject.SetActive(false);
                }
            }
        }
    }
}

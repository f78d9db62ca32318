/*
 * A shop sub-panel built inside the tile panel's root that starts hidden; Show toggles it and
 * fires OnShowCall or OnHideCall. ShowItems adds one entry per store item whose first content item
 * has the id in hdlyItemId. Each entry's buy button passes its StoreItemData to
 * OnBuyItemClickCall. UpdateZuanshi sets the diamond balance text.
 */
using System;
using System.Collections.Generic;
using Avatar;
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class UIHaiDiLaoYueShop : ModuleUI
{
    public const string UIHaiDiLaoYueShopMediatorName = "UIHaiDiLaoYueShopMediatorName";
    public const string Name = "UIHaiDiLaoYueShop";

    private LGuiRootMgr mgr;

    private LGuiBase VContent;

    private LGuiBase btnClose;
    
    private LGuiBase zuanshi;
    private LGuiText zuanshiText;
    
    public Action<string, string, string, string> OnItemBuyClickCall;
    public Action<StoreItemData> OnBuyItemClickCall;
    public Action OnShowCall;
    public Action OnHideCall;

    private string hdlyItemId = "item:4520";
    
    public override void OnCreate(object arg)
    {
        // The argument must be the owning BaseUI, which UIHaiDiLaoYue passes as itself, because
        // its root and sorting layer are used.
        BaseUI baseUI = arg as BaseUI;
        mgr = LGuiGlobal.Mgr.CreateModule(baseUI.Root, "haidilaoyue_get", sortingLayerName: baseUI.SortingLayerName);
        VContent = mgr.Get("di_haidi");
        btnClose = mgr.Get("btn_Close");
        zuanshi = mgr.Get("zuanshi");
        zuanshiText = mgr.Get("Tx_zuanshi") as LGuiText;

        mgr.Get("BG").AddOnClick(null, btnAnimType: BtnAnimType.None);
        btnClose.AddOnClick(OnBtnClosePanel);
        
        zuanshi.gameObject.SetActive(true);


        // The shop starts hidden, and Show(false) also invokes OnHideCall if it is set.
        Show(false);
    }

    public void Show(bool isShow)
    {
        mgr.gameObject.SetActive(isShow);

        if (isShow)
        {
            OnShowCall?.Invoke();
        }
        else
        {
            OnHideCall?.Invoke();
        }
    }

    public void UpdateZuanshi(string diamondTxt)
    {
        zuanshiText.Text = diamondTxt;
    }
    
    private void OnBtnClosePanel(LGuiBase receiveObj, object arguments, object backArg)
    {
        Show(false);
    }

    public void ShowItems(Dictionary<string, StoreItemData> items)
    {
        if (items == null || items.Count == 0)
        {
            return;
        }
        
        foreach (var item in items)
        {
            // Only the first content item of each store item is checked against hdlyItemId.
            StoreItemContentItem contentItem = item.Value.storeItemContent.storeItemContentItems[0];

            if (contentItem.itemId != hdlyItemId)
            {
                continue;
            }
            
            // This local mgr shadows the field, so the field is reached as this.mgr to share its
            // sorting layer.
            LGuiRootMgr mgr = LGuiGlobal.Mgr.CreateModule(VContent, "haidilaoyue_Common", sortingLayerName:this.mgr.mSortingLayerName);
            (mgr.Get("Title") as LGuiText).Text = item.Value.displayName;
            (mgr.Get("Icon_Prize") as LGuiImage).ImageName = item.Value.pic;
            (mgr.Get("Tx_Get") as LGuiImageNum).Text = contentItem.priceDiamond.ToString();

            string youhuiStr = item.Value.tag;
            // The discount label is shown only when the item's tag is non-empty.
            mgr.Get("Lable_youhui").gameObject.SetActive(!string.IsNullOrEmpty(youhuiStr));
            (mgr.Get("tx_youhui") as LGuiText).Text = youhuiStr;

            // The item's StoreItemData is bound as the click argument and read back in
            // OnBuyItemClick.
            mgr.Get("btn_Get").AddOnClick(OnBuyItemClick, item.Value, btnAnimType: BtnAnimType.Scale);
        }
    }

    private void OnBuyItemClick(LGuiBase receiveObj, object arguments, object backArg)
    {
        StoreItemData data = (StoreItemData)arguments;

        OnBuyItemClickCall?.Invoke(data);
    }

    /// <summary>
    /// 初始化数据与各组件状态
    /// </summary>
    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIHaiDiLaoYueShopMediator(UIHaiDiLaoYueShopMediatorName, this));
    }
}

/*
 * Builds a grid of store entries from a list of StoreTableConfigData and tracks which entry is
 * selected by item id. It hands selection and purchase data to the owning UI through public
 * callbacks. RefreshHandler destroys the previous entries. For null or empty input it shows a
 * placeholder; otherwise it creates one Shop_Common module per entry with click handlers and grows
 * the content height past six entries. Clicking an entry or its buy button sets curId, updates the
 * highlights and sends a ToggleRefreshData to OnRefreshBuyWindowCall. InitHandler must run before
 * RefreshHandler, because it resolves root and VContent.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreUITableHandler : UIHandlerBase
{
    /// <summary>
    /// Parent of every entry module; its GridLayoutGroup cell height and RectTransform size drive
    /// the scroll height in RefreshHandler.
    /// </summary>
    LGui.LGuiBase VContent;

    LGui.LGuiRootMgr root;
    /// <summary>
    /// Placeholder created once, on the first empty refresh, under GridVScrollView, then only shown
    /// or hidden afterwards.
    /// </summary>
    LGui.LGuiRootMgr empty;

    class ShopCommonData
    {
        public LGui.LGuiRootMgr shopCommon;
        public string itemId;
    }
    /// <summary>
    /// Pairs each created module with its item id, so highlights can be switched without rebuilding
    /// the grid.
    /// </summary>
    List<ShopCommonData> shopCommons = new List<ShopCommonData>();
    /// <summary>
    /// Item id of the selected entry; null until the first click, and kept across RefreshHandler so
    /// rebuilt entries keep their highlight.
    /// </summary>
    string curId;

    string selectDays;

    /// <summary>
    /// Receives the clicked entry's item id after each entry click.
    /// </summary>
    public  System.Action<string> OnTableIconClickCall;

    public System.Action<int, string, string, string> itemBuyCall;

    /// <summary>
    /// Receives the assembled buy-window data, one toggle per purchase option.
    /// </summary>
    public System.Action<StoreBuyUI.ToggleRefreshData> OnRefreshBuyWindowCall;


    /// <summary>
    /// OnBuyItemClick invokes this without a null check, so it must be assigned before any buy
    /// button is clicked.
    /// </summary>
    public System.Action OnBuyItemClickCall;
    /// <summary>
    /// Keeps the root manager and looks up VContent; the base call also stores it as asz along with
    /// the owning BaseUI.
    /// </summary>
    public override void InitHandler(LGui.LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);
        root = lGuiRootMgr;
        VContent = root.Get("VContent");
    }
    public override void OnHide()
    {
        base.OnHide();
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    /// <summary>
    /// Turns each content item into a ToggleDaysData, keeping list order and stamping the table's
    /// itemId on every one. For example, content items for 7 and 30 days become two toggles, in
    /// that order.
    /// </summary>
    private void RefreshBuyWindow(StoreTableConfigData storeTableData)
    {
        List<StoreBuyUI.ToggleDaysData> list = new List<StoreBuyUI.ToggleDaysData>();
        foreach (var item in storeTableData.storeTableContent.storeTableContentItems)
        {
            var d = new StoreBuyUI.ToggleDaysData();

            d.SelectDay = item.days;
            d.presentPrice = item.presentPrice;
            // buyPrice starts equal to the present price; nothing here changes it.
            d.buyPrice = d.presentPrice;
            d.originPrice = item.originPrice;

            d.productId = item.productId;
            d.itemId = storeTableData.itemId;
            d.displayName = item.displayName;
            d.coinType = item.coinType;
            list.Add(d);
        }

        // The toggle list is sent with the table's picture, tag picture, title and description;
        // nothing is sent if no listener is set.
        OnRefreshBuyWindowCall?.Invoke(new StoreBuyUI.ToggleRefreshData
        {
            pic = storeTableData.pic,
            tagPicUrl = storeTableData.tagPicUrl,
            title = storeTableData.storeTableContent.title,
            des = storeTableData.storeTableContent.des,
            toggleDaysData = list
        });
    }

    /// <summary>
    /// Arguments is the StoreTableConfigData bound to the buy button in RefreshHandler.
    /// </summary>
    void OnBuyItemClick(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var data = (StoreTableConfigData)Arguments;
        // When the selection changes, this already refreshes the buy window once; the call after
        // OnBuyItemClickCall refreshes it again, so the window gets the data even when the entry
        // was already selected.
        RefreshTableState(data);
        OnBuyItemClickCall.Invoke();
        RefreshBuyWindow(data);
    }

    /// <summary>
    /// Acts only when the selection changes. A repeat click on the selected entry leaves every
    /// highlight and the buy window as they are.
    /// </summary>
    private void RefreshTableState(StoreTableConfigData storeTableData)
    {
        if (curId != storeTableData.itemId)
        {
            curId = storeTableData.itemId;
            RefreshBuyWindow(storeTableData);
            for (int j = 0; j < shopCommons.Count; j++)
            {
                // Lights Pitch_on and Icon_Pitch_on on each entry whose id equals curId and turns
                // them off on all the others.
                shopCommons[j].shopCommon.Get("Pitch_on").gameObject.SetActive(shopCommons[j].itemId == curId);
                shopCommons[j].shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(shopCommons[j].itemId == curId);
            }
        }
    }
    /// <summary>
    /// Repeats the selection logic of RefreshTableState inline, then notifies the listener and
    /// sends a report on every click.
    /// </summary>
    void OnTableIconClick(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var data = (StoreTableConfigData)Arguments;

        if (curId != data.itemId)
        {
            curId = data.itemId;
            RefreshBuyWindow(data);
            for (int j = 0; j < shopCommons.Count; j++)
            {
                shopCommons[j].shopCommon.Get("Pitch_on").gameObject.SetActive(shopCommons[j].itemId == curId);
                shopCommons[j].shopCommon.Get("Icon_Pitch_on").gameObject.SetActive(shopCommons[j].itemId == curId);
            }
        }
        // Runs even when the entry was already selected, unlike the selection block above.
        OnTableIconClickCall?.Invoke(data.itemId);


        // The event code and the clicked item id are reported on every click, repeats included.
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(22009.ToString(), new List<string>() { data.itemId });
    }
    /// <summary>
    /// data must be a List&lt;StoreTableConfigData&gt; or null; a null or empty list shows the
    /// placeholder and builds no entries.
    /// </summary>
    public override void RefreshHandler(object data)
    {
        // DestroyImmediate removes the old modules at once instead of at frame end, so they are
        // gone before new ones are added under VContent.
        if (shopCommons.Count > 0)
        {
            for (int i = 0; i < shopCommons.Count; i++)
            {
                GameObject.DestroyImmediate(shopCommons[i].shopCommon.gameObject);
            }
            shopCommons.Clear();
        }

        // If data is not such a list, tableList is null, and the Count check below only passes
        // safely when data itself is null.
        List<StoreTableConfigData> tableList = data as List<StoreTableConfigData>;
        if (data == null || tableList.Count == 0)
        {
            if (empty == null)
            {
                empty = LGui.LGuiGlobal.Mgr.CreateModule(root.Get("GridVScrollView"), "M_Nothing", 0, root.mSortingLayerName);
            }
            empty.gameObject.SetActive(true);
            return;
        }
        else
        {
            if (empty != null)
            {
                empty.gameObject.SetActive(false);
            }
        }

        // Six entries fit in the base height of 600, three to a row. Each further row, counted by
        // ceiling, adds one cell height. For example, 10 entries with a 200 cell height give
        // ceil(4/3)=2 rows, so 2*200+600 = 1000.
        int NotTables = 6;
        float realCeilHight = 600;
        shopCommons.Clear();

        foreach (var item in tableList)
        {
            var shop = LGui.LGuiGlobal.Mgr.CreateModule(VContent, "Shop_Common", 0, root.mSortingLayerName);
            shopCommons.Add(new ShopCommonData() { shopCommon = shop, itemId = item.itemId });

            (shop.Get("Icon_Assets_Shop") as LGui.LGuiImage).ImageName = item.pic;
            (shop.Get("Icon_Assets_Shop") as LGui.LGuiImage).SizeDelta = new Vector2(124, 124);
            (shop.Get("Title_Assets_Shop") as LGui.LGuiText).Text = item.title;
            (shop.Get("jiangquan") as LGui.LGuiImage).ImageName = item.tagPicUrl;
            // The whole config item is bound as the click argument, so the handlers get its id,
            // prices and content directly.
            shop.Get("Shop_Common").AddOnClick(OnTableIconClick, item, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);
            shop.Get("Tx_Show").gameObject.SetActive(false);
            // A buyable entry shows the buy button, price and coin icon; any other entry shows the
            // tips box with its BuyButton text instead.
            if (item.canBuy == true)
            {
                shop.Get("btn_Assets_Shop").gameObject.SetActive(true);
                shop.Get("btn_Assets_Shop").AddOnClick(OnBuyItemClick, item, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);

                // The price shown is the first content item's present price, so a buyable entry
                // needs at least one content item.
                shop.Get("Tx_Buy").gameObject.SetActive(true);
                (shop.Get("Tx_Buy") as LGuiImageNum).Text = item.storeTableContent.storeTableContentItems[0].presentPrice.ToString();
                (shop.Get("Icon_Buy") as LGui.LGuiImage).ImageName = "jinbi";
                shop.Get("di_Tips").gameObject.SetActive(false);
            }
            else {

                shop.Get("btn_Assets_Shop").gameObject.SetActive(false);
                shop.Get("di_Tips").gameObject.SetActive(true);
                shop.Get("Tx_Buy").gameObject.SetActive(true);
                (shop.Get("Tx_Tips_1") as LGui.LGuiText).Text = item.BuyButton;
            }
            // Restores the highlight from curId, so a selection made before the refresh stays
            // visible on the rebuilt entry.
            shop.Get("Pitch_on").gameObject.SetActive(item.itemId == curId);
            shop.Get("Icon_Pitch_on").gameObject.SetActive(item.itemId == curId);
            shop.Get("Tx_Assets_Shop_goumai").gameObject.SetActive(false);
            shop.Get("di_Buff").gameObject.SetActive(false);
            shop.Get("Lable").gameObject.SetActive(false);
        }
        var gridLayoutGroup = VContent.GetComponent<GridLayoutGroup>();
        var itemHight = gridLayoutGroup.cellSize.y;
        // With six or fewer entries the height is left unchanged, including any height set by an
        // earlier, longer list.
        if (tableList.Count - NotTables >= 1)
            VContent.GetComponent<RectTransform>().sizeDelta = new Vector2(VContent.GetComponent<RectTransform>().sizeDelta.x, Mathf.CeilToInt((float)(tableList.Count - NotTables) / 3) * itemHight + realCeilHight);

    }

}

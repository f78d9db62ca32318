/*
 * Mediator that lets the player page through the tables or backgrounds held in StoreTableProxy and
 * buy or wear the one shown. OnRegister fetches the proxies and calls UpdateState, which picks the
 * list from the proxy's dataType, marks entries as worn or not when opened from the bag, caches
 * the list, type and selected index, and shows that entry. The page callbacks move index around
 * the list with wrap-around and write it back with UpdateIndex. Buy opens StoreBuyUI and passes
 * the entry's price options through StoreBuyWinProxy and a RefreshBuyWindow notification. Use
 * sends a wear request unless the entry is already worn. A StoreTableUIUpdateUseState notification
 * reruns UpdateState.
 */
using System.Collections.Generic;
using PureMVC.Patterns.Mediator;
public class StoreTableUIMediator : Mediator
{
    public static string NAME = "StoreTableUIMediator";
    private StoreTableProxy storeTableProxy;
    private RoleProxy roleProxy;
    private StoreBuyWinProxy storeBuyWinProxy;
    /// <summary>
    /// Position in the cached list. It starts at the proxy's selectIndex and is written back after
    /// each page move.
    /// </summary>
    private int index;
    private List<StoreTableTempData> storeTableDatas;
    private List<StoreBGTempData> storeBGDatas;
    /// <summary>
    /// Type captured by UpdateState. Buy and use read it, while the page callbacks read the proxy's
    /// dataType directly.
    /// </summary>
    private StoreProxyBaseDataType storeProxyBaseDataType;
    public StoreTableUIMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // += appends to any handler the view already has instead of replacing it.
            GetStoreTableUI.OnBtnLeftPageClickCall += () =>
            {
                if (storeTableProxy.GetData.dataType == StoreProxyBaseDataType.table)
                {
                    // Adding Count before subtracting keeps the left operand non-negative, since
                    // C# % keeps the sign. With 5 entries, index 0 gives (0 + 5 - 1) % 5 = 4. An
                    // empty list makes % throw DivideByZeroException.
                    index = (index + storeTableDatas.Count - 1) % storeTableDatas.Count;
                    GetStoreTableUI.LoadTable(storeTableDatas[index].storeTableDatas.objUrl);
                    var storeGiftBaseData = storeTableDatas[index].storeTableDatas;
                    // The buy button shows the first price option's coin type and price, the
                    // content title, and the entry's own userState.
                    GetStoreTableUI.UpdateBuyBtn(storeGiftBaseData.storeTableContent.storeTableContentItems[0].coinType, storeGiftBaseData.storeTableContent.storeTableContentItems[0].presentPrice.ToString(), storeGiftBaseData.storeTableContent.title, storeTableDatas[index].userState);
                }
                else if (storeTableProxy.GetData.dataType == StoreProxyBaseDataType.bg)
                {
                    index = (index + storeBGDatas.Count - 1) % storeBGDatas.Count;
                    GetStoreTableUI.LoadBG(storeBGDatas[index].storeBGDatas.objUrl);
                    var storeGiftBaseData = storeBGDatas[index].storeBGDatas;
                    GetStoreTableUI.UpdateBuyBtn(storeGiftBaseData.storeBGContent.storeBGContentItems[0].coinType, storeGiftBaseData.storeBGContent.storeBGContentItems[0].presentPrice.ToString(), storeGiftBaseData.storeBGContent.title, storeBGDatas[index].userState);
                }
                // Written back so the proxy's selection follows the page shown. A dataType of
                // neither kind still writes the unchanged index.
                storeTableProxy.UpdateIndex(index);
            };

            GetStoreTableUI.OnBtnRightPageClickCall += () =>
            {
                if (storeTableProxy.GetData.dataType == StoreProxyBaseDataType.table)
                {
                    // Forward moves wrap the same way: with 5 entries, index 4 gives (4 + 5 + 1) %
                    // 5 = 0.
                    index = (index + storeTableDatas.Count + 1) % storeTableDatas.Count;
                    GetStoreTableUI.LoadTable(storeTableDatas[index].storeTableDatas.objUrl);
                    var storeGiftBaseData = storeTableDatas[index].storeTableDatas;
                    GetStoreTableUI.UpdateBuyBtn(storeGiftBaseData.storeTableContent.storeTableContentItems[0].coinType, storeGiftBaseData.storeTableContent.storeTableContentItems[0].presentPrice.ToString(), storeGiftBaseData.storeTableContent.title, storeTableDatas[index].userState);
                }
                else if (storeTableProxy.GetData.dataType == StoreProxyBaseDataType.bg)
                {
                    index = (index + storeBGDatas.Count + 1) % storeBGDatas.Count;
                    GetStoreTableUI.LoadBG(storeBGDatas[index].storeBGDatas.objUrl);
                    var storeGiftBaseData = storeBGDatas[index].storeBGDatas;
                    GetStoreTableUI.UpdateBuyBtn(storeGiftBaseData.storeBGContent.storeBGContentItems[0].coinType, storeGiftBaseData.storeBGContent.storeBGContentItems[0].presentPrice.ToString(), storeGiftBaseData.storeBGContent.title, storeBGDatas[index].userState);
                }
                storeTableProxy.UpdateIndex(index);
            };

            GetStoreTableUI.OnBtnOutClickCall += () =>
            {
                // Exit reopens the screen the player came from. For the bag, it also requests the
                // item list again, with itemId -1 in the request. Any other enterUIName reopens
                // nothing.
                if (storeTableProxy.GetData.enterUIName == StoreUI.Name)
                {
                    ApplicationFacade.Instance.CreateUIHandle(StoreUI.Name, null, UIManager.UIOpenAction.DestorySameLayer, false);
                }
                else if (storeTableProxy.GetData.enterUIName == "UIBagPanel")
                {
                    ApplicationFacade.Instance.CreateUIHandle("UIBagPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);

                    BagRequestData bagRequestData = new BagRequestData();
                    bagRequestData.action = BagRequestData.BagRequestType.list.ToString();
                    bagRequestData.itemId = -1;
                    SendNotification("item5List", bagRequestData);
                }
            };

            GetStoreTableUI.OnBtnBuyCall += () =>
            {
                // The buy window is requested before RefreshBuyWindow runs. The data reaches it
                // either through the notification or, when its mediator registers afterwards,
                // through StoreBuyWinProxy.
                ApplicationFacade.Instance.CreateUIHandle("StoreBuyUI", null, UIManager.UIOpenAction.DestorySameLayer, false);

                if (storeProxyBaseDataType == StoreProxyBaseDataType.table)
                {
                    RefreshBuyWindow(storeTableDatas[index].storeTableDatas);
                }
                else if (storeProxyBaseDataType == StoreProxyBaseDataType.bg)
                {
                    RefreshBuyWindow(storeBGDatas[index].storeBGDatas);
                }
            };

            GetStoreTableUI.OnBtnEquipClickCall += () =>
            {
                // If itemId equals "item:" plus the worn kind id (for example "item:12" for kind
                // 12), the entry is already worn and no request is sent. With nothing worn, the
                // request is always sent.
                string itemId = "";
                if (storeProxyBaseDataType == StoreProxyBaseDataType.table)
                {
                    itemId = storeTableDatas[index].storeTableDatas.itemId;
                    if (roleProxy.GetData.wearingTableData == null || "item:" + roleProxy.GetData.wearingTableData.itemKindId != itemId)
                    {
                        // The request carries the entry's wearItemId, not its itemId, and
                        // WearTypeProperty is set to shop before it is sent.
                        BagRequestData bagRequestData = new BagRequestData();
                        bagRequestData.action = BagRequestData.BagRequestType.wear.ToString();
                        bagRequestData.itemId = storeTableDatas[index].storeTableDatas.wearItemId;
                        roleProxy.WearTypeProperty = RoleProxy.WearType.shop;
                        SendNotification("item5List", bagRequestData);
                    }
                }
                else if (storeProxyBaseDataType == StoreProxyBaseDataType.bg)
                {
                    itemId = storeBGDatas[index].storeBGDatas.itemId;
                    if (roleProxy.GetData.wearingBGData == null || "item:" + roleProxy.GetData.wearingBGData.itemKindId != itemId)
                    {
                        BagRequestData bagRequestData = new BagRequestData();
                        bagRequestData.action = BagRequestData.BagRequestType.wear.ToString();
                        bagRequestData.itemId = storeBGDatas[index].storeBGDatas.wearItemId;
                        roleProxy.WearTypeProperty = RoleProxy.WearType.shop;
                        SendNotification("item5List", bagRequestData);
                    }
                }
            };
        }
    }

    private void RefreshBuyWindow(StoreTableConfigData storeTableData)
    {
        // Each content item becomes one day option. buyPrice starts equal to presentPrice, and
        // itemId comes from the config, so every option shares it.
        List<StoreBuyUI.ToggleDaysData> toggleDaysDatas = new List<StoreBuyUI.ToggleDaysData>();
        foreach (var item in storeTableData.storeTableContent.storeTableContentItems)
        {
            var toggleDaysData = new StoreBuyUI.ToggleDaysData();
            toggleDaysData.SelectDay = item.days;
            toggleDaysData.presentPrice = item.presentPrice;
            toggleDaysData.buyPrice = toggleDaysData.presentPrice;
            toggleDaysData.originPrice = item.originPrice;
            toggleDaysData.productId = item.productId;
            toggleDaysData.itemId = storeTableData.itemId;
            toggleDaysData.displayName = item.displayName;
            toggleDaysData.coinType = item.coinType;
            toggleDaysDatas.Add(toggleDaysData);
        }
        StoreBuyUI.ToggleRefreshData toggleRefreshData = new StoreBuyUI.ToggleRefreshData()
        {
            pic = storeTableData.pic,
            tagPicUrl = storeTableData.tagPicUrl,
            title = storeTableData.storeTableContent.title,
            des = storeTableData.storeTableContent.des,
            toggleDaysData = toggleDaysDatas
        };

        // Stored before notifying, so a buy window whose mediator registers later still finds the
        // data in OnRegister. The notification name matches StoreBuyUIMediator's RefreshBuyWindow
        // constant.
        storeBuyWinProxy.GetData.toggleRefreshData = toggleRefreshData;

        SendNotification("RefreshBuyWindow", toggleRefreshData);
    }


    /// <summary>
    /// Same conversion for background configs, reading storeBGContent instead of storeTableContent.
    /// </summary>
    private void RefreshBuyWindow(StoreBGConfigData storeBGData)
    {
        List<StoreBuyUI.ToggleDaysData> toggleDaysDatas = new List<StoreBuyUI.ToggleDaysData>();
        foreach (var item in storeBGData.storeBGContent.storeBGContentItems)
        {
            var toggleDaysData = new StoreBuyUI.ToggleDaysData();
            toggleDaysData.SelectDay = item.days;
            toggleDaysData.presentPrice = item.presentPrice;
            toggleDaysData.buyPrice = toggleDaysData.presentPrice;
            toggleDaysData.originPrice = item.originPrice;
            toggleDaysData.productId = item.productId;
            toggleDaysData.itemId = storeBGData.itemId;
            toggleDaysData.displayName = item.displayName;
            toggleDaysData.coinType = item.coinType;
            toggleDaysDatas.Add(toggleDaysData);
        }
        StoreBuyUI.ToggleRefreshData toggleRefreshData = new StoreBuyUI.ToggleRefreshData()
        {
            pic = storeBGData.pic,
            tagPicUrl = storeBGData.tagPicUrl,
            title = storeBGData.storeBGContent.title,
            des = storeBGData.storeBGContent.des,
            toggleDaysData = toggleDaysDatas
        };

        storeBuyWinProxy.GetData.toggleRefreshData = toggleRefreshData;

        SendNotification("RefreshBuyWindow", toggleRefreshData);
    }

    protected StoreTableUI GetStoreTableUI { get { return ViewComponent as StoreTableUI; } }

    public override void OnRegister()
    {
        base.OnRegister();
        // StoreTableProxy and RoleProxy are required and throw if missing; a missing
        // StoreBuyWinProxy is only logged.
        storeTableProxy = Facade.RetrieveProxy("StoreTableProxy") as StoreTableProxy;
        if (storeTableProxy == null)
            throw new System.Exception("StoreTableProxy is null");
        roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
            throw new System.Exception("roleProxy is null");
        storeBuyWinProxy = Facade.RetrieveProxy(StoreBuyWinProxy.NAME) as StoreBuyWinProxy;
        if (storeBuyWinProxy == null)
        {
            UnityEngine.Debug.LogError("storeBuyWinProxy is null");
        }
        // UpdateState runs only after the lookups because it reads both StoreTableProxy and
        // RoleProxy.
        UpdateState();
    }

    public override void OnRemove()
    {
        base.OnRemove();
        Facade.RemoveProxy("StoreTableProxy");
    }

    /// <summary>
    /// Holds the one notification name this mediator listens to.
    /// </summary>
    public class StoreTableUINotification
    {
        public const string StoreTableUIUpdateUseState = "StoreTableUIUpdateUseState";
    }
    public override string[] ListNotificationInterests()
    {
        List<string> notifications = new List<string>();
        notifications.Add(StoreTableUINotification.StoreTableUIUpdateUseState);
        return notifications.ToArray();
    }

    private void UpdateState()
    {
        if (storeTableProxy.GetData.dataType == StoreProxyBaseDataType.table)
        {
            // 初始化使用态
            if (GetStoreTableUI.openFromUI == StoreTableUI.OpenFromUI.bag)
            {
                // Use state is recomputed only for screens opened from the bag; from the store,
                // entries keep the userState they already have. This path reads
                // wearingTableData.itemKindId for every entry, so a worn table must be set.
                foreach (var item in storeTableProxy.GetData.storeTableList)
                {
                    if (item.storeTableDatas.itemId == "item:" + roleProxy.GetData.wearingTableData.itemKindId)
                    {
                        item.userState = StoreTableUI.UserState.equip;
                    }
                    else
                    {
                        item.userState = StoreTableUI.UserState.unequip;
                    }
                }
            }

            // The list is assigned by reference, so the userState changes above are visible
            // through the proxy as well.
            storeTableDatas = storeTableProxy.GetData.storeTableList;
            storeProxyBaseDataType = StoreProxyBaseDataType.table;
            // selectIndex must lie within the list, and the entry needs at least one content item,
            // because item [0] is read below.
            index = storeTableProxy.GetData.selectIndex;
            var storeGiftBaseData = storeTableDatas[index].storeTableDatas;
            GetStoreTableUI.LoadTable(storeGiftBaseData.objUrl);
            GetStoreTableUI.UpdateBuyBtn(storeGiftBaseData.storeTableContent.storeTableContentItems[0].coinType, storeGiftBaseData.storeTableContent.storeTableContentItems[0].presentPrice.ToString(), storeGiftBaseData.storeTableContent.title, storeTableDatas[index].userState);
        }
        else if (storeTableProxy.GetData.dataType == StoreProxyBaseDataType.bg)
        {
            // 初始化使用态
            if (GetStoreTableUI.openFromUI == StoreTableUI.OpenFromUI.bag)
            {
                // Same rule for backgrounds, using wearingBGData, which must be set when the
                // screen is opened from the bag.
                foreach (var item in storeTableProxy.GetData.storeBGList)
                {
                    if (item.storeBGDatas.itemId == "item:" + roleProxy.GetData.wearingBGData.itemKindId)
                    {
                        item.userState = StoreTableUI.UserState.equip;
                    }
                    else
                    {
                        item.userState = StoreTableUI.UserState.unequip;
                    }
                }
            }

            storeBGDatas = storeTableProxy.GetData.storeBGList;
            storeProxyBaseDataType = StoreProxyBaseDataType.bg;
            index = storeTableProxy.GetData.selectIndex;
            var storeGiftBaseData = storeBGDatas[index].storeBGDatas;
            // Backgrounds load as an image through LoadBG, while tables load as a 3D prefab
            // through LoadTable.
            GetStoreTableUI.LoadBG(storeGiftBaseData.objUrl);
            GetStoreTableUI.UpdateBuyBtn(storeGiftBaseData.storeBGContent.storeBGContentItems[0].coinType, storeGiftBaseData.storeBGContent.storeBGContentItems[0].presentPrice.ToString(), storeGiftBaseData.storeBGContent.title, storeBGDatas[index].userState);
        }
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        string notifName = notification.Name;
        switch (notifName)
        {
            case StoreTableUINotification.StoreTableUIUpdateUseState:
                {
                    // Reruns the whole setup: it reloads the entry at the proxy's selectIndex and
                    // refreshes its buttons.
                    UpdateState();
                }
                break;
            default:
                break;
        }
    }
}

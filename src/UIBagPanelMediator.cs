/*
 * Connects the bag panel to the game's proxies and notifications. The constructor fetches the role
 * and game-data proxies, throwing if either is missing, then fills the panel's hooks and the tab
 * handlers' callbacks. On show it loads store and game data and dresses the avatar; on close it
 * returns to the main UI. Detail clicks either request a wear or open the store table window
 * prefilled with purchase options. HandleNotification feeds fresh bag data into each tab through
 * the Get*List filters, two of which also cache the owned tables and backgrounds that the detail
 * callbacks read later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using PureMVC.Patterns.Command;
using LGui;
using DG.Tweening;
using System;
using System.Linq;
public class UIBagPanelMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string UIBagMediatorName = "UIBagMediatorName";

    private RoleProxy roleProxy;

    private GameDataProxy gameDataProxy;

    private StoreProxy storeProxy;

    private StoreBuyWinProxy storeBuyWinProxy;

    /// <summary>
    /// Owned, unexpired tables and backgrounds from the latest InitBag. GetTableList and GetBGList
    /// set them and the table and background detail callbacks read them, so InitBag must have run
    /// before those callbacks fire.
    /// </summary>
    private List<BagDetail> curBGList;

    private List<BagDetail> curTableList;

    /// <summary>
    /// Blur background name last applied to the panel; compared before ChangeBG so an unchanged
    /// background is not reloaded.
    /// </summary>
    private string bgName;

    protected UIBagPanel GetUIBagPanel
    {
        get
        {
            // Null when the view component is not a UIBagPanel.
            return ViewComponent as UIBagPanel;
        }
    }

    public UIBagPanelMediator(string mediatorName, System.Object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Hooks are wired only when a view is given. The handlerDic lookups below need the panel's
        // OnCreate to have filled every tab entry, and a handler of another type makes the as
        // casts yield null.
        if (viewComponent != null)
        {
            // Runs first so roleProxy and gameDataProxy are set before any hook can fire.
            InitData();

            // Hides the avatar when the panel is disposed, provided the role proxy was found.
            GetUIBagPanel.OnDisposeCallBack += () =>
            {
                if (roleProxy != null)
                {
                    roleProxy.GetData.HideAvatar();
                }
            };

            GetUIBagPanel.OnBtnStoreClickCall += () =>
            {
                // Clears the avatar animation type before opening the store, hiding other UIs on
                // the same layer.
                roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.NULL;
                ApplicationFacade.Instance.CreateUIHandle("StoreUI", null, UIManager.UIOpenAction.HideSameLayer);
            };

            (GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.suit].uIHandlerBase as BagUISuitHandler).OnBtnDetailCall += (object arg) =>
            {
                // Clicking the avatar already worn does nothing. Otherwise the wear is marked as
                // coming from the shop and item5List is sent with a wear request for that item id.
                int tempItemId = (arg as BagUISuitHandler.BtnDetailArguments).itemId;
                if (roleProxy.GetData.wearingAvatarData != null && roleProxy.GetData.wearingAvatarData.itemId == tempItemId)
                {
                    return;
                }

                var sendData = new BagRequestData();
                sendData.action = "wear";
                sendData.itemId = tempItemId;
                roleProxy.WearTypeProperty = RoleProxy.WearType.shop;
                SendNotification("item5List", sendData);
            };

            (GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.item].uIHandlerBase as BagUIItemHandler).OnBtnJumpToStoreItemClickCall +=
            () =>
            {
                // Clears the animation type, opens the store, then selects its Pro tab through
                // RefreshStoreSelectState.
                roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.NULL;
                ApplicationFacade.Instance.CreateUIHandle("StoreUI", UIManager.UIOpenAction.HideSameLayer, UIManager.UIOpenAction.DestorySameLayer);
                SendNotification("RefreshStoreSelectState", StoreUI.StoreHandlerTpye.Pro);
            };

            (GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.table].uIHandlerBase as BagUITableHandler).OnBtnDetailCall +=
            (object arg) =>
            {
                // Collects store table configs for owned tables, matching each owned kind against
                // configs by the key "item:" plus kind id and stamping each match with the owned
                // item's id. Example: owned kind 4605 with item id 77 matches the config whose
                // itemId is item:4605, which then gets wearItemId 77.
                var tableArg = arg as BagUITableHandler.BtnDetailArguments;
                var storeTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreTableProxy>();
                this.storeProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreProxy>();
                var itemInfo = new List<StoreTableConfigData>();

                foreach (var item in curTableList)
                {
                    foreach (var storeTable in storeProxy.GetData.StoreTableList)
                    {
                        if ("item:" + item.itemKindId == storeTable.itemId)
                        {
                            storeTable.wearItemId = item.itemId;
                            itemInfo.Add(storeTable);
                        }
                    }
                }

                storeTableProxy.UpdateStoreTableList(itemInfo);
                // The clicked table's position in that list becomes the store's current index. The
                // dictionary lookup throws if the store has no entry for the clicked kind.
                var index = storeTableProxy.UpdateIndex(itemInfo.IndexOf(storeProxy.GetData.storeTableDatas["item:" + tableArg.itemKindId]));
                // Use state is refreshed before the entry at that index is read.
                storeTableProxy.AfterEquipUpdateTableUseState();
                var tableDataItem = storeTableProxy.GetData.storeTableList[index].storeTableDatas;
                // Records the bag as the entry UI; the store table UI then opens with the bag as
                // its origin and keeps other same-layer UIs.
                storeTableProxy.GetData.enterUIName = "UIBagPanel";
                //跳出对应的牌桌
                ApplicationFacade.Instance.CreateUIHandle("StoreTableUI", StoreTableUI.OpenFromUI.bag, UIManager.UIOpenAction.StayOtherSameLayer);

                var storeTableDatas = storeProxy.GetData.storeTableDatas["item:" + tableArg.itemKindId];
                var toggleDaysDatas = new List<StoreBuyUI.ToggleDaysData>();
                // One day option per content item, with the buy price starting at the present
                // price.
                foreach (var item in storeTableDatas.storeTableContent.storeTableContentItems)
                {
                    var item2 = new StoreBuyUI.ToggleDaysData();
                    item2.SelectDay = item.days;
                    item2.presentPrice = item.presentPrice;
                    item2.buyPrice = item2.presentPrice;
                    item2.originPrice = item.originPrice;
                    item2.productId = item.productId;
                    item2.itemId = storeTableDatas.itemId;
                    item2.displayName = item.displayName;
                    item2.coinType = item.coinType;
                    toggleDaysDatas.Add(item2);
                }
                var toggleRefreshData = new StoreBuyUI.ToggleRefreshData
                {
                    pic = tableDataItem.pic,
                    tagPicUrl = tableDataItem.tagPicUrl,
                    title = tableDataItem.storeTableContent.title,
                    des = tableDataItem.storeTableContent.des,
                    toggleDaysData = toggleDaysDatas
                };
                // The buy window data is stored on the proxy and sent with RefreshBuyWindow.
                // Without a registered StoreBuyWinProxy, an error is logged and nothing is sent.
                this.storeBuyWinProxy = Facade.RetrieveProxy(StoreBuyWinProxy.NAME) as StoreBuyWinProxy;

                if (this.storeBuyWinProxy == null)
                {
                    Debug.LogError("StoreBuyWinProxy is null");
                    return;
                }
                this.storeBuyWinProxy.GetData.toggleRefreshData = toggleRefreshData;
                this.SendNotification("RefreshBuyWindow", toggleRefreshData);

            };

            (GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.bg].uIHandlerBase as BagUIBGHandler).OnBtnDetailCall +=
            (object arg) =>
            {
                // Follows the table callback's flow over backgrounds: curBGList is matched against
                // StoreBGList, the chosen entry's index is set, and the buy window is filled.
                var bgArg = arg as BagUIBGHandler.BtnDetailArguments;
                var storeTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreTableProxy>();
                this.storeProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreProxy>();
                var itemInfo = new List<StoreBGConfigData>();
                foreach (var item in curBGList)
                {
                    foreach (var storeBG in storeProxy.GetData.StoreBGList)
                    {
                        if ("item:" + item.itemKindId == storeBG.itemId)
                        {
                            storeBG.wearItemId = item.itemId;
                            itemInfo.Add(storeBG);
                        }
                    }
                }

                storeTableProxy.UpdateStoreBGList(itemInfo);
                var index = storeTableProxy.UpdateIndex(itemInfo.IndexOf(storeProxy.GetData.storeBGDatas["item:" + bgArg.itemKindId]));
                // Here the entry is read before AfterEquipUpdateBGUseState runs, and the store
                // table UI opens hiding other same-layer UIs.
                var bGDataItem = storeTableProxy.GetData.storeBGList[index].storeBGDatas;
                storeTableProxy.AfterEquipUpdateBGUseState();
                storeTableProxy.GetData.enterUIName = "UIBagPanel";
                //跳出对应的牌桌
                ApplicationFacade.Instance.CreateUIHandle("StoreTableUI", StoreTableUI.OpenFromUI.bag, UIManager.UIOpenAction.HideSameLayer);

                var storeBGDatas = storeProxy.GetData.storeBGDatas["item:" + bgArg.itemKindId];
                var toggleDaysDatas = new List<StoreBuyUI.ToggleDaysData>();
                foreach (var item in storeBGDatas.storeBGContent.storeBGContentItems)
                {
                    var item2 = new StoreBuyUI.ToggleDaysData();
                    item2.SelectDay = item.days;
                    item2.presentPrice = item.presentPrice;
                    item2.buyPrice = item2.presentPrice;
                    item2.originPrice = item.originPrice;
                    item2.itemId = storeBGDatas.itemId;
                    item2.productId = item.productId;
                    item2.displayName = item.displayName;
                    item2.coinType = item.coinType;
                    toggleDaysDatas.Add(item2);
                }

                // Picture and tag come from the store's background data for the clicked kind.
                var toggleRefreshData = new StoreBuyUI.ToggleRefreshData
                {
                    pic = storeBGDatas.pic,
                    tagPicUrl = storeBGDatas.tagPicUrl,
                    title = storeBGDatas.storeBGContent.title,
                    des = storeBGDatas.storeBGContent.des,
                    toggleDaysData = toggleDaysDatas
                };
                this.storeBuyWinProxy = Facade.RetrieveProxy(StoreBuyWinProxy.NAME) as StoreBuyWinProxy;

                if (this.storeBuyWinProxy == null)
                {
                    Debug.LogError("StoreBuyWinProxy is null");
                    return;
                }
                this.storeBuyWinProxy.GetData.toggleRefreshData = toggleRefreshData;
                this.SendNotification("RefreshBuyWindow", toggleRefreshData);
            };

            // Assigned with =, so it replaces any earlier show hook, unlike the += hooks above.
            GetUIBagPanel.OnShowCall = () =>
            {
                // Each show requests store data with action ui and refreshes game data.
                this.SendNotification("store5CliCmd", new Store5CliData() { action = "ui" });
                this.SendNotification("game_dataCliCmd");
                if (roleProxy != null)
                {
                    // fromEquip shows the avatar with its pending animation type, then resets that
                    // type to NULL; shop re-wears the current kind. Either way the mode returns to
                    // shop, so the next show takes the shop path unless fromEquip is set again.
                    if (roleProxy.WearTypeProperty == RoleProxy.WearType.fromEquip)
                    {
                        roleProxy.GetData.ShowAvatar(new ShowAavatarInfo
                        {
                            parentNode = GetUIBagPanel.CenterRoot.transform,
                            rotateController = GetUIBagPanel.roleRotate.gameObject,
                            avatarAnimType = roleProxy.GetData.wearingAvatarData.avatarAnimType,
                            shadowName = "Avatar/Effects/Fx_Role_Shadow_Shop",
                            sortLayerName = GetUIBagPanel.SortingLayerName,
                        });
                        roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.NULL;
                    }
                    else if (roleProxy.WearTypeProperty == RoleProxy.WearType.shop)
                    {
                        WearAvatar(roleProxy.GetData.wearingAvatarData.itemKindId);
                    }
                    roleProxy.WearTypeProperty = RoleProxy.WearType.shop;
                }

                // The background changes only when the worn blur background differs from bgName.
                if (this.bgName != roleProxy.GetData.wearingBGData.blurBGName)
                {
                    this.bgName = roleProxy.GetData.wearingBGData.blurBGName;
                    GetUIBagPanel.ChangeBG(bgName);
                }
            };

            GetUIBagPanel.OnBtnCloseCall += () =>
            {
                // Sets animation type other2Main, refreshes game data, destroys this panel, opens
                // MainUI, and saves the new-item list that OnBtnClose pruned just before.
                roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
                this.SendNotification("game_dataCliCmd");
                UIManager.DestroyUI("UIBagPanel");
                ApplicationFacade.Instance.CreateUIHandle("MainUI", null, UIManager.UIOpenAction.DestorySameLayer);
                GameConstDataMgr.SaveNewItemListConfig();
            };
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    private void InitData()
    {
        this.roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;

        if (roleProxy == null)
        {
            // Both proxies are required; a missing one throws, and the constructor stops before
            // wiring any hook.
            throw new Exception("RoleProxyis null.");
        }

        this.gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;

        if (gameDataProxy == null)
        {
            throw new Exception(GameDataProxy.NAME + "is null.");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// These names match two of the notification strings listed below.
    /// </summary>
    public class BagUINotification
    {
        public const string BagUIWearTable = "BagUIWearTable";
        public const string BagUIWearBG = "BagUIWearBG";
    }

    public override string[] ListNotificationInterests()
    {
        // Only these names reach HandleNotification, so a new case there needs its name added here
        // too.
        List<string> lstInterest = new List<string>();
        lstInterest.Add("InitBag");
        lstInterest.Add("BagUIWear");
        lstInterest.Add("DestoryBag");
        lstInterest.Add("OnStoreDataInit");
        lstInterest.Add("BagUIWearTable");
        lstInterest.Add("BagUIWearBG");
        lstInterest.Add("WearChangeBG");
        return lstInterest.ToArray();
    }

    /// <summary>
    /// 处理接收到的消息
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "WearChangeBG":
                // Ignored while the panel is inactive. bgName then stays stale, so the show hook's
                // comparison picks up the change later.
                if (GetUIBagPanel.IsActive && this.bgName != roleProxy.GetData.wearingBGData.blurBGName)
                {
                    this.bgName = roleProxy.GetData.wearingBGData.blurBGName;
                    GetUIBagPanel.ChangeBG(roleProxy.GetData.wearingBGData.blurBGName);
                }
                break;

            // Store item data goes only to the item tab.
            case "OnStoreDataInit":
                (GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.item].uIHandlerBase as BagUIItemHandler).InitData(notification.Body as Dictionary<string, StoreItemData>);
                break;

            case "DestoryBag":
                GetUIBagPanel.Dispose();
                break;

            case "InitBag": //初始化包裹数据
                // Each tab gets its own filtered view of the same BagData. Suit, background and
                // table also receive the worn data and server time, while overdue receives
                // outDateId directly. The table and background filters also refresh the cached
                // lists the detail callbacks use.
                GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.suit].uIHandlerBase.RefreshHandler(new BagUISuitHandler.BagSuitData { curItemList = GetAvatarList(notification.Body as BagData), wearingAvatarData = roleProxy.GetData.wearingAvatarData, curSvrTime = (int)gameDataProxy.CurSvrTime() });
                GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.item].uIHandlerBase.RefreshHandler(GetItemList(notification.Body as BagData));
                GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.bg].uIHandlerBase.RefreshHandler(new BagUIBGHandler.BagBGData { curItemList = GetBGList(notification.Body as BagData), wearingBGData = roleProxy.GetData.wearingBGData, curSvrTime = (int)gameDataProxy.CurSvrTime() });
                GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.table].uIHandlerBase.RefreshHandler(new BagUITableHandler.BagTableData { curItemList = GetTableList(notification.Body as BagData), wearingTableData = roleProxy.GetData.wearingTableData, curSvrTime = (int)gameDataProxy.CurSvrTime() });
                GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.outdate].uIHandlerBase.RefreshHandler((notification.Body as BagData).outDateId);
                break;

            case "BagUIWear":
                // Wear requests are applied only while the panel is active.
                if (GetUIBagPanel.IsActive)
                {
                    WearAvatar((int)notification.Body);
                }
                break;
            // Table and background wear updates pass a string body to the matching tab only.
            case "BagUIWearTable":
                (GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.table].uIHandlerBase as BagUITableHandler).RefreshWearTable((string)notification.Body);
                break;
            case "BagUIWearBG":
                (GetUIBagPanel.handlerDic[UIBagPanel.BagHandleType.bg].uIHandlerBase as BagUIBGHandler).RefreshWearBG((string)notification.Body);
                break;

        }
    }

    private void WearAvatar(int ID)
    {
        // Example: ID 5003 gives key item:5003. An ID without an avatar config returns without
        // changing the avatar.
        string bagItemKindId = "item:" + ID;
        AvatarConfig avatarConfig = null;
        if (GameConstDataMgr.avatarConfig.ContainsKey(bagItemKindId))
        {
            avatarConfig = GameConstDataMgr.avatarConfig[bagItemKindId];
        }
        if (avatarConfig == null)
        {
            return;
        }
        if (roleProxy != null)
        {
            // The avatar is rebuilt under the panel's center root with its rotation controller,
            // using the current animation type.
            roleProxy.GetData.ChangeAvatarPrefabAndShow(ID, new AavatarBasicInfo(), new ShowAavatarInfo
            {
                parentNode = GetUIBagPanel.CenterRoot.transform,
                rotateController = GetUIBagPanel.roleRotate.gameObject,
                avatarAnimType = roleProxy.GetData.wearingAvatarData.avatarAnimType,
                shadowName = "Avatar/Effects/Fx_Role_Shadow_Shop",
                sortLayerName = GetUIBagPanel.SortingLayerName,
            });
        }
    }

    private List<BagDetail> GetAvatarList(BagData bagData)
    {
        // Server time is read once per call, so every detail is judged against the same instant.
        var svrTime = (int)gameDataProxy.CurSvrTime();
        var items = new List<BagDetail>();
        if (bagData != null)
        {
            for (int i = 0; i < bagData.details.Count; i++)
            {
                var itemTime = bagData.details[i].time;
                var instvrTime = itemTime - svrTime;

                // Kept when time is 0 or lies after server time. Example: with server time 1000,
                // time 1500 gives 500 and is kept, time 900 gives -100 and is dropped, and time
                // 1000 gives 0 and is dropped.
                if (itemTime == 0 || instvrTime > 0)
                {
                    // Suit kinds are 5001 through 5998.
                    if (bagData.details[i].itemKindId >= 5001
                                && bagData.details[i].itemKindId < 5999)
                    {
                        items.Add(bagData.details[i]);
                    }
                }
            }
        }
        // A null bagData yields an empty list.
        return items;
    }

    private List<BagDetail> GetItemList(BagData bagData)
    {
        var svrTime = (int)gameDataProxy.CurSvrTime();
        var items = new List<BagDetail>();
        if (bagData != null)
        {
            for (int i = 0; i < bagData.details.Count; i++)
            {
                var itemTime = bagData.details[i].time;
                var instvrTime = itemTime - svrTime;

                if (itemTime == 0 || instvrTime > 0)
                {
                    // Only these four kind ids count as items.
                    if (bagData.details[i].itemKindId == 4513
                                || bagData.details[i].itemKindId == 4515
                                || bagData.details[i].itemKindId == 4520
                                || bagData.details[i].itemKindId == 8106)
                    {
                        items.Add(bagData.details[i]);
                    }
                }
            }
        }
        return items;
    }

    private List<BagDetail> GetTableList(BagData bagData)
    {
        var svrTime = (int)gameDataProxy.CurSvrTime();
        // Replaced on every call, so the table detail callback sees the latest InitBag result.
        this.curTableList = new List<BagDetail>();
        if (bagData != null)
        {
            for (int i = 0; i < bagData.details.Count; i++)
            {
                var itemTime = bagData.details[i].time;
                var instvrTime = itemTime - svrTime;
                if (itemTime == 0 || instvrTime > 0)
                {
                    // Table kinds are 4601 through 4698.
                    if (bagData.details[i].itemKindId >= 4601
                                && bagData.details[i].itemKindId < 4699)
                    {
                        curTableList.Add(bagData.details[i]);
                    }
                }
            }
        }
        return curTableList;
    }

    private List<BagDetail> GetBGList(BagData bagData)
    {
        // Replaced on every call, like curTableList, for the background detail callback.
        this.curBGList = new List<BagDetail>();
        var svrTime = (int)gameDataProxy.CurSvrTime();
        if (bagData != null)
        {
            for (int i = 0; i < bagData.details.Count; i++)
            {
                var itemTime = bagData.details[i].time;
                var instvrTime = itemTime - svrTime;
                if (itemTime == 0 || instvrTime > 0)
                {
                    // Background kinds are 4701 through 4798.
                    if (bagData.details[i].itemKindId >= 4701
                                && bagData.details[i].itemKindId < 4799)
                    {
                        curBGList.Add(bagData.details[i]);
                    }
                }
            }
        }
        return curBGList;
    }
}

/*
 * Holds the store catalogue and tracks which discount gift is currently offered. StoreData keeps
 * the catalogue dictionaries and lists, and it exposes the table and background configs sorted by
 * location weight. StoreProxy owns one StoreData and one current StoreDiscountGiftData. That gift
 * moves along a chain of daily, enjoy and limit-time discount gifts read from
 * GameConstDataMgr.storeConfig.storeGiftDatas: a successful charge or a closed enjoy gift moves it
 * on, and it becomes null when the chain has no next step. Views read it through CurDiscStoreGift,
 * GetCurStoreGiftData or GetCurStoreGiftPharse, and several moves send the RefreshStoreGift
 * notification.
 */
using LitJson;
using System.Collections.Generic;
using System.Linq;

public class StoreProxyBaseData
{
    public int locationWeight;
    public StoreProxyBaseDataType dataType;
}

/// <summary>
/// 限定次数礼包数据
/// </summary>
public class StoreGiftProxyLimitCountGiftData : StoreProxyBaseData
{
    public StoreGiftData constData;
    //已购买数量
    public int buyNum;
    //可购买数量
    public int totalNum;
}

public class StoreGiftProxyDicData
{
    public Dictionary<string, StoreGiftData> normalGift = new Dictionary<string, StoreGiftData>();
    public Dictionary<string, StoreGiftProxyLimitCountGiftData> limitCountGift = new Dictionary<string, StoreGiftProxyLimitCountGiftData>();
    public Dictionary<string, StoreGiftData> limitTimeGift = new Dictionary<string, StoreGiftData>();
    public Dictionary<string, StoreGiftData> procuctChainGift = new Dictionary<string, StoreGiftData>();
    public StoreDiscountGiftData dailyDiscountGift;
}

public class StoreData
{
    public Dictionary<string, StoreSuitData> storeSuitDatas = new Dictionary<string, StoreSuitData>();
    public Dictionary<string, StoreItemData> storeItemDatas = new Dictionary<string, StoreItemData>();
    public List<ShopItemConstData> jinBiDatas = new List<ShopItemConstData>();
    public List<ShopItemConstData> zuanShiDatas = new List<ShopItemConstData>();
    public Dictionary<string, StoreTableConfigData> storeTableDatas = new Dictionary<string, StoreTableConfigData>();
    public Dictionary<string, StoreBGConfigData> storeBGDatas = new Dictionary<string, StoreBGConfigData>();
    public StoreGiftProxyDicData storeGiftProxyDicData = new StoreGiftProxyDicData();
    /// <summary>
    /// Sorts entries by ascending locationWeight, rebuilds a dictionary from them and returns its
    /// values, so the list follows the order in which that dictionary enumerates them; each call
    /// builds a new list.
    /// </summary>
    public List<StoreTableConfigData> StoreTableList {
        get {
            return storeTableDatas.OrderBy(x => x.Value.locationWeight).ToDictionary(x => x.Key, x => x.Value).Values.ToList();
        }
    }
    public List<StoreBGConfigData> StoreBGList {
        get {
            return storeBGDatas.OrderBy(x => x.Value.locationWeight).ToDictionary(x => x.Key, x => x.Value).Values.ToList();
        }
    }
}

public class StoreProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "StoreProxy";
    /// <summary>
    /// The discount gift on offer now, or null when there is none; GiftChargeSuccess and
    /// OnGiftClose replace it as the chain moves on, and the CurDiscStoreGift setter lets other
    /// code set it directly.
    /// </summary>
    private StoreDiscountGiftData storeDiscountGiftData;

    public StoreProxy()
    {
        ProxyName = typeof(StoreProxy).Name;
        Data = new StoreData();
    }

    public StoreData GetData
    {
        get { return Data as StoreData; }
    }

    public StoreDiscountGiftData CurDiscStoreGift {
        get {
            return storeDiscountGiftData;
        }
        set {
            storeDiscountGiftData = value;
        }
    }

    public CurStoreGiftData GetCurStoreGiftData()
    {
        // Builds a new wrapper on every call; the coin list comes from the store config, not from
        // StoreData.
        return new CurStoreGiftData() { curStoreGift = CurDiscStoreGift, storeCoinConfigDatas = GameConstDataMgr.storeConfig.storeGiftDatas.storeCoinConfigDatas };
    }

    public string GetCurStoreGiftPharse()
    {
        if (storeDiscountGiftData != null) {
            return storeDiscountGiftData.pharse;
        }

        return null;
    }

    /// <summary>
    /// Moves the current gift to the next step of its chain after the product proId is paid for.
    /// Daily goes to enjoy, or to limit-time if no enjoy entry matches. Enjoy goes to limit-time.
    /// Limit-time ends the chain. The next step is looked up through ids held on the current gift,
    /// not through proId.
    /// </summary>
    public void GiftChargeSuccess(string proId)
    {
        GameDataProxy gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        bool isStoreGiftPro = true;
        // Daily gift bought: the next step is the enjoy gift named by the current gift's
        // enjoyDiscountProId.
        if (GameConstDataMgr.storeConfig.storeGiftDatas.dailyDiscountGift.ContainsKey(proId)) {
            if (GameConstDataMgr.storeConfig.storeGiftDatas.enjoyDiscountGift.TryGetValue(storeDiscountGiftData.enjoyDiscountProId, out StoreDiscountGiftData discountGiftData)) {
                // The limit-time id is saved before the swap and then written onto the enjoy gift,
                // so a later enjoy purchase or OnGiftClose can still find the limit-time step.
                var limitTimeDiscountProId = storeDiscountGiftData.limitTimeDiscountProId;
                // The phrase stays the same across the chain; each new step takes it from the gift
                // it replaces.
                discountGiftData.pharse = storeDiscountGiftData.pharse;
                storeDiscountGiftData = discountGiftData;
                storeDiscountGiftData.limitTimeDiscountProId = limitTimeDiscountProId;
                SendNotification("RefreshStoreGift");
            } else if (GameConstDataMgr.storeConfig.storeGiftDatas.limitTimeDiscountGift.TryGetValue(storeDiscountGiftData.limitTimeDiscountProId, out StoreDiscountGiftData limitTimeDiscountGiftData)) {
                limitTimeDiscountGiftData.pharse = storeDiscountGiftData.pharse;
                storeDiscountGiftData = limitTimeDiscountGiftData;
                gameDataProxy.RefreshCliStoreLTBagTriTS();
                SendNotification("RefreshStoreGift");
            } else {
                // No next step exists, so the gift is cleared, and unlike the other branches no
                // RefreshStoreGift notification is sent.
                storeDiscountGiftData = null;
            }
        } else if (GameConstDataMgr.storeConfig.storeGiftDatas.enjoyDiscountGift.ContainsKey(proId)) {
            if (GameConstDataMgr.storeConfig.storeGiftDatas.limitTimeDiscountGift.TryGetValue(storeDiscountGiftData.limitTimeDiscountProId, out StoreDiscountGiftData limitTimeDiscountGiftData)) {
                limitTimeDiscountGiftData.pharse = storeDiscountGiftData.pharse;
                storeDiscountGiftData = limitTimeDiscountGiftData;
                gameDataProxy.RefreshCliStoreLTBagTriTS();
                SendNotification("RefreshStoreGift");
            } else {
                storeDiscountGiftData = null;
            }
        } else if (GameConstDataMgr.storeConfig.storeGiftDatas.limitTimeDiscountGift.ContainsKey(proId)) {
            // A limit-time gift is the last step, so buying it ends the chain.
            storeDiscountGiftData = null;
        } else {
            // proId is in none of the three gift sets, so the current gift is left unchanged and
            // no BI event is sent.
            isStoreGiftPro = false;
        }

        // Reports a successful gift payment with two extra fields, the role's isNewUser flag as a
        // string and the product id.
        if (isStoreGiftPro && proId != null) {
            var extDatas = new List<string>();
            extDatas.Add(roleProxy.GetData.isNewUser.ToString());
            extDatas.Add(proId);
            TalnotiaSDK.Instance.BIReport(((int)BIEvent.PRO_START_PAY_SUCCESS).ToString(), extDatas);
        }
    }

    /// <summary>
    /// Uses the same three gift sets that GiftChargeSuccess branches on.
    /// </summary>
    public bool CheckIsGiftByProId(string proId)
    {
        return GameConstDataMgr.storeConfig.storeGiftDatas.dailyDiscountGift.ContainsKey(proId)
            || GameConstDataMgr.storeConfig.storeGiftDatas.enjoyDiscountGift.ContainsKey(proId)
            || GameConstDataMgr.storeConfig.storeGiftDatas.limitTimeDiscountGift.ContainsKey(proId);
    }

    public bool isCurTimeLimitGift {
        get {
            if (storeDiscountGiftData == null) {
                return false;
            }

            // Checks the current gift's own productId, not its linked limitTimeDiscountProId.
            return GameConstDataMgr.storeConfig.storeGiftDatas.limitTimeDiscountGift.ContainsKey(storeDiscountGiftData.productId);
        }
    }

    /// <summary>
    /// Closing only matters while an enjoy gift is shown: it moves to the linked limit-time gift,
    /// keeping the phrase, or clears the gift. Daily and limit-time gifts stay unchanged, and no
    /// notification is sent here.
    /// </summary>
    public void OnGiftClose()
    {
        var isCurEnjoyGift = this.isCurEnjoyGift;
        if (isCurEnjoyGift) {
            if (GameConstDataMgr.storeConfig.storeGiftDatas.limitTimeDiscountGift.TryGetValue(storeDiscountGiftData.limitTimeDiscountProId, out StoreDiscountGiftData limitTimeDiscountGiftData)) {
                GameDataProxy gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                limitTimeDiscountGiftData.pharse = storeDiscountGiftData.pharse;
                storeDiscountGiftData = limitTimeDiscountGiftData;
                gameDataProxy.RefreshCliStoreLTBagTriTS();
            } else {
                storeDiscountGiftData = null;
            }
        }
    }

    /// <summary>
    /// True when the current gift's productId is an enjoy discount gift; OnGiftClose uses it to
    /// decide whether to move on.
    /// </summary>
    private bool isCurEnjoyGift {
        get {
            if (storeDiscountGiftData == null) {
                return false;
            }

            return GameConstDataMgr.storeConfig.storeGiftDatas.enjoyDiscountGift.ContainsKey(storeDiscountGiftData.productId);
        }
    }
}   

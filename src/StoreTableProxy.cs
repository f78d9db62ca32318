/*
 * Holds the table-cloth and background shop lists in a StoreTableData and edits their per-entry
 * states. Config lists arrive through UpdateStoreTableList or UpdateStoreBGList, which wrap each
 * config with a starting state and record in dataType which list was loaded last. Later clicks
 * store the selected index and change single entries' states by position, and the AfterEquip
 * methods notify listeners. The rest of the file declares plain data records for store goods,
 * gifts, tables, backgrounds and their content items.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using PureMVC.Patterns;

/// <summary>
/// 商店桌子背景数据管理
/// </summary>
public class StoreTableProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public new const string NAME = "StoreTableProxy";

    public StoreTableProxy() : base()
    {
        // typeof(StoreTableProxy).Name gives "StoreTableProxy", the same text as NAME, so lookups
        // by either value match.
        ProxyName = (typeof(StoreTableProxy)).Name;
        // Right after construction, GetData returns an object rather than null.
        Data = new StoreTableData();
    }

    public StoreTableData GetData
    {
        get
        {
            // The as cast yields null if Data has been replaced by an object of another type.
            return (Data as StoreTableData);
        }
    }  

    /// <summary>
    /// 更新桌子列表
    /// </summary>
    /// <param name="storeTableConfigDatas"></param>
    public void UpdateStoreTableList(List<StoreTableConfigData> storeTableConfigDatas)
    {
        // Builds a fresh list and swaps it in whole, so the old list is dropped, not merged. For
        // example, configs with canBuy true then false give the states buy then activityGet. An
        // empty input leaves an empty list, and a null input throws when foreach starts.
        List<StoreTableTempData> storeTableTempDatas = new List<StoreTableTempData>();
        foreach(StoreTableConfigData src in storeTableConfigDatas)
        {
            StoreTableTempData storeTableTempData = new StoreTableTempData();
            storeTableTempData.storeTableDatas = src;
            if (src.canBuy)
            {
                storeTableTempData.userState = StoreTableUI.UserState.buy;
            }
            else
            {
                storeTableTempData.userState = StoreTableUI.UserState.activityGet;
            }
            storeTableTempDatas.Add(storeTableTempData);
        }
        GetData.storeTableList = storeTableTempDatas;
        // dataType records that the table list was loaded last; UpdateStoreBGList sets it to bg
        // instead.
        GetData.dataType = StoreProxyBaseDataType.table;
    }
    
    /// <summary>
    /// 更新背景列表
    /// </summary>
    /// <param name="storeBGConfigDatas"></param>
    public void UpdateStoreBGList(List<StoreBGConfigData> storeBGConfigDatas)
    {
        // Same wrapping as the table list: canBuy maps to buy, anything else to activityGet, and
        // the new list replaces storeBGList.
        List<StoreBGTempData> storeBGTempDatas = new List<StoreBGTempData>();
        foreach (StoreBGConfigData src in storeBGConfigDatas)
        {
            StoreBGTempData storeBGTempData = new StoreBGTempData();
            if (src.canBuy)
            {
                storeBGTempData.userState = StoreTableUI.UserState.buy;
            }
            else
            {
                storeBGTempData.userState = StoreTableUI.UserState.activityGet;
            }
            storeBGTempData.storeBGDatas = src;
            storeBGTempDatas.Add(storeBGTempData);
        }
        GetData.storeBGList = storeBGTempDatas;
        GetData.dataType = StoreProxyBaseDataType.bg;
    }

    /// <summary>
    /// 点击时 更新index
    /// </summary>
    public int UpdateIndex(int index)
    {
        // Stores the clicked position and hands the same value back, so callers can use the call
        // inline. The index is not range-checked here.
        GetData.selectIndex = index;
        return index;
    }

    /// <summary>
    /// 更新table useState
    /// </summary>
    /// <param name="index"></param>
    /// <param name="userState"></param>
    public void UpdateTableUseState(int index, StoreTableUI.UserState userState)
    {
        // The index must lie within storeTableList, or List indexing throws
        // ArgumentOutOfRangeException. A null list throws NullReferenceException.
        GetData.storeTableList[index].userState = userState;
    }

    /// <summary>
    /// 装备后更新StoreTableUI的状态
    /// </summary>
    public void AfterEquipUpdateTableUseState()
    {
        // This only notifies and changes no state, so the entry should already have been updated
        // through UpdateTableUseState.
        SendNotification("StoreTableUIUpdateUseState");
    }

    /// <summary>
    /// 装备后更新bgUI的状态
    /// </summary>
    public void AfterEquipUpdateBGUseState()
    {
        // Sends the same notification name as the table variant, so one listener receives both.
        SendNotification("StoreTableUIUpdateUseState");
    }

    /// <summary>
    /// 更新bg useState
    /// </summary>
    /// <param name="index"></param>
    /// <param name="userState"></param>
    public void UpdateBGUseState(int index, StoreTableUI.UserState userState)
    {
        // Same range rule as UpdateTableUseState, applied to storeBGList.
        GetData.storeBGList[index].userState = userState;
    }
}

/// <summary>
/// 立即下发 后端返回数据
/// </summary>
public class OfflineNoticeData
{
    public string type;//"real"为实时发货 ，charge为补发
    public string productId;
}


/// <summary>
/// StoreGiftData is the record held by the gift dictionaries. store5SvrCmd reads its displayName
/// when matching product-chain gifts.
/// </summary>
public class StoreGiftData : StoreProxyBaseData
{
    public string title;
    public string tag;
    public string tagPicUrl;
    public string tagNum;
    public string displayName;
    public string pic;
    public string productId;
    public float price;

    public string BuyButton;
    public bool canBuy;

    public StoreGiftContentItem Avatar;
    public string coinType;
    public string giftType;
    public long bonusChip;
    

    public StoreGiftContent storeGiftContent;

    public bool hasBought = false;//是否购买了该档位商品
}

/// <summary>
/// 折扣礼包
/// </summary>
public class StoreDiscountGiftData : StoreProxyBaseData
{
    public string title;
    public string tag;
    public string tagPicUrl;    
    public string displayName;
    public string pic;
    public string productId;
    public float price;
    public string originPrice;
    public string BuyButton;
    public bool canBuy;
    public string coinType;  //前端显示
    public string giftType;  //预留字段

    public string enjoyDiscountProId = "";//享受折扣后的商品id
    public string limitTimeDiscountProId = "";//限时折扣后的商品id

    public int limitTime = -1;//-1表示不参与时间倒计时计时


    public StoreGiftContent storeGiftContent;

    public string pharse;//话术内容
}



public class StoreGiftDicData
{
    /// <summary>
    /// Every collection starts empty rather than null, so callers can add or look up without a null
    /// check.
    /// </summary>
    public List<StoreCoinConfigData> storeCoinConfigDatas = new List<StoreCoinConfigData>();
    public Dictionary<string, StoreDiscountGiftData> dailyDiscountGift = new Dictionary<string, StoreDiscountGiftData>();//商店每日折扣
    public Dictionary<string, StoreDiscountGiftData> limitTimeDiscountGift = new Dictionary<string, StoreDiscountGiftData>();//商店限时折扣

    public Dictionary<string, StoreDiscountGiftData> enjoyDiscountGift = new Dictionary<string, StoreDiscountGiftData>();//享受折扣(折扣购买指定商品)
    public Dictionary<string, StoreGiftData> normalGift = new Dictionary<string, StoreGiftData>();
    public Dictionary<string, StoreGiftData> limitCountGift = new Dictionary<string, StoreGiftData>();
    public Dictionary<string, StoreGiftData> limitTimeGift = new Dictionary<string, StoreGiftData>();
    public Dictionary<string, StoreGiftData> procuctChainGift = new Dictionary<string, StoreGiftData>();

    public Dictionary<string, StoreGiftData> festivalGift = new Dictionary<string, StoreGiftData>();
}

public class StoreSuitData : StoreProxyBaseData
{
    public string title;
    public string tag;
    public string tagPicUrl;
    public string displayName;
    public string pic;
    public string BuyButton;

    public string productId;
    public string itemId;
    public bool canBuy;

    public StoreSuitContent storeSuitContent;
}

public class StoreItemData : StoreProxyBaseData
{
    public string title;
    public string tag;
    public string tagPicUrl;
    public string displayName;
    public string pic;
    public float priceDiamond; 
    public float price;
    public string productId;
    public string diamondProductId;
    public string itemId;
    public string BuyButton;
    public bool canBuy;
    public StoreItemContent storeItemContent;
}

/// <summary>
/// StoreTableConfigData is what UpdateStoreTableList wraps; its canBuy picks the starting state
/// there.
/// </summary>
public class StoreTableConfigData : StoreProxyBaseData
{
    public string title;
    public string tag;
    public string coinType;  //前端显示
    public string tagPicUrl;
    public string displayName;
    public string pic;
    public bool canBuy;
    public string BuyButton;
    public string productId;
    public string itemId;
    public int wearItemId;  //桌布物品ID，用来检查是否装备
    public string objUrl;//不同主题 桌布路径
    public StoreTableContent storeTableContent;
}

public class StoreCoinConfigData : StoreProxyBaseData
{
    public string title;
    public string coinType;  //前端显示
    public string tag;
    public string tagPicUrl;
    public string displayName;
    public string pic;
    public bool canBuy;
    public string BuyButton;
    public string productId;
    public string itemId;
    public float price;
    public long priceDiamond;
    public long count;
    /// <summary>
    /// Vector2 is Unity's two-float struct, so size defaults to zero on both axes.
    /// </summary>
    public Vector2 size;
}

/// <summary>
/// StoreBGConfigData plays the same part for UpdateStoreBGList.
/// </summary>
public class StoreBGConfigData : StoreProxyBaseData
{
    public string title;
    public string coinType;
    public string tag;
    public string tagPicUrl;
    public string displayName;
    public string pic;
    public bool canBuy;
    public string BuyButton;
    public string productId;
    public string itemId;
    public string objUrl;
    public int wearItemId;
    public StoreBGContent storeBGContent;
}


/// <summary>
/// None of the content lists below is created here, so each starts null until filled.
/// </summary>
public class StoreTableContent
{
    public string title;
    public string des;
    public List<StoreTableContentItem> storeTableContentItems;
}

public class StoreBGContent
{
    public string title;
    public string des;
    public List<StoreBGContentItem> storeBGContentItems;
}

public class StoreItemContent
{
    public List<StoreItemContentItem> storeItemContentItems;
}

public class StoreSuitContent
{
    public string itemId;
    public string title;
    public string des;
    public List<StoreSuitContentItem> storeSuitContentItems;
}

public class StoreGiftContent
{
    public string title;    
    public List<StoreGiftContentItem> storeGiftContentItems;
}


public class StoreGiftContentItem
{
    public int count;
    public string itemId;
    public string picUrl;
    public string des;
    public string name;
}

public class StoreItemContentItem
{
    public int count;
    public string itemId;
    public string picUrl;
    public string des;
    public string name;
    public long priceDiamond; //道具钻石购买价格
    public string coinType;
    public Vector2 size;
}

public class StoreSuitContentItem
{
    public string days;
    public string itemId;
    public string displayName;
    public string productId;
    public string coinType;  //前端显示
    /// <summary>
    /// Both prices default to -1 instead of 0, so an entry read without them can be told apart from
    /// a zero price.
    /// </summary>
    public int originPrice = -1;
    public int presentPrice = -1;
}

public class StoreTableContentItem
{
    public string days;
    public string itemId;
    /// <summary>
    /// Unlike StoreSuitContentItem, these prices default to 0.
    /// </summary>
    public int originPrice;
    public int presentPrice;
    public string displayName;
    public string productId;
    public string coinType;
}

public class StoreBGContentItem
{
    public string days;
    public string itemId;
    public int originPrice;
    public int presentPrice;
    public string displayName;
    public string productId;
    public string coinType;  //前端显示
}

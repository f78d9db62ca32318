/*
 * Holds the store's table and background entries; each entry pairs its config data with an owned
 * or in-use state, and tables also carry a wearItemId.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreTableData
{
    public List<StoreTableTempData> storeTableList;
    public List<StoreBGTempData> storeBGList;
    public StoreProxyBaseDataType dataType;
    public int selectIndex;
    public string enterUIName;
}

public class StoreTableTempData
{
    public StoreTableConfigData storeTableDatas;
    //是否拥有/是否使用
    public StoreTableUI.UserState userState;
    //牌桌id
    public int wearItemId;
}

public class StoreBGTempData
{
    public StoreBGConfigData storeBGDatas;
    //是否拥有/是否使用
    public StoreTableUI.UserState userState;
}

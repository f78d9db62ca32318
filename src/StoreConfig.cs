/*
 * Groups store data by tab, mostly in dictionaries keyed by string id, plus two string-to-string
 * maps for tables and backgrounds.
 */
using System.Collections.Generic;
public class StoreConfig
{
    //---------礼包-----------
    public StoreGiftDicData storeGiftDatas;
    //---------道具-----------
    //---------Item列表（套装+道具）
    public Dictionary<string, StoreItemData> storeItemDatas;
    public Dictionary<string, StoreSuitData> storeSuitDatas;
    //---------牌桌-----------
    public Dictionary<string, StoreTableConfigData> storeTableDatas;
    public Dictionary<string, string> storeTableProIdDic;//只存在当前牌桌到proId的映射，用来更新当前牌桌显示桌布还是图片
    //---------背景-----------
    public Dictionary<string, StoreBGConfigData> storeBGDatas;
    /// <summary>
    /// Holds the same string-to-string shape as storeTableProIdDic, here for backgrounds.
    /// </summary>
    public Dictionary<string, string> storeBGProIdDic;

  
}

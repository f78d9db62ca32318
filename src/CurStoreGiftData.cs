/*
 * Pairs the current discount gift with the store coin config list.
 */
using System.Collections.Generic;

public class CurStoreGiftData
{
    public StoreDiscountGiftData curStoreGift;
    public List<StoreCoinConfigData> storeCoinConfigDatas;
}

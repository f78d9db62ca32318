/// <summary>
/// Kind of a shop entry (StoreData.dataType, StoreTableData.dataType).
/// </summary>
public enum StoreProxyBaseDataType
{
    NULL,
    table,
    bg,
    suit,
    item,
    normalGift,
    limitCountGift,
    limitTimeGift,
    festivalGift,
    procuctChainGift,
    dailyDiscount,
    enjoyDiscount,
    limitTimeDiscount,
}

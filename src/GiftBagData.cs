/*
 * Data shapes for gift bags. GiftBagData holds the monthly bag config and two ShowGoodLuckData
 * slots; GameDataProxy overwrites limitTimeGiftBagTips whenever the limit-time product id changes.
 * GiftBagConfig lists its display items.
 */
using System.Collections.Generic;
using LitJson;
//礼包的数据结构
public class GiftBagData
{
    public GiftBagConfig monthlyGiftBag;
    public ChargeCmd.ShowGoodLuckData limitTimeGiftBagTips;
    public ChargeCmd.ShowGoodLuckData diBaoGiftBag;
}

public class GiftBagConfig
{
    public string title;
    public string BuyButton;
    public string displayName;
    public string productId;
    public string bagType;
    public string titleUrl;
    public List<GiftBagConfigItem> giftBagConfigItems;
}

public class GiftBagConfigItem
{
    public string tagUrl;
    public int count;
    public string itemId;
    public string picUrl;
    public string des;
    public string name;
}

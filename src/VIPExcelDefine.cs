/*
 * Shapes of the VIP configuration. Tab0 entries describe each level's required recharge and its
 * core and daily awards. Tab1 and tab2 entries describe purchasable products with ids, prices,
 * discounts and display asset names. VIPClickEventArgument pairs a product id with an index.
 */
using System.Collections.Generic;

public class VIPConfigData
{
    /// <summary>
    /// VIPProxy sizes its per-level state lists by the tab0Items count and reads tab1Items and
    /// tab2Items at the same indexes.
    /// </summary>
    public List<VIPTab0ItemData> tab0Items;
    public List<VIPTab1ItemData> tab1Items;
    public List<VIPTab2ItemData> tab2Items;
    public List<string> tabNams;
    public string helpText;
    public float maxExp;//vip等级中的最大exp
}
public class VIPTab0ItemData
{
    public int lv;
    public float exp;//对应等级的充值值
    public string coreAwardImageName;
    public string coreAwardPic;
    public int coreAwardCount;
    public string coreAwardUnit;
    public string coreAwardDesc;
    public List<string> dailyAwardPics;
    public List<int> dailyAwardCounts;
    public List<string> dailyAwardUnits;
    public string coreAwardTip;
    public string dailyAwardTip;
}
public class VIPTab1ItemData
{
    public string productId;
    public string lv;
    public string topModuleName;
    public string img_di_0;
    public string img_di_1;
    public string img_di_huawen1;
    public string img_di_huawen2;
    public string img_di_huawen3;
    public string img_di_huawen4;
    public string img_di_huawen5;
    public string effectName;
    public float discount;
    public string imageName;
    public string tableTip;
    public int golds;
    public int baopei;
    public int shuangbei;
    public int laoyue;
    public float oldPrice;
    public float price;
}
public class VIPTab2ItemData
{
    public string productId;
    public string lv;
    public string topModuleName;
    public string img_di_1;
    public string img_di_2;
    public string effectName;
    public float oldDiscount;
    public float discount;
    public string imageName;
    public int golds;
    public float oldPrice;
    public float price;
}
public class VIPClickEventArgument
{
    public string productId;
    public int index;
}

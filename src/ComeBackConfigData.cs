/*
 * Plain data holders for the come-back feature. They hold the configured daily login rewards, an
 * activity name and description, and gift packs with prices and contents. ComeBackDailyData is
 * built by OldUserSvrCmd from a server reply: it pairs the claim count and today flag with the
 * configured rewards and start and end date strings.
 */
using System.Collections.Generic;

public class ComeBackConfigData
{
    public List<ComeBackDailyRewardsConfigData> comeBackDailyRewards;
    public ComeBackActivity comeBackActivity;
    public List<ComeBackGiftConfigData> comeBackGiftConfigDatas;
}

public class ComeBackActivity
{
    public string activityName;
    public string desc;
}

public class ComeBackDailyRewardsConfigData
{
    public int days;
    public string desc;
    public List<ItemData> comeBackDailyRewardsItems;
}

public class ComeBackGiftConfigData
{
    public string desc;
    public string discount;
    public string originPrice;
    public string buyButton;
    public string displayName;
    public string pic;
    public float price;
    public float priceDiamond;
    public string productId;
    public List<StoreGiftContentItem> storeGiftContents;
}

public class ComeBackDailyData
{ 
    public int receiveCounts;
    public bool isTodayReward;
    public List<ComeBackDailyRewardsConfigData> comeBackDailyRewards;

    public string startTime;
    public string endTime;
}

/*
 * Lottery wheel state. The constructor takes the normal and super wheel configs and the
 * days-reward list from GameConstDataMgr, replacing the empty lists set by the field initializers.
 * The three dictionary properties build a new dictionary on every read, keyed by slotId or by
 * days, so changes made to a returned dictionary never reach the lists.
 */
using LitJson;
using System.Collections.Generic;

public class LotteryData
{
    public bool isDiaplayLottery;  //是否开启转盘， 0为不开启 1为开启
    public bool isSuperLottery;  //是否开启的超级抽奖
    /// <summary>
    /// The constructor overwrites this initializer, and the one on the next field, with
    /// GameConstDataMgr's lists.
    /// </summary>
    public List<LotteryDetail> normalLotteryConfig = new List<LotteryDetail>(); //自定义的普通转盘的配置
    public List<LotteryDetail> superLotteryConfig = new List<LotteryDetail>(); //自定义的超级转盘的配置
    public LotteryDaysRewardConfig lotteryDaysRewardData = new LotteryDaysRewardConfig(); //自定义的累计签到的配置
    public Dictionary<int, LotteryDetail> NormalLotteryDic  //普通转盘的奖励配置
    {
        get
        {
            Dictionary<int, LotteryDetail> configDic = new Dictionary<int, LotteryDetail>();
            foreach (LotteryDetail config in normalLotteryConfig)
            {
                // Two entries with the same slotId make Add throw an ArgumentException, so slot
                // ids must be unique within each list.
                configDic.Add(config.slotId, config);
            }
            return configDic;
        }
    }
    public Dictionary<int, LotteryDetail> SuperLotteryDic //超级转盘的奖励配置
    {
        get
        {
            Dictionary<int, LotteryDetail> configDic = new Dictionary<int, LotteryDetail>();
            foreach (LotteryDetail config in superLotteryConfig)
            {
                configDic.Add(config.slotId, config);
            }
            return configDic;
        }
    }
    public Dictionary<int, RewardList> DailyCheckInGiftDic //累登配置
    {
        get
        {
            Dictionary<int, RewardList> configDic = new Dictionary<int, RewardList>();
            foreach (RewardList config in lotteryDaysRewardData.rewardList)
            {
                // The key is days, so each day count may appear only once in rewardList.
                configDic.Add(config.days, config);
            }
            return configDic;
        }
    }

    public LotteryData()
    {
        isDiaplayLottery = false;
        isSuperLottery = false;
        LotteryDaysRewardConfig dailyCheckInConfig = new LotteryDaysRewardConfig();
        // The check-in count starts at 0 here; this class never changes it.
        dailyCheckInConfig.daysCheckIn = 0;
        dailyCheckInConfig.rewardList = GameConstDataMgr.daysRewardList;
        lotteryDaysRewardData = dailyCheckInConfig;
        normalLotteryConfig = GameConstDataMgr.normalLotteryList;
        superLotteryConfig = GameConstDataMgr.superLotteryList;
    }
}

using UnityEngine.UI;

/// <summary>
/// Daily free chips; the limit is the chip balance a player must stay under to claim.
/// </summary>
public class DailyFreeGive
{
    /// <summary>
    /// 每日免费赠送次数信息
    /// </summary>
    public int dailyFreeGiveCountConf;

    /// <summary>
    /// 每日免费赠送配置信息
    /// </summary>
    public int dailyFreeGiveAmountConf;

    /// <summary>
    /// 必须要小于多少才能领取
    /// </summary>
    public int dailyFreeGiveLimitConf;

    /// <summary>
    /// 领取次数
    /// </summary>
    public int freeGiveCountLeft;

    /// <summary>
    /// 是否可以 1：是领取
    /// </summary>
    public int canRecieveFreeGive;

}

/*
 * Per-level VIP state taken from server responses: recharge amount, deadlines in seconds, and
 * claim and purchase flags.
 */
using System.Collections.Generic;

public class VIPData
{
    public float curRechargeAmount;//获取月卡礼金
    public List<long> vipLvDeadlineInSec;//vip的到期时间
    public List<bool> canGetCoreAward;//领取核心礼遇
    public List<bool> canGetDailyAward;
    public List<long> privilegeDeadlineInSec;//购买特权的到期时间
    public List<bool> canBuyDailyGift;//是否可购买每日特惠
    public List<string> vipProductIds;//vip的商品id
}

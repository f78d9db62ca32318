/*
 * Holds one player's account and session state, mostly as public fields, together with a few
 * properties that add client-side rules. The marquee start falls back to a time before now while
 * unset. The first-login flag can be set only once. The store limited-time bag reports the seconds
 * elapsed since a recorded trigger timestamp. The laizi flag reads as true until it is explicitly
 * assigned.
 */
using LitJson;
using System;
using System.Collections.Generic;
//游戏数据
public class GameData
{
    public int charm;           //魅力值
    public int exp;             //经验
    public int coupon;          //话费卷总数
    public int exchangedCoupon; //已兑换话费卷数量
    public string createTime;   //创建账号时间
    public int firstPay;    //首充，（0为未充值，1为首冲）
    public string firstPayProductId;   //首充的产品Id
    public VideoRemainCount videoRemainCount;  //看视频剩余次数
    public TaskStatus surveyAwardState = TaskStatus.HaveNotTask;        //调查问卷的奖励状态
    public List<int> newUserRewardStatus;                               //新手任务奖励的领取状态
    /// <summary>
    /// Starts as an empty list, unlike the other list fields (newUserRewardStatus, activityDatas,
    /// friend-room lists, FestivalGiftsInfoList), which stay null until assigned.
    /// </summary>
    public List<WorldChatData> chatDatas = new List<WorldChatData>();   //世界聊天内容
    public bool isOpenAudioOption = true;   //是否打开音效
    public bool firstMascotGift;           //二周年吉祥物赠送的时装
    public bool monthlyDisplay;     //当月是否显示月卡
    public VIPInfoData vipData = null;            //vip数据
    public int gzhRewardGot;                //公众号的奖励是否领取
    public int lvlId;               //用户当前的禅道关卡
    public PlayGameCountData playGameCount;  //对战游戏的次数
    public bool IsFinishReward;  //是否领取完所有新手任务奖励

    public NewUserReward newUserReward;     //客户端传过来的新手任务奖励

    public bool display2v2ActivityIcon;       //是否显示2v2组队活动icon

    public bool displayNewYearActivityIcon;  //是否显示春节活动活动icon
    public bool displayDailyLogin;  //是否显示显示累计3天登录的界面
    public bool dailyCanReceive;    //累计3天登陆是否有可领取的奖励
    public bool zaiBaoCanReceive;    //是否有打破聚宝盆的IconTips
    public bool freeGiveCanReceive;  //是否有免费赠送的可领取奖励
    public bool isAllActivityFinish; //端午活动是否完成
    public bool isAllYuanXiaoActivityFinish; //元宵活动是否完成
    public bool olduserTaskStatus;    //老用户任务领取状态
    public LastGameInfo lastGameInfo;           //上一张牌局信息(用于点击刷新
    public List<ActivityData> activityDatas;    //活动页面的数据
    public long svrTime;       //服务器时间
    public long cliTime;       //本地时间
    /// <summary>
    /// While marqueeId is zero, the getter returns FormatUtil.GetTimeStamp() minus 1200 instead, so
    /// assigning 0 restores that moving fallback rather than a fixed value.
    /// </summary>
    public long vMarqueeId      //记录跑马灯起始时间
    {
        get
        {
            if (marqueeId == 0)
            {
                return FormatUtil.GetTimeStamp() - 1200;
            }
            else return marqueeId;
        }
        set
        {
            marqueeId = value;
        }
    }
    public DateTime lastLoginClientDay;     //上次登录的日期
    public List<FriendRoomConfig> friendRoomConfig;  //好友房的配置
    public List<FriendRoomOption> friendRoomOption;  //好友房的选项
    public bool isBuyOrder;             //是否购买加时令
    public bool isBuyOrderToday;       //是否可以购买加时令
    public int mianPeiCardPopTime;     //几点后弹出限时免赔卡的toggle
    public int shuangbeiCardPopTime;   //几点后弹出限时双倍卡的toggle
    public int msNotClickTime;         //麻将翻倍提示的时间
    public bool showPanel;             //是否弹出麻将翻倍提示界面



    private long marqueeId;             //跑马灯id
    /// <summary>
    /// Latch for IsCliFirstLoginToday: once true, further assignments to that property are ignored.
    /// </summary>
    private bool isFirstLoginRefresh;    //防止进入游戏后反复判断第一次登录的标志
    private bool isCliFirstLoginToday;          //第一次登录的标志
    public bool canReceiveAward;        //赛季结束后是否可以领取奖励

    /// <summary>
    /// Only the first assignment is stored. For example, setting true and then false leaves the
    /// value true. Before any assignment the getter returns false.
    /// </summary>
    public bool IsCliFirstLoginToday
    {
        get
        {
            return isCliFirstLoginToday;
        }
        set
        {
            if (!isFirstLoginRefresh)
            {
                isCliFirstLoginToday = value;
                isFirstLoginRefresh = true;
            }
        }
    }

    /// <summary>
    /// DateTime.MinValue stands for never shown, so any real pop time compares later than it.
    /// </summary>
    public DateTime lastMianPeiShuangbeiCardPopTimer = DateTime.MinValue;    //上次弹出限时双倍与限时免赔卡的时间

    public List<StoreGiftData> FestivalGiftsInfoList;   //节日礼包的信息集合

    /// <summary>
    /// The Unix epoch converted to local time. Adding a seconds timestamp to it gives a local
    /// DateTime that can be compared directly with DateTime.Now in StoreLTBagPassedSecond.
    /// </summary>
    private DateTime baseTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1));
    /// <summary>
    /// -1 means no trigger has been recorded. StoreLTBagPassedSecond checks for this value before
    /// doing any date arithmetic.
    /// </summary>
    private long cliStoreLTBagTriTS = -1L;  //商城限时礼包的触发时间戳

    private bool cliMonthPopFlag;          //满VIP弹窗
    public bool CliMonthPopFlag
    {
        get
        {
            return cliMonthPopFlag;
        }
        set
        {
            cliMonthPopFlag = value;
        }
    }

    private bool cliFirstChargePopFlag;     //首充弹窗
    public bool CliFirstChargePopFlag
    {
        get
        {
            return cliFirstChargePopFlag;
        }
        set
        {
            cliFirstChargePopFlag = value;
        }
    }

    private int cliPopTaskAdTime;           //任务广告
    public int CliPopTaskAdTime
    {
        get
        {
            return cliPopTaskAdTime;
        }
        set
        {
            cliPopTaskAdTime = value;
        }
    }

    private int cliPopActivityAdTime;       //活动广告
    public int CliPopActivityAdTime
    {
        get
        {
            return cliPopActivityAdTime;
        }
        set
        {
            cliPopActivityAdTime = value;
        }
    }

    private long cliPopMSBtnType;           //麻将btn类型
    public long CliPopMSBtnType
    {
        get
        {
            return cliPopMSBtnType;
        }
        set
        {
            cliPopMSBtnType = value;
        }
    }

    public long CliStoreLTBagTriTS  //商城限时礼包的触发时间戳
    {
        get
        {
            return cliStoreLTBagTriTS;
        }
        set
        {
            cliStoreLTBagTriTS = value;
        }
    }
    /// <summary>
    /// Whole seconds from the store trigger timestamp to now, truncated by the int cast. For
    /// example, a trigger 90.7 seconds ago gives 90. The result is -1 when no trigger is recorded
    /// or when the trigger lies in the future, so callers can treat any negative value as not
    /// running.
    /// </summary>
    public int StoreLTBagPassedSecond
    {
        get
        {
            if (cliStoreLTBagTriTS != -1)
            {
                DateTime triggerTime = baseTime.AddSeconds(cliStoreLTBagTriTS);
                DateTime curTime =  System.DateTime.Now;
                int dif = (int)curTime.Subtract(triggerTime).TotalSeconds;
                if (dif >= 0)
                {
                    return dif;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }
    }

    /// <summary>
    /// Uses the same -1 default as cliStoreLTBagTriTS. Here only the plain property reads and
    /// writes it.
    /// </summary>
    private long cliLimitTimeBagTriggerTS = -1L;     //限时礼包的触发时间戳

    public long CliLimitTimeBagTriggerTS
    {
        get
        {
            return cliLimitTimeBagTriggerTS;
        }
        set
        {
            cliLimitTimeBagTriggerTS = value;
        }
    }

    /// <summary>
    /// Read-only through CliLimitTimeBagProId; SetCliLimitTimeBagProId is the only writer.
    /// </summary>
    private string cliLimitTimeBagProId;

    public string CliLimitTimeBagProId
    {
       get
       {
           return cliLimitTimeBagProId;
       }
    }

    public void SetCliLimitTimeBagProId(string value)
    {
        cliLimitTimeBagProId = value;
    }

    public int LimitTimeBagLeftSecond //限时礼包剩余秒数
    {
        get
        {
            return -1;
        }
    }

    //记录下一手牌的抓牌的癞子状态
    private bool isUseLaiziCard = false;
    /// <summary>
    /// Records whether isUseLaiziCard has received a value, so that the getter's default of true is
    /// applied at most once.
    /// </summary>
    private bool isUseLaiziInit = false;
    /// <summary>
    /// The first read without any prior assignment sets and returns true. An explicit assignment
    /// also marks the flag initialized, so a set false stays false on later reads instead of being
    /// overwritten by the default.
    /// </summary>
    public bool IsUseLaizi
    {
        get
        {
            if (!isUseLaiziInit)
            {
                isUseLaiziCard = true;
                isUseLaiziInit = true;
            }
            return isUseLaiziCard;
        }

        set {
           isUseLaiziInit = true;
            isUseLaiziCard = value;
        }
    }

    public string saActivityTimes = "";
}

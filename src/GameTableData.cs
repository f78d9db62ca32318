using System;
using System.Collections.Generic;

/// <summary>
/// 游戏桌子数据
/// </summary>
public class GameTableData
{
    /// <summary>
    /// 自己的座位
    /// </summary>
    public int selfSeatId;
    /// <summary>
    /// 当前玩家座位
    /// </summary>
    public int currentPlayerSeatId;
    /// <summary>
    /// 是否重连
    /// </summary>
    public bool isReconnect;
    /// <summary>
    /// 桌子状态
    /// </summary>
    public TableState tableState;
    /// <summary>
    /// 左锚点比例
    /// </summary>
    public float leftAnchorRatio;
    /// <summary>
    /// 右锚点比例
    /// </summary>
    public float rightAnchorRatio;
    /// <summary>
    /// 是否可以领取任务奖励
    /// </summary>
    public bool canReceiveTaskInGameReward;
    /// <summary>
    /// 是否全部任务完成
    /// </summary>
    public bool isAllTaskInGameComplete;
    /// <summary>
    /// 是否托管状态
    /// </summary>
    public bool isTrustee;
    /// <summary>
    /// 钻
    /// </summary>
    public int zuanViewPos;
    /// <summary>
    /// 好友房钻的位置
    /// </summary>
    public int zuanSeatIdFriendRoom;
    public bool isBackWinShow;
    /// <summary>
    /// 牌墙剩余数量
    /// </summary>
    public int remainedCount;
    /// <summary>
    /// 赢家
    /// </summary>
    public List<int> winSeats;
    /// <summary>
    /// 赢牌详情
    /// </summary>
    public List<WinData> winDatas;
    private bool canDelayWinAnimate;

    public bool CanDelayWinAnimate
    {
        get { return canDelayWinAnimate; }
        set { canDelayWinAnimate = value; }
    }
    /// <summary>
    /// 剩余数据
    /// </summary>
    public List<int> wallList = new List<int>();

    /// <summary>
    /// 流水信息
    /// </summary>
    public LiuShuiData liuShuiData;
    /// <summary>
    /// 胡牌数据
    /// </summary>
    public HuPaiInfo huPaiInfo;

    public HuPaiInfo friendHuPaiInfo;

    /// <summary>
    /// 飘分数据
    /// </summary>
    public FlyScoreData flyScoreData;

    /// <summary>
    /// 飘分数据 详情数据
    /// </summary>
    public FlyScoreData flyScoreDataHJZY;


    /// <summary>
    /// 台面币
    /// </summary>
    public List<long> tableCoins;

    /// <summary>
    /// 查花猪
    /// </summary>
    public DetailChangeData huaZhuData;

    /// <summary>
    /// 查大叫
    /// </summary>
    public DetailChangeData chaDaJiaoData;

    /// <summary>
    /// 退税
    /// </summary>
    public DetailChangeData tuiShuiData;

    /// <summary>
    /// 是否显示12水牌结算
    /// </summary>
    private ShowRewardData shuiPianData;

    /// <summary>
    /// 腊嘴弃牌器数据
    /// </summary>
    public LaPaoZuoData laZuoPaoData;

    /// <summary>
    /// 腊嘴弃牌器配置数据
    /// </summary>
    public LaPaoZuoConfigData laZuoPaoConfigData;
    

    /// <summary>
    /// 输赢番特效
    /// </summary>
    public List<ChickenAnimData> chickenAnimDataList;
    /// <summary>
    /// 过胡倍卡
    /// </summary>
    public int guo_hu_rate;
    /// <summary>
    /// 最大过胡次数
    /// </summary>
    public int max_guo_hu_count;
    /// <summary>
    /// 错过不胡说明
    /// </summary>
    public string guo_hu_desc;

    /// <summary>
    /// 聊天花费
    /// </summary>
    public long chat_chip;

    public int max_fan;

    public int max_fan_2v2;

    /// <summary>
    /// 抢杠数据
    /// </summary>
    public QiangGangHuInfo qiangGangHuInfo;
    /// <summary>
    /// 工会抽水比例万分比
    /// </summary>
    public int service_fee;
    public string playMode;
    public long base_chip;
    /// <summary>
    /// 无亏损奖励用此数据显示飘字
    /// </summary>
    public ShowTipsData noLossAwardGiftShowTipsData;
    /// <summary>
    /// The getter and setter both create laiziInfo on demand, so Laizi never throws even after
    /// OnReset nulls laiziInfo; the returned list itself can still be null.
    /// </summary>
    public List<int> Laizi
    {
        get
        {
            if (laiziInfo == null)
            {
                laiziInfo = new LaiziInfoData();
            }
            return laiziInfo.laizis;
        }
        set
        {
            if (laiziInfo == null)
            {
                laiziInfo = new LaiziInfoData();
            }
            laiziInfo.laizis = value;
        }
    }


    public ShowRewardData ShuiPianReward
    {
        get { return shuiPianData; }
        set { shuiPianData = value; }
    }

    public bool showHaiDiLaoYue;
    public bool canTouch;
    /// <summary>
    /// 海底捞月数据
    /// </summary>
    public HaiDiLaoYueBaseData hdlyData;

    public bool hasShowJiHuTips;

    /// <summary>
    /// Returns the table to its pre-deal state without replacing the object, so anything holding
    /// this GameTableData keeps seeing the live instance. selfSeatId becomes -1 so no seat matches
    /// "self" until the server assigns one.
    /// </summary>
    public void OnReset()
    {
        wallList.Clear();
        // Must match the field initializers below (chargeStatus 2, actionId -1, winSvrCount 1) so
        // a reset table looks the same as a freshly constructed one.
        chargeStatus = 2;
        tableState = TableState.NotStart;
        actionId = -1;
        currentPlayerSeatId = 0;
        selfSeatId = -1;
        isReconnect = false;
        liuShuiData = null;
        isTrustee = false;
        // View position 1 is always the local player's own view slot, as SelfViewPos in the proxy
        // returns.
        zuanViewPos = 1;
        winSeats = null;
        winSvrCount = 1;
        flyScoreData = null;
        flyScoreDataHJZY = null;
        huaZhuData = null;
        chaDaJiaoData = null;
        tuiShuiData = null;
        huPaiInfo = null;
        friendHuPaiInfo = null;
        liuShuiData = null;
        // Setting null through the property leaves _winData null, but the getter then creates an
        // empty WinData, so tableWinData never reads back as null.
        tableWinData = null;
        // Laizi recreates an empty LaiziInfoData on its next access, so readers of Laizi get a
        // list that is null rather than a crash.
        laiziInfo = null;
        horseConfig = null;
        // Ting and guo-hu data are replaced with fresh objects rather than nulled, so code reading
        // them after a reset can rely on them not being null.
        tingStatusData = new SelfTingStatusData();
        selfGuoHuData = new GuoHuData();
        noLossAwardGiftShowTipsData = null;
        shuiPianData = null;
        laZuoPaoData = null;
        laZuoPaoConfigData = null;
        winDatas = null;
        hasShowJiHuTips = false;
        showHaiDiLaoYue = false;
        canTouch = false;
        hdlyData = null;
        tableCoins = null;
        chickenAnimDataList = null;
    }

    /// <summary>
    /// -1 means no tile has been recorded as the last drop; ResetLastDrop restores this value, and
    /// OnReset does not touch it.
    /// </summary>
    public int lastDropMJV = -1;
    public void AddWallListCount(int count)
    {
        wallList.Add(count);
    }

    /// <summary>
    /// Wraps the private actionId, which OnReset sets back to -1.
    /// </summary>
    public int AcitonId
    {
        set { this.actionId = value; }
        get { return actionId; }
    }

    public void ResetLastDrop()
    {
        lastDropMJV = -1;
    }

    public int winSvrCount = 1;
    int actionId = -1;
    int chargeStatus = 2; //付款方式

    public int ChargStatus
    {
        get { return chargeStatus; }
        set { chargeStatus = value; }
    }
    public SelfTingStatusData tingStatusData = new SelfTingStatusData();
    /// <summary>
    /// 过胡数据
    /// </summary>
    public GuoHuData selfGuoHuData = new GuoHuData();
    /// <summary>
    /// 雀神麻将赢牌数据
    /// </summary>
    WinData _winData;

    /// <summary>
    /// 赖子信息数据
    /// </summary>
    public LaiziInfoData laiziInfo;
    /// <summary>
    /// 买马数据
    /// </summary>
    public HorseConfigData horseConfig;
    /// <summary>
    /// 雀神麻将赢牌数据
    /// </summary>
    public WinData tableWinData
    {
        // Lazily creates an empty WinData, so callers always get an object and never null.
        get
        {
            if (_winData == null)
            {
                _winData = new WinData();
            }
            return _winData;
        }
        set
        {
            // The instance created here is overwritten on the next line, so assigning null leaves
            // _winData null until the getter runs again.
            if (_winData == null)
            {
                _winData = new WinData();
            }
            _winData = value;
        }
    }
}
/// <summary>
/// 抢杠胡数据
/// </summary>
public class QiangGangHuInfo
{
    public int gang_seatId;
    public int gang_tile;
    public int gang_style;
}
/// <summary>
/// 腊子数据
/// </summary>
public class LaiziInfoData
{
    /// <summary>
    /// 赖子值
    /// </summary>
    public List<int> laizis;
    /// <summary>
    /// 赖子因子，用于判断赖子麻将的类型：
    /// 1.玩家手牌凑齐赖子，就耍赖子。玩家随机摸一张牌，如果是耍赖子的类型，会隐藏这张牌，玩家胡了，这张摸的牌当赖子放一旁，不打出。
    /// 没胡，自动打出这张赖子。 耍赖子的牌可以形成暗杠。
    /// 2.摸到赖子自动打出，玩家不需要发送打牌消息 
    /// </summary>
    public List<int> factors;
}
/// <summary>
/// 买马配置
/// </summary>
public class HorseConfigData
{
    /// <summary>
    /// 买马配置
    /// </summary>
    public int maimaConfig;
    /// <summary>
    /// 买几张马
    /// </summary>
    public int maCount;
}

public class FxDetailConfig
{
    /// <summary>
    /// 特效名字
    /// </summary>
    public string fxName;
    /// <summary>
    /// 延迟时间
    /// </summary>
    public float delayTime;
    /// <summary>
    /// 小特效名称
    /// </summary>
    public string littleFxName;
    /// <summary>
    /// 小特效延迟时间
    /// </summary>
    public float littleDelayTime;
}
public class SpecialHuConfigData
{
    /// <summary>
    /// 每种类型的特效名称
    /// </summary>
    public Dictionary<string, FxDetailConfig> normalHuTypes;
    public Dictionary<string, FxDetailConfig> bigWinHuTypes;
}

public class CountDownData
{
    public int time;
    public bool isYellow;
}

public class OptionInfoData
{
    /// <summary>
    /// 底注类型
    /// </summary>
    public string type;
    /// <summary>
    /// 底注
    /// </summary>
    public string baseScore;
}
public class DirectionInfo
{
    public int currDirect;
}

/// <summary>
/// 显示自己打的牌的数据
/// </summary>
public class DisCardsOwnData
{
    public bool isRecommendSort;
    public bool isContainFist;
    public int localSeatId;
    public List<int> mjIndexList;
    /// <summary>
    /// 是否缺门
    /// </summary>
    public bool isHSZ;
}

public class MutilDisCardsOwnData
{
    public List<DisCardsOwnData> discardList;
}
/// <summary>
/// 手牌数据
/// </summary>
public class HandMJData
{
    public int localSeat;
    public List<int> localSeatList;
    public int mjV;
    public int MJtype;
    public int winMode;
    public bool HasHand;
    public bool isRightSet;
    /// <summary>
    /// 是否显示，当吃碰杠胡打摸回合麻将手牌显示的时候，需要手牌隐藏，就用这个参数赋值
    /// </summary>
    public bool hide;
    public bool isAnim = true;

    public int remainCount = -1;
}

public class DisCardsOpenly
{
    public int localSeatId;
    public List<int> mjList;
    public bool focus;

    public bool isReconnect;//是否断线重连
}
public class ChiMJData
{
    public int localSeatId;//座位号
    public List<int> mjList;
    public int flipIndex;
    public bool isReconnect; //是否断线重连
    public bool isBoy;//吃的牌是否偏男性
}
public class PengMJData
{
    public int localSeatId;//座位号
    public List<int> mjList;
    public int flipIndex;
    public bool isReconnect; //是否断线重连
    public bool isBoy;//是否偏男性声音
}
public class BuGangMJData
{
    public int localSeatId;
    public int tile;
}
public class GangMJData
{
    public int localSeatId;//座位号
    public List<int> mjList;
    public int flipIndex;
    public int type;
    public bool isReconnect; //是否断线重连
    public bool isGrab; //是否抢杠
    public bool isNeedShowAnGang = true;//是否播放暗杠出牌时间线动画
    public bool isBoy;//是否偏男性声音
}
public class TingMjData
{
    public int localSeatId;
    public List<List<int>> tingMjList;
    public bool isReconnect; //是否断线重连
}
/// <summary>
/// 翻出的花
/// </summary>
public class AllBuFlowersMjData
{
    public List<int> flowerTiles;
    public List<int> buFlowerTiles;//是否补花
}
/// <summary>
/// 补花的数据
/// </summary>
public class BuFlowerMjData
{
    public int localSeatId;//座位号
    public List<int> mjList;
    public bool isReconnect; //是否断线重连
    public bool isOffect = false;

    public bool isAnim = true;

}
/// <summary>
/// 过胡阶段数据
/// </summary>
public class GuoHuData
{
    /// <summary>
    /// 不胡大哥
    /// </summary>
    public int localSeatId;
    /// <summary>
    /// 倒记时
    /// </summary>
    public int passTime;
    /// <summary>
    /// 不胡期总时长
    /// </summary>
    public int maxPassTime;
    /// <summary>
    /// 过胡倍数
    /// </summary>
    public int rateCfg;
}
public class HSZData
{
    public bool isRecommendSort;
    public int localSeatId;
    public List<int> mjList;
    public bool isRecoverHSZ;
}
/// <summary>
/// 定缺结果返回
/// </summary>
public class HSZDataNotify
{
    public List<int> mjList;
    public int type;
}
public class HSZHandData
{
    /// <summary>
    /// 是否是自己发来的
    /// </summary>
    public bool isSelf;
    /// <summary>
    /// 麻将牌个数等于当前所选的个数，选中提示1
    /// </summary>
    public string notifyCompleted;
    /// <summary>
    /// 麻将牌个数大于等于所选个数，超1个显示0，少于需要选择的，显示-1
    /// </summary>
    public string notify;
    /// <summary>
    /// 参数
    /// </summary>
    public object notifyArg;
}
public class DingQue
{
    /// <summary>
    /// -1 痞子 0万 1条 2筒
    /// </summary>
    public int type;
}
public class UserChoiceRecommendTiles
{
    /// <summary>
    /// 缺一门
    /// </summary>
    public List<int> selfHszTiles;
    /// <summary>
    /// 缺两门
    /// </summary>
    public List<int> friendHszTiles;
}
public class PreHSZTilesData
{
    public int localSeatId;
    public List<int> hszTiles;
    /// <summary>
    /// 是否正确的定缺
    /// </summary>
    public bool isSure;
}
public class ReFreshMJState
{
    public int mjV;
    public bool focus;

}

public class PushCardData
{
    public bool isReconnect;//是否断线重连
    public int localSeatId;
}

public class WinMJTilesData
{
    public List<int> normalTiles;
    public List<int> gangTiles;
    public List<int> chiTiles;
    public List<int> pengTiles;
    public List<int> winTiles;
    public List<int> zhanTiles;
    /// <summary>
    /// 贴宝
    /// </summary>
    public List<int> maoTiles;
}

/// <summary>
/// 通用延迟数据
/// </summary>
public class CommonDelayData
{
    public Action onComplete;
    public float delayTime;
}

public class LaiziSeatData
{
    public List<int> laiziValues;
    public int localSeatId;
}

public class MaiMaData
{
    public int localSeatId;
    public List<int> laiziValues;
}

public class MaiMaResultData
{
    /// <summary>
    /// 玩家ID---List第一个中马数量，后面是具体是哪张牌
    /// </summary>
    public Dictionary<int, List<int>> userMaiMaResultDic;
    public List<int> maiMaLoseRules;
    public List<int> maiMaWinRules;
}

public class BirdResultData
{
    /// <summary>
    /// 买鸟位置--List<int>里面只有一个值
    /// </summary>
    public  List<int> birdTiles;
    /// <summary>
    /// 据牌位置--0,1,2
    /// </summary>
    public List<int> birdPosition;
    /// <summary>
    /// 据牌位置--起始座位
    /// </summary>
    public int birdStartSeatId;
    /// <summary>
    /// 据牌位置--结束座位
    /// </summary>
    public  List<int> birdEndSeatIds;
    public  List<int> birdResult;
    /// <summary>
    /// hasBird---true:有买鸟，飘鸟动画
    /// </summary>
    public bool hasBird;
}

public class MoreUserDetailInfo
{
    public List<MorePatterns> huInfos;
    public List<MorePatterns> gangInfos;
    public List<MorePatterns> horseResultInfos;
    public List<MorePatterns> birdResultInfos;

}
public class MorePatterns
{
    public string desc;
    public string scoreDesc;
    /// <summary>
    /// 马分/上次分数（新规则）
    /// </summary>
    public int horseScore;
    /// <summary>
    /// 鸟分
    /// </summary>
    public int birdScroe;
    public List<int> seats;//seats [1] 就是自摸
    public int mjValue;
}

public class HorseResultSeatData
{
    public int seat;
    public int mjValue;
    public int horseScore;
}

using System.Collections.Generic;

/// <summary>
/// 押注接口快速开始数据
/// </summary>
public class QuickStartData
{
    /// <summary>
    /// Fields are public with no attributes, and their names are the keys matched against server
    /// messages, which is why snake_case and camelCase are mixed. Renaming a field, or narrowing a
    /// long id to int, changes what is read.
    /// </summary>
    public string playMode;
    /// <summary>
    /// 游戏id
    /// </summary>
    public int gameId;
    /// <summary>
    /// 房间id
    /// </summary>
    public long roomId;
    public long tableId;
    /// <summary>
    ///	none表示正常流程，退币或者换桌
    /// </summary>
    public string todo;
    /// <summary>
    /// 0的时候不代表正常比赛
    /// </summary>
    public int curMatchId;
}

/// <summary>
/// 获取详情接口返回数据
/// </summary>
public class DetailInfoData
{
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    public int seatId;
    public List<int> detailDescList;
    public int totalScore;
    public string maxFanDesc;
}

/// <summary>
/// 请求tableinfo接口返回数据
/// </summary>
public class TableInfoData
{
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    public int seatId;
    public int action_id;
    public int maxSeatN;
    public int header_seat_id;
    public string room_level;
    /// <summary>
    /// 少牌局
    /// </summary>
    public int no_drop_card_count;
    public long base_chip;
    public bool reconnect;
    public int changeTileCount;
    public int max_fan;
    public string tableType;
    public string gameRule;
    public string room_name;
    public int current_player_seat_id;
    /// <summary>
    /// 最小准入
    /// </summary>
    public long min_coin;
    /// <summary>
    /// This is the only string here with an initialiser, so an instance whose message never sets it
    /// holds string.Empty rather than null.
    /// </summary>
    public string roomType = string.Empty;
    /// <summary>
    /// play_timeout is a float, while SendTileData.timeout and PlayData.timeout are int seconds.
    /// </summary>
    public float play_timeout;
    /// <summary>
    /// 单次最大可携带金币
    /// </summary>
    public long max_coin;
    public string table_state;
    public List<int> big_degree_fee;
    public TableTileWall tableTileWall;
    /// <summary>
    /// 房间是否允许猜牌
    /// 1 允许猜牌
    /// 0 不允许猜牌
    /// 默认不允许
    /// </summary>
    public int canGuessCards;
    /// <summary>
    /// 聊天间隔时间
    /// </summary>
    public int chat_time;
    /// <summary>
    /// 玩家能玩的游戏，推广位玩家金币需要足量
    /// </summary>
    public bool can_not_play = true;
    /// <summary>
    /// can_not_play above starts as true, so an instance whose message never sets it reads as not
    /// playable.
    /// </summary>
    public long recommend_promote_coin;
    /// <summary>
    /// 财富值系数
    /// </summary>
    public int protectValue;
    /// <summary>
    /// 比赛ID
    /// 0 不代表正常比赛
    /// </summary>
    public int curMatchId;
    public int rankBaseScore;
    public float rankScenceBaseScore;
    /// <summary>
    /// 房间开启记录信息（已抛弃）
    /// </summary>
    public List<string> paramsOptionInfo;
    /// <summary>
    /// 房间开启记录信息
    /// </summary>
    public List<TipsInfo> tipsInfos;
    public int playGameCount;
    public List<PlayerData> players;
    /// <summary>
    /// 感叹号类型
    /// </summary>
    public bool isZuanFirstPlay;

    public bool isHaveCanNotPlay;
}

public class TableTileWall
{
    public List<int> points;
    public int bankerId;
    public List<int> wallData;
    public int startDirect;
    public int startPosId;
    public int endDirect;
    public int endPosId;
}

public class LaiziTiles
{
    /// <summary>
    /// 赖子牌数值
    /// </summary>
    public List<int> tile;
    /// <summary>
    /// 取值范围（1~2）
    ///1单赖：一个桌子上只有一种赖子
    ///2双赖：一个桌子上出现两种赖子
    ///1不可做炮不可见赖牌置灰 2可见赖牌
    /// </summary>
    public List<int> factor;
}

/// <summary>
/// 房间开启记录信息
/// </summary>
public class TipsInfo
{
    public string tips;
    /// <summary>
    /// 一轮比赛完成计算公式
    /// </summary>
    public string name;
    public string title;
    /// <summary>
    /// 倒处理总的对局数
    /// </summary>
    public int gameCount;
}

/// <summary>
/// 牌局信息数据
/// </summary>
public class TilesInfo
{
    /// <summary>
    /// 手牌
    /// </summary>
    public List<int> tiles;
    /// <summary>
    /// 杠牌组
    /// </summary>
    public List<int> gang;
    /// <summary>
    /// 吃牌组
    /// </summary>
    public List<int> chi;
    /// <summary>
    /// 碰牌组
    /// </summary>
    public List<int> peng;
    /// <summary>
    /// 摊牌组
    /// </summary>
    public List<int> zhan;
    /// <summary>
    /// 摸牌组
    /// </summary>
    public List<int> mao;
    /// <summary>
    /// 获胜牌
    /// </summary>
    public List<int> win;
}

/// <summary>
/// This holds the same groups as TilesInfo, but the melds are typed records rather than flat int
/// lists. The winning tiles sit under winTiles, not win, and WinData carries both forms.
/// </summary>
public class TilesInfoData
{
    /// <summary>
    /// 手牌
    /// </summary>
    public List<int> tiles;
    /// <summary>
    /// 杠牌组
    /// </summary>
    public List<GangData> gang;
    /// <summary>
    /// 吃牌组
    /// </summary>
    public List<ChiData> chi;
    /// <summary>
    /// 碰牌组
    /// </summary>
    public List<PengData> peng;
    /// <summary>
    /// 摊牌组
    /// </summary>
    public List<ZhanData> zhan;
    /// <summary>
    /// 摸牌组
    /// </summary>
    public List<MaoData> mao;
    /// <summary>
    /// 获胜牌
    /// </summary>
    public List<int> winTiles;

}

/// <summary>
/// 桌子消息返回数据
/// </summary>
public class TableCallData
{
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    /// <summary>
    /// 押注（流水赠送）的次数
    /// </summary>
    public int count;
    public int seatId;
    public int userId;
    /// <summary>
    /// 操作类型
    /// </summary>
    public string action;
}

/// <summary>
/// 玩家在线 离线信息返回数据
/// </summary>
public class UserOnLineData
{
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    public List<OnLineInfo> online_info;
}

/// <summary>
/// 玩家在线信息
/// </summary>
public class OnLineInfo
{
    public int state;
    public int userId;
    public int seatId;
    /// <summary>
    /// 离开/离线不能同时在线
    /// </summary>
    public int online;
}

/// <summary>
/// 信息中心详情弹窗数据
/// </summary>
public class DetailChangeScores
{
    /// <summary>
    /// 胡牌
    /// </summary>
    public ScoreInfo winScore;
    /// <summary>
    /// 金呼
    /// </summary>
    public ScoreInfo callTranScore;
    /// <summary>
    /// 查花猪
    /// </summary>
    public ScoreInfo huazhuScore;
    /// <summary>
    /// 查大叫
    /// </summary>
    public ScoreInfo dajiaoScore;
    /// <summary>
    /// 退水
    /// </summary>
    public ScoreInfo tuishuiScore;
}

public class ScoreInfo
{
    /// <summary>
    /// 是否有该项积分 1：有    0：无
    /// </summary>
    public int state;
    public int score;
}

/// <summary>
/// 信息中心弹窗数据
/// </summary>
public class Detail
{
    public int delta_score;
    public int deltaGangScore;
    public int deltaWinScore;
    /// <summary>
    /// 总输赢分
    /// </summary>
    public int total_delta_score;
    /// <summary>
    /// 现有积分
    /// </summary>
    public int score;
    public List<string> patterns;
    public List<string> loserFanPattern;
    /// <summary>
    /// fanPatterns and guohuPatterns carry a score per entry. patterns and loserFanPattern hold
    /// plain strings only.
    /// </summary>
    public List<Patterns> fanPatterns;
    public List<Patterns> guohuPatterns;
}

public class Patterns
{
    /// <summary>
    /// 道具
    /// </summary>
    public string fan;
    public int score;
    public bool isMultip;
}

/// <summary>
/// 信息中心数据
/// </summary>
public class LoseData
{
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    public int seatId;
    /// <summary>
    /// 现有积分
    /// </summary>
    public int score;
    /// <summary>
    /// 总输赢分
    /// </summary>
    public int total_delta_score;
    public int userId;
    public int timestamp;
    /// <summary>
    /// 胡牌方式 0-自摸 1-点炮 2-抢杠 3-通胡
    /// </summary>
    public int winMode;
    /// <summary>
    /// 对局是否结束
    ///  0-对局已结束
    ///  1-对局未结束
    /// </summary>
    public bool isGameEnd;
    /// <summary>
    /// 获胜位置
    /// </summary>
    public int lastSeatId;
    /// <summary>
    /// 获胜牌值
    /// </summary>
    public int lastTile;
    public int delta_score;
    /// <summary>
    /// 牌局展示
    /// </summary>
    public TilesInfo tilesInfo;

    public DetailChangeScores detailChangeScores;
    public Detail detail;

}

/// <summary>
/// WinData repeats every LoseData field under the same name and adds its own. The two classes share
/// no base type, so a change to a common field must be made in both.
/// </summary>
public class WinData
{
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    public int seatId;
    public int localSeatId;
    /// <summary>
    /// 现有积分
    /// </summary>
    public int score;
    public int total_delta_score;
    public int userId;
    public int timestamp;
    /// <summary>
    /// 胡牌方式 0-自摸 1-点炮 2-抢杠 3-通胡
    /// </summary>
    public int winMode;
    /// <summary>
    /// 对局是否结束
    ///  0-对局已结束
    ///  1-对局未结束
    /// </summary>
    public bool isGameEnd;
    public int winNum;
    /// <summary>
    /// 藏牌 是否吃碰杠藏手牌
    /// </summary>
    public int hideTiles;
    public List<string> todo;
    public List<int> multiWinTiles;
    public List<int> winSeats;
    public List<int> loseSeats;
    /// <summary>
    /// 获胜位置
    /// </summary>
    public int lastSeatId;
    /// <summary>
    /// 获胜牌值
    /// </summary>
    public int lastTile;
    public int delta_score;
    /// <summary>
    /// 牌局展示
    /// </summary>
    public TilesInfo tilesInfo;

    public TilesInfoData tilesInfoData;

    public DetailChangeScores detailChangeScores;
    public Detail detail;

    public MoreUserDetailInfo moreUserDetials;
    public MaiMaResultData maResultData;

    public BirdResultData birdResultData;
}

/// <summary>
/// 分数变化数据
/// </summary>
public class ScoreData
{
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    public int seatId;
    /// <summary>
    /// 分数组
    /// </summary>
    public List<int> score;
    /// <summary>
    /// 各个位置带该局结算的数值，对应每个位置的值
    /// </summary>
    public List<int> delta;
    /// <summary>
    /// 玩家金币
    /// </summary>
    public List<long> coin;

    /// <summary>
    /// coin and tableCoin are long per seat, while score, delta and rankScore are int. Keep those
    /// widths.
    /// </summary>
    public List<long> tableCoin;
    /// <summary>
    /// 比赛积分
    /// </summary>
    public List<int> rankScore;
    public List<int> matchRoundScore;
    /// <summary>
    /// 猜牌状态
    ///      -1:不许猜
    ///      0:没猜牌
    ///      1:猜牌麻将
    ///      2:正确
    ///      3:错误
    ///      4:金币不足
    /// </summary>
    public List<int> guessStates;
    public string scoreChangeReason;
    public bool isReconnect;
}

/// <summary>
/// 庄家开局摸牌返回（字段都取任意一个座位）
/// </summary>
public class SendTileData
{
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    public int seatId;
    /// <summary>
    /// 当前位置
    /// </summary>
    public int currDirect;
    /// <summary>
    /// 当前方位摸牌数
    /// </summary>
    public int directPos;
    public int action_id;
    /// <summary>
    /// 操作判定时长，单位秒
    /// </summary>
    public int timeout;
    /// <summary>
    /// 剩余牌数
    /// </summary>
    public int remained_count;
    /// <summary>
    /// 总张数
    /// </summary>
    public int standup_tiles_count;
    /// <summary>
    /// 花牌组
    /// </summary>
    public List<int> flower_tiles;
    /// <summary>
    /// 杠牌组
    /// </summary>
    public List<int> gang_tiles;
    /// <summary>
    /// 碰牌组
    /// </summary>
    public List<int> peng_tiles;
    /// <summary>
    /// 吃牌组
    /// </summary>
    public List<int> chi_tiles;
    /// <summary>
    /// 摊牌组
    /// </summary>
    public List<int> zhan_tiles;
    /// <summary>
    /// 口牌组
    /// </summary>
    public List<int> kou_tiles;
    /// <summary>
    /// 手牌组
    /// </summary>
    public List<int> standup_tiles;
    public List<int> laizi_action;
    /// <summary>
    /// 出牌（如果不能胡或杠这个字段就会有）
    /// </summary>
    public List<int> drop_tiles;
}

/// <summary>
/// GangFromSeat names its seat field playerSeatId, while PengFromSeat and ChiFromSeat use
/// playerSeat. Because names are keys, aligning them changes what is read.
/// </summary>
public class PengFromSeat
{
    public int tile;
    public int playerSeat;
}

public class GangFromSeat
{
    public int tile;
    public int playerSeatId;
}

public class ChiFromSeat
{
    public int tile;
    public int playerSeat;
}

public class PlayData
{
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    public int seatId;
    public int tile;
    public int action_id;
    /// <summary>
    /// 操作判定时长，单位秒
    /// </summary>
    public int timeout;
    public int remained_count;
    public bool is_ting;
}

/// <summary>
/// 初始化牌数据（开局）
/// </summary>
public class InitTilesData
{
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    public int seatId;
    public int header_seat_id;
    /// <summary>
    /// 庄家位置
    /// </summary>
    public int startDirect;
    /// <summary>
    /// 当前摸牌数
    /// </summary>
    public int directPos;
    public List<int> tiles;
}

/// <summary>
/// 坐下信息
/// </summary>
public class SitData
{
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    /// <summary>
    /// 房主
    /// </summary>
    public int isTableHost;
    public int seatId;
    public int userId;
    public int lvl_id;
    public int lvl_pt;
    public string ip;
    public string name;
    public string pic;
    public int sex;
    /// <summary>
    /// ready准备 invit 坐下等待准备
    /// </summary>
    public string state;
    public long coin;
    // 房间读出来的金币
    public long tableCoin;
}

/// <summary>
/// 快速开始获取房间接口返回数据
/// </summary>
public class Room
{
    public string playMode;
    public int gameId;
    /// <summary>
    /// 普通赛房间数据
    /// </summary>
    public List<RoomItem> roomItems;
    /// <summary>
    /// 2v2房间数据
    /// </summary>
    public List<RoomItem> room2v2Items;
    public RoomItem recommendRoom;
    public DailyFreeGive dailyFreeGive;
}
public class RoomItem
{
    public int playerNum; //房间人数
    public string modeName; //房间模式
    /// <summary>
    /// 房间id
    /// </summary>
    public long roomId;
    /// <summary>
    /// 房间名称
    /// </summary>
    public string name;
    /// <summary>
    /// 最小带入金额
    /// </summary>
    public long minCoin;
    /// <summary>
    /// 最大带入金额
    /// </summary>
    public long maxCoin;
    /// <summary>
    /// 底筹
    /// </summary>
    public long baseChip;
    /// <summary>
    /// 底部费
    /// </summary>
    public int serviceFee;
    /// <summary>
    /// 房间描述
    /// </summary>
    public string Desc;
    /// <summary>
    /// 额外类型
    /// </summary>
    public string extType;
    /// <summary>
    /// 额外信息
    /// </summary>
    public string extInfo;
    /// <summary>
    /// 积分赛底分倍数
    /// </summary>
    public float rankScenceBase;
    /// <summary>
    /// 封顶番数
    /// </summary>
    public int max_fan;
    /// <summary>
    /// 过胡关闭玩法
    /// </summary>
    public int guo_hu_rate;
    /// <summary>
    /// 赖子数量
    /// </summary>
    public int laiziCount;
    /// <summary>
    /// 买马类型
    /// </summary>
    public int horseType;
    /// <summary>
    /// 马数量
    /// </summary>
    public int horseCnt;
    /// <summary>
    /// 最高获得金币
    /// </summary>
    public long bestCoinQS;
    /// <summary>
    /// 是否推荐场次
    /// </summary>
    public bool isRecommend;
    /// <summary>
    /// 是否锁场次
    /// </summary>
    public bool isLocked;
}

/// <summary>
/// 游戏局数数据统计
/// </summary>
public class PlayGameCountData
{
    // 高倍
    public int type201;
    // 欢乐
    public int type202;
    // 低倍
    public int type203;
    // 2v2
    public int type207;
    // 买马
    public int type282;
    // 金币赛
    public int type7216;
    // 积分赛
    public int type7220;

    /// <summary>
    /// Only these seven counters are summed, as int with no overflow check. A new counter is left
    /// out unless added here. Example: type201 = 3 and type207 = 2 with the rest 0 gives 5.
    /// </summary>
    public int Sum => type201 + type202 + type203 + type207 + type282 + type7216 + type7220;
}

/// <summary>
/// 主界面下最后一局游玩信息
/// </summary>
public class LastGameInfo
{
    /// <summary>
    /// 游戏类型ID
    /// </summary>
    public int gameId;
    /// <summary>
    /// 模式名
    /// </summary>
    public string playMode;
    /// <summary>
    /// 玩法
    /// </summary>
    public long roomId;
}

using System.Collections.Generic;


/// <summary>
/// One player's result for a round. localSeatId is kept apart from seatId. totalScore and
/// total2v2DeltaCoin are long while fan counts are int. patternInfo leaves out the big-win part,
/// which is held in daHuFan and daHuTile.
/// </summary>
public class ResultInfo
{
    public int userId;
    
    public int localSeatId;
    /// <summary>
    /// 玩家本桌座位ID
    /// </summary>
    public int seatId;
    /// <summary>
    /// 最终番数
    /// </summary>
    public int totalFan;
    public int totalRankScore;
    /// <summary>
    /// 总输赢分
    /// </summary>
    public long totalScore;
    public int daHuFan;
    /// <summary>
    /// 最后点炮的牌
    /// </summary>
    public int daHuTile;
    /// <summary>
    /// 番型名和番数（排除大胡分）
    /// </summary>
    public List<string> patternInfo;
    /// <summary>
    /// 破产标识
    /// </summary>
    public bool bankrupt;
    /// <summary>
    /// 是否承包
    /// </summary>
    public bool isContractAll;
    /// <summary>
    /// 杠输赢分
    /// </summary>
    public List<ResultGang> gang;
    /// <summary>
    /// 碰
    /// </summary>
    public List<ResultPeng> peng;
    /// <summary>
    /// 吃
    /// </summary>
    public List<ResultChi> chi;
    //最大倍数
    public MaxBeishuTilesData maxBeishuTilesData;
    /// <summary>
    /// 摸牌
    /// </summary> 
    public List<int> tiles;
    /// <summary>
    /// 杠上开花牌数据
    /// </summary>
    public List<int> tile;

    /// <summary>
    /// 对赢
    /// </summary>
    public long total2v2DeltaCoin;
    public bool isMaxScoreWinner;
    public List<MorePatterns> moreDetailInfo;

    public SettlementDetailData settlementDetailData;
}

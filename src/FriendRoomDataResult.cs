/*
 * 点击单盘【结算】按钮，请求单盘数据展示。
 * */
using System.Collections.Generic;

/// <summary>
/// Total result of a friend room table, with one entry per listed player in details. String and
/// list fields start empty rather than null.
/// </summary>
public class TotalRoundResult
{
    public int roundCount;
    public string ftId = "";  //创建牌桌后获得的带密码牌桌号
    public string playModeDesc = "";
    public int hostUserId;
    public string calcTime = "";    //牌桌总结算时间(时间戳，Unix Time)
    public int terminate;           //牌桌是否被终止   0:非协议终止,  1: 点击准备导致的终止, 2:点击解散牌桌导致的终止(与财神、温州同步处理)  3:点击开始新的一局导致的终止
    public List<DetailResultData> details = new List<DetailResultData>();
}

public class DetailResultData
{
    public int sid;     //玩家在牌桌中的座位号
    public string headMark = "";  //是否是洗牌
    public int totalDeltaScore;   //玩家在总结算界面的分数
    /// <summary>
    /// Per-player statistic counts keyed by name; starts empty rather than null.
    /// </summary>
    public Dictionary<string, int> statistics = new Dictionary<string, int>();
}

using CsvHelper.Configuration;
/// <summary>
/// A record for the quit-game check table. weight is its only numeric column.
/// </summary>
public class QuitGameCheckConfigData
{
    /// <summary>
    /// ID
    /// </summary>
    public string name;
    /// <summary>
    /// 任务未完成奖励ID
    /// </summary>
    public string noRewardTxt;
    /// <summary>
    /// 任务已完成
    /// </summary>
    public string haveTxt;
    /// <summary>
    /// 任务全部完成
    /// </summary>
    public string finishTxt;
    public int weight;
}

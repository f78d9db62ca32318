using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Task definition as the server sends it; field names must match the JSON keys.
/// </summary>
public class KindIdData
{
    //服务器传过来的字段
    public int rewardCount;
    public string gameType;
    public string desc;
    public int taskType;
    public int nextQuest;
    public int kindId;
    public int taskId;
    public int progressMax;
    public List<RewardDetail> rewardContent;
    /// <summary>
    /// One button state per task status value.
    /// </summary>
    public List<TaskButtonState> buttonState; //按钮状态信息
}

public class TaskButtonState
{
    public int state;
    public string des = "";
    public string todo = "";
}

/// <summary>
/// Progress for one task; completeNum and canFinishNum track repeatable completions separately.
/// </summary>
public class TaskCompleteDetail
{
    public int taskId;
    public int kindId;
    public int progress;
    public int status;//status 0进行中 1完成 2领取 （服务器返回的状态描述不对，日常任务表格转换需要状态）
    public int completeNum;//已经完成的数量
    public int canFinishNum;//可领取的数量
}
/// <summary>
/// Adds a claim state for the piece view, apart from the base status.
/// </summary>
public class TaskPieceCompleteDetail : TaskCompleteDetail
{
    /// <summary>
    /// 碎片形式的界面，需要单独的领取状态
    /// 碎片形式的界面任务显示进度要显示（线上红色）
    /// </summary>
    public int pieceStatus;//pieceStatus 0未合成 1已合成未领取 2已经领取 （该界面的领取状态）
}

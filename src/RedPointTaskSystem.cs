/*
 * Sets each task red point from RefreshUITaskPanel data. The i-th task is paired with the i-th
 * configured leaf, which is shown when the task status is Able.
 */
using UnityEngine;
using System.Collections.Generic;
using LGui;
using LitJson;
using PureMVC.Interfaces;

public class RedPointTaskSystem : RedPointSystemBase
{
    public const string Name = "RedPointTaskSystem";
    private List<int> kindIds;
    public RedPointTaskSystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        kindIds = new List<int>() { (int)TaskKindType.Week, (int)TaskKindType.Life, (int)TaskKindType.Daily, };
        observeEventList.Add(UITaskPanelMediator.UITaskNotification.RefreshUITaskPanel);
    }

    public override void RequestServerMsg()
    {
        base.RequestServerMsg();
    }

    public override void ReceiveSeverMsg(INotification data)
    {
        string noteName = data.Name;
        switch (noteName)
        {
            case UITaskPanelMediator.UITaskNotification.RefreshUITaskPanel:
                List<RefreshTaskData> taskDatas = data.Body as List<RefreshTaskData>;//更新任务数据
                // Pairing is by position, so the task list must not be longer than leafNodeName;
                // task 0 drives the first leaf in config order.
                for (int i = 0; i < taskDatas.Count; i++)
                {
                    SetNodeState(leafNodeName[i],taskDatas[i].taskCompleteDetail.status == (int)TaskCompleteStatus.Able);
                }
                break;
            default:
                break;
        }
    }
}

/*
 * Treats all ticket task leaves as one red point. If any task in a RedPointTicketRefreshTask list
 * is in the Able state, every leaf is shown; otherwise every leaf is hidden.
 */
using UnityEngine;
using LGui;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class RedPointTicketTaskSystem : RedPointSystemBase
{
    public const string Name = "RedPointTicketTaskSystem";
    public class RedPointTicketNotification
    {
        public const string RedPointTicketRefreshTask = "RedPointTicketRefreshTask";
    }

    public RedPointTicketTaskSystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        observeEventList.Add(RedPointTicketNotification.RedPointTicketRefreshTask);
    }

    public override void RequestServerMsg()
    {
        base.RequestServerMsg();
    }

    public override void ReceiveSeverMsg(INotification data)
    {
        // A null or wrong-typed body leaves the state false, which hides all leaves.
        List<RefreshTaskData> taskCompleteData = data.Body as List<RefreshTaskData>;
        string noteName = data.Name;
        switch (noteName)
        {
            case RedPointTicketNotification.RedPointTicketRefreshTask:
                bool isShowState = false;
                if (taskCompleteData!=null)
                {
                    foreach (RefreshTaskData taskData in taskCompleteData)
                    {
                        // With no leaves nothing can be shown, so the search is skipped.
                        if (leafNodeName.Count>0)
                        {
                            if (taskData.taskCompleteDetail.status == (int)TaskCompleteStatus.Able)
                            {
                                isShowState = true;
                                // One claimable task is enough; the rest need not be checked.
                                break;
                            }
                        }
                    }
                }
                // Example: task statuses Completed and Able set every leaf to shown.
                for (int i = 0; i < leafNodeName.Count; i++)
                {
                    SetNodeState(leafNodeName[i], isShowState);
                }
                break;
        }
    }
}

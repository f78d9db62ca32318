/*
 * A red point system that watches one refresh notification and drives only its first leaf node
 * from a task list.
 */
using LitJson;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class RedPoint2v2TaskSystem : RedPointSystemBase
{
    public class RedPoint2v2TaskNotification
    {
        public const string RefreshRedPoint2v2Task = "RefreshRedPoint2v2Task";
    }

    public const string Name = "RedPoint2v2TaskSystem";

    public int m2v2TaskID = 200476;//谁主沉浮_积分

    public int m2v2kindID = 101167;//谁主沉浮_段位

    public RedPoint2v2TaskSystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        observeEventList.Add(RedPoint2v2TaskNotification.RefreshRedPoint2v2Task);
    }

    public override void RequestServerMsg()
    {
        base.RequestServerMsg();
    }

    public override void ReceiveSeverMsg(INotification data)
    {
        //稍神期红点只有谁主沉浮
        List<RefreshTaskData> refreshTaskData = data.Body as List<RefreshTaskData>;
        string msgName = data.Name;
        switch (msgName)
        {
            case RedPoint2v2TaskNotification.RefreshRedPoint2v2Task:
                // Only the first task's status is read: status 1 shows the point on leaf 0, and
                // any other status hides it. A body of another type makes the cast null, so the
                // message is ignored, as it is when the system has no leaves.
                if (refreshTaskData != null && leafNodeName.Count > 0)
                {
                    SetNodeState(leafNodeName[0], refreshTaskData[0].taskCompleteDetail.status == 1);
                }
                break;
            default:
                break;
        }
    }
}

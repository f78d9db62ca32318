using System.Collections.Generic;

/// <summary>
/// Static access to the task proxy's head-task lookups: reduces a refreshed task list to the
/// current task of each chain (see TaskData).
/// </summary>
public static class GetData
{
    static TaskData Tasks => ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>().GetData;

    public static List<RefreshTaskData> GetGameLittleHeadTask(List<RefreshTaskData> refreshTaskDatas)
    {
        return Tasks.GetGameLittleHeadTask(refreshTaskDatas);
    }

    public static List<RefreshTaskData> GetNormalHeadTask(List<RefreshTaskData> refreshTaskDatas)
    {
        return Tasks.GetNormalHeadTask(refreshTaskDatas);
    }
}

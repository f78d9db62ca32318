/*
 * Plain data holders for the activity UI: arguments for opening the activity panel, an activity's
 * descriptive fields with its sub-task list, and a refresh callback paired with a task module
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShowActivityPanelArg
{
  public ActModuleType moduleType;
  public bool isNeedGuide;
  public bool isCloseWhenReceive;
}

public class ActivityData
{
  public int activityId;
  public string activityName;
  public string desc;
  public int activityType;

  public bool isNew;
  public bool isHot;
  public string startTime;
  public string endTime;
  public List<RefreshTaskData> subTask;

  /// <summary>
  /// Gives true only when no sub-task has a status other than TaskReceived. A null list gives
  /// false, while an empty list gives true because Exists finds nothing.
  /// </summary>
  public bool IsSubTaskDone()
  {
    if (null == this.subTask)
    {
      return false;
    }
    return !subTask.Exists(x => x.taskCompleteDetail.status != (int)TaskStatus.TaskReceived);
  }
}

public class TaskModuleData
{
  public Action<object> onTaskRefreshCallBack;
  public TaskModuleType taskModuleType;
}

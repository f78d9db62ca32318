/*
 * Builds and updates the red point tree for activities. CreateRedPointActivity rebuilds the tree
 * from activity data: one Content node per activity and, depending on the activity type, button or
 * gift nodes beneath it. It collects leafNodeName in the same flat order as the activities'
 * subtasks. Refresh messages then set each leaf by position, except the Shuipian page, whose keys
 * are rebuilt from shuiPianAcIndex. RequestServerMsg sends a task_check action on the happyBag
 * notification.
 */
using LitJson;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class RedPointActivitySystem : RedPointSystemBase
{
    public class RedPointActivitySystemNotification
    {
        public const string CreateRedPointActivity = "CreateRedPointActivity";
        public const string RefreshShuiPianActivitySubTask = "RefreshShuiPianActivitySubTask";
        public const string RefreshNormalActivitySubTask = "RefreshNormalActivitySubTask";
    }

    public const string Name = "RedPointActivitySystem";
    /// <summary>
    /// Stays 0 until a type 9 activity is built, so Shuipian refreshes that arrive before then use
    /// page index 0.
    /// </summary>
    private int shuiPianAcIndex = 0;//水漂对应的活动索引，用来计算红点的节点
    public RedPointActivitySystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        observeEventList.Add(RedPointActivitySystemNotification.CreateRedPointActivity);
        observeEventList.Add(RedPointActivitySystemNotification.RefreshShuiPianActivitySubTask);
        observeEventList.Add(RedPointActivitySystemNotification.RefreshNormalActivitySubTask);
    }

    public override void RequestServerMsg()
    {
        base.RequestServerMsg();
        //因为活动和任务的红点都是task_check这个cmd返回的数据
        var action = new TaskGetRewardData();
        action.action = "task_check";
        facade.SendNotification("happyBag", action);
    }

    /// <summary>
    /// Leaves are matched by flat order across all activities' subtasks.
    /// </summary>
    void RefreshNodeState(List<ActivityData> activityDatas)
    {
        // A single running index covers all subtasks: with activities of 3 and 2 subtasks, the
        // second activity's subtasks use leaves 3 and 4. Leaves beyond the list are logged rather
        // than set, and the index still moves on.
        int a_taskIndex = 0;
        foreach (var item in activityDatas)
        {
            foreach (var subTaskItem in item.subTask)
            {
                // Status 1 turns the point on; any other status turns it off.
                var a_isGiftAvailable = subTaskItem.taskCompleteDetail.status == 1;

                //由于红点的数据下发的时候只是按顺序排列的，所以只要一个一个赋值就好
                if (leafNodeName.Count > a_taskIndex)
                {
                    SetNodeState(leafNodeName[a_taskIndex], a_isGiftAvailable);
                }
                else
                {
                    UnityEngine.Debug.LogError("leafNodeName.Count" + leafNodeName.Count);
                    UnityEngine.Debug.LogError("taskIndex:" + a_taskIndex + "is out of bound please check redpointconfig");
                }

                ++a_taskIndex;
            }
        }
    }

    /// <summary>
    /// Dispatches on the notification name; each body is cast with as, so each case expects its own
    /// list type.
    /// </summary>
    public override void ReceiveSeverMsg(INotification data)
    {
        string msgName = data.Name;
        switch (msgName)
        {
            case RedPointActivitySystemNotification.CreateRedPointActivity:
                {
                    List<ActivityData> activityDatas = data.Body as List<ActivityData>;

                    // Clears the root's children and the leaf list first, so a repeated message
                    // rebuilds from scratch instead of adding to the old nodes.
                    ClearSpecificChilds(root.redPointKeyName);
                    leafNodeName.Clear();

                    //根据活动数据的数量改变红点的节点结构，用来应对活动越来越多的情况
                    for (int acIndex = 0; acIndex < activityDatas.Count; acIndex++)
                    {
                        // E.g. activity 2 gets the key Activity_Common_2/Content, created under
                        // the root's key.
                        string keName = "Activity_Common_" + acIndex + "/Content";
                        List<string> a_tmepList = new List<string>();
                        a_tmepList.Add(keName);

                        CreateListUnderSpecificNode(root.redPointKeyName, a_tmepList);

                        //根据活动的类型扩充节点，之后生成红点也可以根据需求扩充
                        var activityType = activityDatas[acIndex].activityType;

                        switch (activityType)
                        {
                            // Type 0 nests twice: a btn_get node under Content, then one gift node
                            // per subtask under that button. E.g. three subtasks give
                            // M_Activity_Encourage_0/gift1 to gift3, and those gifts are the
                            // leaves.
                            case 0://halfmonth_task_history  累计充值
                                {
                                    string btnStr = "M_Activity_Encourage_" + acIndex + "/btn_get";
                                    List<string> a_taskTypes = new List<string>();
                                    a_taskTypes.Add(btnStr);
                                    CreateListUnderSpecificNode(keName, a_taskTypes);

                                    //最里层的领取按钮添加红点
                                    List<string> lastNodeStr = new List<string>();
                                    for (int j = 0; j < activityDatas[acIndex].subTask.Count; j++)
                                    {
                                        string giftImageName = "M_Activity_Encourage_" + acIndex + "/gift" + (j + 1);
                                        lastNodeStr.Add(giftImageName);
                                        leafNodeName.Add(giftImageName);
                                    }
                                    CreateListUnderSpecificNode(btnStr, lastNodeStr);
                                }
                                break;
                            case 1://halfmonth_task     半月累充
                                {
                                    string btnStr = "M_Activity_Redress_" + acIndex + "/btn_get";
                                    // One leaf entry per sub task keeps the leaves in step with the
                                    // flat task order; the last, the task the panel shows, sets the button.
                                    activityDatas[acIndex].subTask.ForEach(task => leafNodeName.Add(btnStr));
                                    CreateListUnderSpecificNode(keName, new List<string> { btnStr });
                                }
                                break;
                            // Type 2 gives each subtask its own button, which is both a child of
                            // Content and a leaf. E.g. two subtasks of activity 1 give
                            // M_Activity_Achieve_1_0/btn_get and M_Activity_Achieve_1_1/btn_get.
                            case 2://halfmonth_four_task //累计消费
                                {

                                    List<string> lastNodeStr = new List<string>();
                                    for (int j = 0; j < activityDatas[acIndex].subTask.Count; j++)
                                    {
                                        string btnStr = "M_Activity_Achieve_" + acIndex + "_" + j + "/btn_get";
                                        lastNodeStr.Add(btnStr);
                                        leafNodeName.Add(btnStr);
                                    }
                                    CreateListUnderSpecificNode(keName, lastNodeStr);
                                }
                                break;
                            // Type 9 follows the type 2 pattern with Shuipian page keys and
                            // records this activity's index for the Shuipian refresh.
                            case 9://activity_yin_liang
                                  //水漂活动
                                {
                                    List<string> lastNodeStr = new List<string>();
                                    shuiPianAcIndex = acIndex;
                                    for (int j = 0; j < activityDatas[acIndex].subTask.Count; j++)
                                    {
                                        string giftImageName = "M_Activity_Shuipian_Page_" + acIndex + "_" + j + "/btn_get";

                                        lastNodeStr.Add(giftImageName);
                                        leafNodeName.Add(giftImageName);
                                    }
                                    CreateListUnderSpecificNode(keName, lastNodeStr);
                                }
                                break;
                            // Other types get only their Content node and add no leaves.
                            default:
                                break;
                        }
                    }
                    // Sets the new leaves straight from the same data, so the tree shows the
                    // current state without waiting for a refresh.
                    RefreshNodeState(activityDatas);
                    break;
                }
            case RedPointActivitySystemNotification.RefreshNormalActivitySubTask:
                {
                    //因为活动和任务的红点都是task_check这个cmd返回的数据
                    List<RefreshTaskData> taskData = data.Body as List<RefreshTaskData>;

                    // The body must be a list in the same flat subtask order used to build
                    // leafNodeName; entry i drives leaf i, and extra entries are logged.
                    for (int taskIndex = 0; taskIndex < taskData.Count; taskIndex++)
                    {
                        var isGiftAvailable = taskData[taskIndex].taskCompleteDetail.status == 1;

                        //由于红点的数据下发的时候只是按顺序排列的，所以只要一个一个赋值就好
                        if (leafNodeName.Count > taskIndex)
                        {
                            SetNodeState(leafNodeName[taskIndex], isGiftAvailable);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("leafNodeName.Count" + leafNodeName.Count);
                            UnityEngine.Debug.LogError("taskCount:" + taskData.Count);
                        }
                    }
                }
                break;
            case RedPointActivitySystemNotification.RefreshShuiPianActivitySubTask:
                {
                    List<ShuiPianData> shuiPianData = data.Body as List<ShuiPianData>;

                    int index = 0;
                    // Keys are rebuilt rather than read from leafNodeName: with shuiPianAcIndex 4,
                    // the item at position 2 maps to M_Activity_Shuipian_Page_4_2/btn_get. Here
                    // exchangeStatus 0 shows the point, unlike the status 1 rule used for tasks.
                    foreach (var item in shuiPianData)
                    {
                        var status = item.exchangeStatus;

                        SetNodeState("M_Activity_Shuipian_Page_"+ shuiPianAcIndex+"_"+ index++ + "/btn_get", status == 0);
                    }
                    break;
                }
            default:
                break;
        }
    }
}

/*
 * Tracks, for each task type in two task modules, the task currently at the front of its quest
 * chain. Chains are linked by KindIdData.nextQuest in GameConstDataMgr.TaskConfigData, and -1 ends
 * a chain. The constructor seeds each type's slot with the first task of its chain.
 * GetNormalHeadTask and GetGameLittleHeadTask take the player's task list, move each slot past
 * tasks that are neither DOING nor FINISH, and record whether every slot is RECIVED.
 */
using System.Collections.Generic;
using System.Linq;

public class TaskData
{
    private LinkTaskData normalHead = new LinkTaskData();
    private LinkTaskData littleGameTaskHead = new LinkTaskData();

    /// <summary>
    /// One module's slots keyed by taskType, plus whether all of them were RECIVED at the last
    /// refresh.
    /// </summary>
    private class LinkTaskData
    {
        public bool isAllFinish = false;
        public Dictionary<int, RefreshTaskData> headIDic = new Dictionary<int, RefreshTaskData>();
    }

    public TaskData()
    {
        GetHeadKindIds(TaskModuleType.NormalTask.ToString(), normalHead.headIDic);
        GetHeadKindIds(TaskModuleType.GameLittleTask.ToString(), littleGameTaskHead.headIDic);
    }

    public bool IsNormalTaskAllFinish {
        get { return normalHead.isAllFinish; }
    }

    private void GetHeadKindIds(string taskType, Dictionary<int, RefreshTaskData> listDic)
    {
        Dictionary<int, KindIdData> allKindId = GameConstDataMgr.TaskConfigData[taskType];
        // Joins the config with itself to collect every entry that some entry names as its
        // nextQuest, keyed by the successor's own key.
        Dictionary<int, KindIdData> nextKindId = (from dic1 in allKindId
                                                  join dic2 in allKindId on dic1.Value.kindId equals dic2.Value.nextQuest
                                                  select new { kindId = dic1.Key, value = dic1.Value }).ToDictionary(x => x.kindId, x => x.value);
        // Removing the successors leaves the chain starts. They are grouped by taskType, and the
        // first start in each group fills that type's slot. Example: 1→2, 2→3, 3→-1, all of type
        // 5, gives slot 5 = entry 1.
        foreach (var item in (from x in allKindId.Except(nextKindId).ToDictionary(x => x.Key, x => x.Value).Values.ToList() group x by x.taskType)) {
            var kindIndex = item.Key;
            var kindIdData = item.First();
            listDic[kindIndex] = new RefreshTaskData() { kindIdData = kindIdData };
        }

    }

    public List<RefreshTaskData> GetGameLittleHeadTask(List<RefreshTaskData> refreshTaskDatas)
    {
        // Indexes the player's tasks by kindId so chain steps can be looked up directly.
        Dictionary<int, RefreshTaskData> taskDic = refreshTaskDatas.ToDictionary(x => x.kindIdData.kindId, x => x);

        // Slots are copied to a list first because the loop writes back into headIDic; each slot
        // starts from the task stored last time, so progress carries over between calls.
        foreach (var item in littleGameTaskHead.headIDic.Select(x => new { type = x.Key, kindId = x.Value.kindIdData.kindId }).ToList()) {
            var kiKindId = item.kindId;

            if (taskDic.ContainsKey(kiKindId)) {
                littleGameTaskHead.headIDic[item.type] = taskDic[kiKindId];

                // Walks forward while the task is neither DOING nor FINISH, stopping at -1 or at a
                // task missing from the list. Example: 1 RECIVED → 2 RECIVED → 3 DOING leaves the
                // slot on task 3.
                while (taskDic[kiKindId].taskCompleteDetail.status != (int)TaskStatus.DOING && taskDic[kiKindId].taskCompleteDetail.status != (int)TaskStatus.FINISH) {
                    var nextId = GameConstDataMgr.TaskConfigData[TaskModuleType.GameLittleTask.ToString()][kiKindId].nextQuest;
                    kiKindId = nextId;
                    if (kiKindId == -1 || !taskDic.ContainsKey(kiKindId)) {
                        break;
                    }
                    littleGameTaskHead.headIDic[item.type] = taskDic[kiKindId];
                }

                // Recomputed only when a slot's task is in the list; otherwise the previous flag
                // stays.
                littleGameTaskHead.isAllFinish = !littleGameTaskHead.headIDic.Values.ToList().Exists(x => x.taskCompleteDetail.status != (int)(TaskStatus.RECIVED));
            }
        }

        return littleGameTaskHead.headIDic.Values.ToList();
    }

    /// <summary>
    /// This works like GetGameLittleHeadTask, and it updates normalHead.isAllFinish, which
    /// IsNormalTaskAllFinish reports.
    /// </summary>
    public List<RefreshTaskData> GetNormalHeadTask(List<RefreshTaskData> refreshTaskDatas)
    {
        Dictionary<int, RefreshTaskData> taskDic = refreshTaskDatas.ToDictionary(x => x.kindIdData.kindId, x => x);

        // Same slot walk as the little-game version, using the NormalTask chain config.
        foreach (var item in normalHead.headIDic.Select(x => new { type = x.Key, kindId = x.Value.kindIdData.kindId }).ToList()) {
            var kiKindId = item.kindId;

            if (taskDic.ContainsKey(kiKindId)) {
                normalHead.headIDic[item.type] = taskDic[kiKindId];

                while (taskDic[kiKindId].taskCompleteDetail.status != (int)TaskStatus.DOING && taskDic[kiKindId].taskCompleteDetail.status != (int)TaskStatus.FINISH) {
                    var nextId = GameConstDataMgr.TaskConfigData[TaskModuleType.NormalTask.ToString()][kiKindId].nextQuest;
                    kiKindId = nextId;
                    if (kiKindId == -1 || !taskDic.ContainsKey(kiKindId)) {
                        break;
                    }
                    normalHead.headIDic[item.type] = taskDic[kiKindId];
                }

                // This check also counts a slot with no taskCompleteDetail as unfinished.
                normalHead.isAllFinish = !normalHead.headIDic.Values.ToList().Exists(x => x.taskCompleteDetail == null || x.taskCompleteDetail.status != (int)(TaskStatus.RECIVED));
            }
        }

        return normalHead.headIDic.Values.ToList();
    }
}

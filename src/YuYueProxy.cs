/*
 * Keeps the booking activity state: config entries keyed by name and ordered by index, each with a
 * booked flag and a global count. BookWanFa copies the saved array, marks one index and sends the
 * copy as a SaveClientData notification. Server lists that use the same positions are mapped back
 * onto entries through YuYueIndex2StrDic.
 */
using LitJson;
using PureMVC.Patterns.Proxy;
using System.Collections.Generic;
using System.Linq;

public class YuYueProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "YuYueProxy";

    public YuYueProxy()
    {
        ProxyName = typeof(YuYueProxy).Name;
        Data = new YuYueData();
        // Data must be assigned before this call, which writes into it through GetYuYueData.
        InitYueyueData(GameConstDataMgr.yuYueConfig);
    }

    /// <summary> 统一持有 一个类型只拉出来一次</summary>
    public YuYueData GetYuYueData { get { return Data as YuYueData; } }

    public override void OnRegister()
    {
        base.OnRegister();
        DeserializeData();
    }
    public override void OnRemove()
    {
        base.OnRemove();
        SerializeData();
    }

    /// <summary> 负责对预约活动数据的初始化</summary>
    public void InitYueyueData(Dictionary<string, YuYueConfigData> yuYuedata)
    {
        Dictionary<string, YuYueBasicData> tempYuyueBasicDataDict = new Dictionary<string, YuYueBasicData>();
        foreach (KeyValuePair<string, YuYueConfigData> item in yuYuedata)
        {
            YuYueBasicData basicData = new YuYueBasicData();
            basicData.yuYueConfigData = item.Value;
            tempYuyueBasicDataDict.Add(item.Key, basicData);
        }

        // Entries are re-added in ascending config index order; for example, indexes 2, 0 and 1
        // are inserted as 0, 1, 2.
        Dictionary<string, YuYueBasicData> result = tempYuyueBasicDataDict.OrderBy(x => x.Value.yuYueConfigData.index)
            .ToDictionary(x => x.Key, x => x.Value);

        GetYuYueData.yuYueConfigDatas = result;
        // Sent once per construction, after the sorted entries are stored.
        SendNotification("GetClientData");
    }

    public void BookWanFa(string gameName) 
    {
        int arr_num = GetYuYueData.SaveArr.Length;
        // SaveArr is copied, so this method never changes it; only the copy is sent.
        int[] saveArray = new int[arr_num];
        for (int i = 0; i < arr_num; i++)
        {
            saveArray[i] = GetYuYueData.SaveArr[i];
        }
        
        // gameName must be a key of yuYueConfigDatas. An index outside the array leaves the copy
        // unchanged, but the copy is still sent. Example: with 4 slots and index 2, the copy
        // becomes {s0, s1, 1, s3}.
        if (GetYuYueData.yuYueConfigDatas[gameName].yuYueConfigData.index >= 0 &&
            GetYuYueData.yuYueConfigDatas[gameName].yuYueConfigData.index < arr_num)
        {
            saveArray[GetYuYueData.yuYueConfigDatas[gameName].yuYueConfigData.index] = 1;
        }
        SaveYuYueState(saveArray);
    }

    void SaveYuYueState(int[] saveArray)
    {
        SaveClientData data = new SaveClientData();
        data.personalAppointmentDatas = saveArray;
        data.save_type = "Yuyue";
        SendNotification("SaveClientData", data);
    }
    public void RefreshYuYueState(List<int> stateList)
    {
        // Position i of the server list is the entry index. Positions without a mapped name are
        // skipped, and any nonzero value counts as booked.
        for (int i = 0; i < stateList.Count; i++)
        {
            if (GetYuYueData.YuYueIndex2StrDic.ContainsKey(i))
            {
                GetYuYueData.yuYueConfigDatas[GetYuYueData.YuYueIndex2StrDic[i]].isBook = stateList[i] == 0 ? false : true;
            }
        }        
    }

    public void RefreshYuYueGlobalNum(List<int> globalList)
    {
        for (int i = 0; i < globalList.Count; i++)
        {
            if (GetYuYueData.YuYueIndex2StrDic.ContainsKey(i))
            {
                GetYuYueData.yuYueConfigDatas[GetYuYueData.YuYueIndex2StrDic[i]].num = globalList[i];
            }
        }
        // Only the global count refresh notifies the UI; RefreshYuYueState updates the booked
        // flags without sending anything.
        SendNotification("RefreshYuYueUI", GetYuYueData.yuYueConfigDatas);
    }

    /// <summary>
    /// 序列化函数
    /// </summary>
    public void SerializeData()
    {
    }

    /// <summary>
    /// 反序列化函数
    /// </summary>
    public void DeserializeData()
    {
    }

}

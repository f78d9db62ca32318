/*
 * Holds YuYue entries keyed by string, each with its config, a count and a booked flag, and
 * flattens the booked flags into an int array ordered by config index.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GameConstDataMgr;
using static GetData;

public class YuYueData
{
    public Dictionary<string, YuYueBasicData> yuYueConfigDatas;

    public Dictionary<int, string> YuYueIndex2StrDic
    {
        get
        {
            // The map is rebuilt on each read; two entries with the same index make Add throw.
            Dictionary<int, string> dic = new Dictionary<int, string>();
            foreach (var item in yuYueConfigDatas)
            {
                dic.Add(item.Value.yuYueConfigData.index, item.Key);
            }
            return dic;
        }
    }

    public int MaxIndex
    {
        get
        {
            // Starts at 0, so an empty map, or one with only negative indexes, gives 0.
            int max = 0;
            foreach (var item in yuYueConfigDatas)
            {
                if (item.Value.yuYueConfigData.index > max)
                {
                    max = item.Value.yuYueConfigData.index;
                }
            }
            return max;
        }
    }

    public int[] SaveArr
    {
        get
        {
            // Entries at index 0 (unbooked) and index 2 (booked) give [0, -1, 1], with -1 marking
            // each gap; an empty map gives [-1].
            var arr = new int[MaxIndex + 1];
            for (int i = 0; i <= MaxIndex; i++)
            {
                if (YuYueIndex2StrDic.ContainsKey(i))
                {
                    arr[i] = yuYueConfigDatas[YuYueIndex2StrDic[i]].isBook ? 1 : 0;
                }else
                {
                    arr[i] = -1;
                }
            }
            return arr;

        }
    }
}

public class YuYueConfigData
{
    public int index;
    public string name;
    public string des;
    public string titleImageName;
    public int basicNum;
}

public class YuYueBasicData
{
    public YuYueConfigData yuYueConfigData;
    public int num;
    public bool isBook;
}

/*
 * Tracks guide progress per view, persists it and reports whether a view's guide is finished.
 * Every step change saves a snapshot of the whole view-to-step map: it is added to msgSendQueue
 * and sent as a SaveClientData notification. DequeueMsg drops the oldest queued save, and
 * ReSendMsg sends all remaining ones again. LoadteachGuideStep restores the map from a flat list,
 * and while isClose is set, every finish check reports true.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GameConstDataMgr;
using static GetData;

public class TeachGuideProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "TeachGuideProxy";

    public bool isClose;

    /// <summary>
    /// Holds saves not yet removed by DequeueMsg, oldest first; ReSendMsg resends them without
    /// removing any.
    /// </summary>
    Queue<SaveClientData> msgSendQueue = new Queue<SaveClientData>();

    public TeachGuideProxy()
    {
        ProxyName = NAME;
        Data = new TeachGuideData();
    }

    public TeachGuideData GetData { get { return Data as TeachGuideData; } }

    public int GetCurStep(TeachGuideViewType type)
    {
        // Returns -1 both for a finished view and for an unknown one.
        if(GetData.viewTeachDic.ContainsKey(type))
        {
            return GetData.viewTeachDic[type];
        }
        else
        {
            Debug.LogError("do not contain key:" + type.ToString());
            return -1;
        }
    }

    public void AddStep(TeachGuideViewType type)
    {
        if (GetData.AddStep(type))
        {
            SaveViewDic2Svr();
        }
    }

    void SaveViewDic2Svr()
    {
        var strDic = GetData.viewTeachDic;
        Dictionary<int, int> intDic = new Dictionary<int, int>();
        foreach (var item in strDic)
        {
            // Enum keys become ints in the payload, and the full map is sent rather than only the
            // changed view.
            intDic.Add((int)item.Key, item.Value);
        }

        SaveClientData saveTeachGuideStepData = new SaveClientData();
        saveTeachGuideStepData.viewTeachDic = intDic;
        saveTeachGuideStepData.save_type = "TeachGuide";

        msgSendQueue.Enqueue(saveTeachGuideStepData);
        SaveTeachGuideStep(saveTeachGuideStepData);
    }
    void SetTeachFinish(TeachGuideViewType type)
    {
        if (GetData.viewTeachDic.ContainsKey(type))
        {
            GetData.viewTeachDic[type] = -1;
            SaveViewDic2Svr();
        }
    }

    public void LoadteachGuideStep(List<int> list)
    {
        // Reset runs first, so views absent from the list start at their first configured step,
        // and an odd-length list leaves those defaults in place.
        GetData.Reset();
        if (list.Count % 2 != 0)
        {
            Debug.LogError("数据格式错误");
            return;
        }

        // The list alternates view id and step: [a, b, c, d] sets view a to step b and view c to
        // step d.
        for (int i = 0; i < list.Count; i += 2)
        {
            GetData.viewTeachDic[(TeachGuideViewType)list[i]] = list[i + 1];
        }
    }
    void SaveTeachGuideStep(SaveClientData saveTeachGuideStepData)
    {
        SendNotification("SaveClientData", saveTeachGuideStepData);
    }

    public bool CheackTeachFinish(TeachGuideViewType type)
    {
        if (isClose)
            return true;
        if (!GameConstDataMgr.teachGuideStepDic.ContainsKey(type))
            return true;
        if (GetData.viewTeachDic.TryGetValue(type, out var step))
        {
            // A stored step that is neither -1 nor in the configured list is treated as finished,
            // saved as -1 and reported as true; otherwise only -1 means finished. A configured
            // view with no stored step also counts as finished.
            if(step != -1 && !GameConstDataMgr.teachGuideStepDic[type].Contains(step))
            {
                SetTeachFinish(type);
                return true;
            }else
            {
                return step == -1;
            }
            
        }
        else
            return true;
    }

    public bool IsGamePicGuideFinish
    {
        get
        {
            if (isClose)
                return true;
            if (!GetData.viewTeachDic.ContainsKey(TeachGuideViewType.GameUI))
                return true;

            // Steps below 1, except the finished marker -1, count as not finished.
            if(GetData.viewTeachDic[TeachGuideViewType.GameUI] != -1 && GetData.viewTeachDic[TeachGuideViewType.GameUI] < 1)
            {
                return false;
            }
            return true;
        }
    }

    public void CloseTeachGuide()
    {
        isClose = true;
        SendNotification("SetFinishReward", true);
    }

    public void OpenTeachGuide()
    {
        isClose = false;
    }

    public void DequeueMsg()
    {
        if(msgSendQueue.Count > 0)
        msgSendQueue.Dequeue();
    }

    //重连刷新队列中的指引请求
    public void ReSendMsg()
    {
        foreach (var item in msgSendQueue)
        {
            SaveTeachGuideStep(item);
        }
    }


    //重置引导状态
    public void Reset()
    {
        msgSendQueue.Clear();
        GetData.Reset();
        // isClose survives the reset; when it is set, SetFinishReward is sent again.
        if (isClose)
        {
            CloseTeachGuide();
        }
    }
}
public class SaveClientData
{
    public int[] personalAppointmentDatas;
    public string cliLimitTimeBagProId;

    public string save_type;

    public Dictionary<int, int> viewTeachDic = new Dictionary<int, int>();

    /// <summary>
    /// These counters default to -1 and the collections to empty; TeachGuideProxy fills only
    /// save_type and viewTeachDic.
    /// </summary>
    public int cliMonthPopFlag = -1;
    public int cliFirstChargePopFlag = -1;
    public int cliPopTaskAdTime = -1;
    public int cliPopActivityAdTime = -1;
    public long cliPopMSBtnType = -1;
    public long cliLimitTimeBagTriggerTS = -1;

    public List<string> lastLoginClientDay = new List<string>();
}

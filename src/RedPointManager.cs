/*
 * Loads one JSON config per red-point system from Resources, builds the systems, stores them by
 * name, and then registers a PureMVC mediator that routes notifications to them. ReadConfig must
 * finish before the mediator is registered, because registration reads notificationList, and that
 * list is only filled at the end of ReadConfig. Lookups, state queries, restart, reset and UI
 * binding all go through redPointSystemDic by system name.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

public class RedPointManager : Singleton<RedPointManager>
{
    /// <summary>
    /// Flat union of every system's observeEventList, built once by ReadConfig; the mediator
    /// returns it as its notification interests. A name observed by two systems appears twice.
    /// </summary>
    public List<string> notificationList = new List<string>();

    /// <summary>
    /// Keyed by each system's Name property; within this class only AddRedPointSystem writes to it,
    /// and it rejects duplicate names.
    /// </summary>
    public Dictionary<string, RedPointSystemBase> redPointSystemDic = new Dictionary<string, RedPointSystemBase>();

    protected override void Init()
    {
        base.Init();
        // The systems and notificationList have to exist before the next line, because PureMVC
        // asks the mediator for its interests when it is registered.
        ReadConfig();
        ApplicationFacade.Instance.RegisterMediator(new RedPointMediator(RedPointMediator.NAME, this));
    }

    /// <summary>
    /// Does nothing; the systems and the dictionary are left as they are.
    /// </summary>
    public override void Dispose()
    {
    }


    /// <summary>
    /// Each block loads a TextAsset, parses it with LitJson, passes the data to a new system's
    /// constructor, adds the system, then pushes the JsonData to MiniPool.JsonDataPool.
    /// Resources.Load returns null for a missing asset, so reading .text throws and every later
    /// system is skipped.
    /// </summary>
    public void ReadConfig()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Config/RedPointConfig/RedPointActivityConfig");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset.text));
        RedPointActivitySystem redPointActivitySystem = new RedPointActivitySystem("RedPointActivitySystem", jsonData);
        AddRedPointSystem(redPointActivitySystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData);

        TextAsset textAsset1 = Resources.Load<TextAsset>("Config/RedPointConfig/RedPointBonusConfig");
        LitJson.JsonData jsonData1 = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset1.text));
        RedPointBonusSystem redPointBonusSystem = new RedPointBonusSystem("RedPointBonusSystem", jsonData1);
        AddRedPointSystem(redPointBonusSystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData1);

        TextAsset textAsset2 = Resources.Load<TextAsset>("Config/RedPointConfig/RedPointTaskConfig");
        LitJson.JsonData jsonData2 = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset2.text));
        RedPointTaskSystem redPointTaskSystem = new RedPointTaskSystem("RedPointTaskSystem", jsonData2);
        AddRedPointSystem(redPointTaskSystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData2);

        TextAsset textAsset3 = Resources.Load<TextAsset>("Config/RedPointConfig/RedPoint2v2TaskConfig");
        LitJson.JsonData jsonData3 = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset3.text));
        RedPoint2v2TaskSystem redPoint2v2TaskSystem = new RedPoint2v2TaskSystem("RedPoint2v2TaskSystem", jsonData3);
        AddRedPointSystem(redPoint2v2TaskSystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData3);

        TextAsset textAsset4 = Resources.Load<TextAsset>("Config/RedPointConfig/RedPointYuanXiaoConfig");
        LitJson.JsonData jsonData4 = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset4.text));
        RedPointYuanXiaoSystem redPointYuanXiaoSystem = new RedPointYuanXiaoSystem("RedPointYuanXiaoSystem", jsonData4);
        AddRedPointSystem(redPointYuanXiaoSystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData4);

        TextAsset textAsset5 = Resources.Load<TextAsset>("Config/RedPointConfig/RedPointJuBaoPenConfig");
        LitJson.JsonData jsonData5 = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset5.text));
        RedPointJuBaoPenSystem redPointJuBaoPenSystem = new RedPointJuBaoPenSystem("RedPointJuBaoPenSystem ", jsonData5);
        AddRedPointSystem(redPointJuBaoPenSystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData5);

        TextAsset textAsset6 = Resources.Load<TextAsset>("Config/RedPointConfig/RedPointBagConfig");
        LitJson.JsonData jsonData6 = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset6.text));
        RedPointBagSystem redPointBagSystem = new RedPointBagSystem("RedPointBagSystem", jsonData6);
        AddRedPointSystem(redPointBagSystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData6);

        TextAsset textAsset7 = Resources.Load<TextAsset>("Config/RedPointConfig/RedPointComeBackConfig");
        LitJson.JsonData jsonData7 = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset7.text));
        RedPointComeBackSystem redPointComeBackSystem = new RedPointComeBackSystem("RedPointComeBackSystem", jsonData7);
        AddRedPointSystem(redPointComeBackSystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData7);

        TextAsset textAsset8 = Resources.Load<TextAsset>("Config/RedPointConfig/RedPointTicketTaskConfig");
        LitJson.JsonData jsonData8 = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset8.text));
        RedPointTicketTaskSystem redPointTicketTaskSystem = new RedPointTicketTaskSystem("RedPointTicketTaskSystem", jsonData8);
        AddRedPointSystem(redPointTicketTaskSystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData8);

        TextAsset textAsset9 = Resources.Load<TextAsset>("Config/RedPointConfig/RedPointShakeAwardConfig");
        LitJson.JsonData jsonData9 = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset9.text));
        RedPointShakeAwardSystem redPointShakeAwardSystem = new RedPointShakeAwardSystem("RedPointShakeAwardSystem", jsonData9);
        AddRedPointSystem(redPointShakeAwardSystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData9);

        TextAsset textAsset10 = Resources.Load<TextAsset>("Config/RedPointConfig/RedPointVIPConfig");
        LitJson.JsonData jsonData10 = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset10.text));
        RedPointVIPSystem redPointVIPSystem = new RedPointVIPSystem("RedPointVIPSystem", jsonData10);
        AddRedPointSystem(redPointVIPSystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData10);

        TextAsset textAsset11 = Resources.Load<TextAsset>("Config/RedPointConfig/RedPointFriendConfig");
        LitJson.JsonData jsonData11 = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(textAsset11.text));
        RedPointFriendSystem redPointFriendSystem = new RedPointFriendSystem("RedPointFriendSystem ", jsonData11);
        AddRedPointSystem(redPointFriendSystem);
        MiniPool.JsonDataPool.Instance.Push(jsonData11);

        // Runs after all systems are added, so the list covers every system in dictionary order; a
        // second call to ReadConfig would log a duplicate-key error per system and append every
        // name again.
        foreach (var item in redPointSystemDic)
        {
            foreach (var kv in item.Value.observeEventList)
            {
                notificationList.Add(kv);
            }
        }

    }


    /// <summary>
    /// Returns null, without logging, when no system has that name.
    /// </summary>
    public RedPointSystemBase GetRedPoinSystemByName(string keyName)
    {
        if (redPointSystemDic.TryGetValue(keyName, out RedPointSystemBase redPointSystem))
        {
            return redPointSystem;
        }

        return null;
    }


    /// <summary>
    /// 重启红点功能
    /// </summary>
    public void RestartSystem()
    {
        // Asks every registered system to request its data from the server again, in the
        // dictionary's enumeration order.
        foreach (var item in redPointSystemDic)
        {
            item.Value.RequestServerMsg();
        }
    }


    /// <summary>
    /// 重置数据用于处理异常数据
    /// </summary>
    public void Reset()
    {
        // Delegates to each system's own Reset; nothing in the manager's collections is cleared.
        foreach (var item in redPointSystemDic)
        {
            item.Value.Reset();
        }
    }

    /// <summary>
    /// 获取系统红点状态
    /// </summary>
    /// <param name="systemName"></param>
    /// <returns></returns>
    public bool GetRedPointSystemState(string systemName)
    {
        // An unknown name silently reads as not showing, unlike GetRedPointSystemIsAllDone, which
        // logs an error for the same case.
        if (redPointSystemDic.TryGetValue(systemName, out RedPointSystemBase redPointSystem))
        {
            return redPointSystem.IsShowState;
        }
        return false;
    }

    /// <summary>
    /// Returns false both for an unknown name (after logging) and for a system that is not done, so
    /// callers cannot tell the two apart.
    /// </summary>
    public bool GetRedPointSystemIsAllDone(string systemName)
    {
        if (redPointSystemDic.TryGetValue(systemName, out RedPointSystemBase redPointSystem))
        {
            return redPointSystem.IsDone;
        }
        Debug.LogError("TryGetValue fail");
        return false;
    }

    private void AddRedPointSystem(RedPointSystemBase redPointSystemBase)
    {
        // A null system is ignored without any log; a repeated name keeps the first system and
        // logs the second.
        if (redPointSystemBase != null)
        {
            if (!redPointSystemDic.ContainsKey(redPointSystemBase.Name))
            {
                redPointSystemDic.Add(redPointSystemBase.Name, redPointSystemBase);
            }
            else
            {
                Debug.LogError("have contain key" + redPointSystemBase.Name);
            }
        }
    }

    /// <summary>
    /// Binds a UI element to a node of the named system. The node key is the root name, a slash and
    /// the GameObject name: root "MainUI" with object "BtnTask" gives "MainUI/BtnTask". A null
    /// lGuiBase throws before the lookup; an unknown system name only logs.
    /// </summary>
    public void SetNodeUI(string systemKeyName, string rootUIName, LGui.LGuiBase lGuiBase, RedPointType redPointType = RedPointType.redPoint, Transform redPointparent = null)
    {
        string nodeUIName = rootUIName + "/" + lGuiBase.gameObject.name;

        if (redPointSystemDic.TryGetValue(systemKeyName, out RedPointSystemBase redPointSystem))
        {
            redPointSystem.SetNodeUIComponent(nodeUIName, lGuiBase, redPointType, redPointparent);
        }
        else
        {
            Debug.LogError("do not contain keys" + systemKeyName);
        }
    }
}

/*
 * Marks bag tabs with red points for new items. On InitBag it stores the bag data and recomputes;
 * on RefreshBagNewTab it recomputes from the data already stored. RequestServerMsg sends a list
 * action with itemId -1 on item5List.
 */
using LitJson;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class RedPointBagSystem : RedPointSystemBase
{
    public const string Name = "RedPointBagSystem";
    BagData bagData;
    public RedPointBagSystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        observeEventList.Add("InitBag");
        observeEventList.Add("RefreshBagNewTab");
    }

    public override void RequestServerMsg()
    {
        base.RequestServerMsg();
        var action = new BagRequestData();
        action.action = "list";
        action.itemId = -1;
        facade.SendNotification("item5List", action);
    }
    public override void ReceiveSeverMsg(INotification data)
    {
        string msgName = data.Name;
        switch (msgName)
        {
            case "InitBag":
                bagData = data.Body as BagData;
                RefreshNodeState();
                break;
            case "RefreshBagNewTab":
                RefreshNodeState();
                break;
            default:
                break;
        }
    }

    void RefreshNodeState()
    {
        // Until InitBag has delivered data with details, both messages leave every point as it is.
        if (bagData == null || bagData.details == null)
        {
            return;
        }

        List<int> typeList = new List<int>();

        for (int i = 0; i < bagData.details.Count; i++)
        {
            int id = bagData.details[i].itemKindId;
            // Only items listed in newItemListConfig count, and their kind ID picks a tab index,
            // e.g. 4602 gives 2 and 4513 gives 1. IDs outside the four ranges add nothing.
            if (GameConstDataMgr.newItemListConfig.Contains(id))
            {
                if (id >= 5001 && id < 5999)
                    typeList.Add(0);
                if (id == 4513 || id == 4515)
                    typeList.Add(1);
                if (id >= 4601 && id < 4699)
                    typeList.Add(2);
                if (id >= 4701 && id < 4799)
                    typeList.Add(3);
            }
        }

        //显示红点
        for (int i = 0; i < leafNodeName.Count; i++)
        {
            // Leaf i is on when any new item maps to tab i, so leaves past index 3 are always off.
            if (typeList.Contains(i))
            {
                SetNodeState(leafNodeName[i], true);
            }
            else
            {
                SetNodeState(leafNodeName[i], false);
            }
        }
    }
}

/*
 * Registers a proxy under the name NewUserProxy whose data is a NewUserReward: a chip amount, a
 * day count and two lists of reward entries, each entry holding a type string and three counts.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GameConstDataMgr;
using static GetData;

public class NewUserProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public const string NAME = "NewUserProxy";

    public NewUserProxy()
    {
        ProxyName = NAME;
        Data = new NewUserReward();
    }
    /// <summary>
    /// Returns null if Data has been replaced by an object that is not a NewUserReward.
    /// </summary>
    public NewUserReward GetData { get { return Data as NewUserReward; } }
}
public class NewUserReward
{
    public long chip;
    public List<NewUserRewardData> data;
    public List<NewUserRewardData> rewardHistory;
    public int nday;
}

public class NewUserRewardData
{
    public string type;
    public int total;
    public int delta;
    public int num;
}

/*
 * Holds a bag listing: the item entries with kind, count, expiry time and picture, plus a list of
 * outdated ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class BagData
{
    public List<BagDetail> details;
    public List<int> outDateId;
}

public class BagDetail
{
    public int itemId; //道具id
    public int itemKindId; //道具类型id
    public int itemNum; //道具数量
    public int time; //道具过期时间
    public string picUrl;
    public string ItemName;
}

/*
 * Describes the lottery: a list of slots, each with a slot id, a description and one item detail
 * that gives count, id, picture, tag, name and unit.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryConfig
{
    public List<LotteryDetail> lotteryDetail;

} 
public class LotteryDetail
{
    public int slotId;
    public string desc;
    public ItemDetail item;
}
public class ItemDetail
{
    public int count;
    //物品ID
    public string itemId;
    //原图url
    public string pic;
    //是否需要标记主物品，0为标记、1为标记
    public int tag;
    //物品名称
    public string picName;
    public string unit;  //物品单位，付需要修改为图片url，该字段可能更改名字
}

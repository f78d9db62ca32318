/*
 * Groups the reward entries shown for one slot id. RewardDetail also fills
 * KindIdData.rewardContent, so slot rewards and task rewards share the same fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowRewardData
{
    public int slotId;
    public List<RewardDetail> rewardList;

}

public class RewardDetail
{
    public bool isLguiImage;
    public string picUrl;
    public string itemId;    //有值是道具，无则为筹码
    public long count ;      //数量
    public string preDes;    //前缀一个字段
    public string unit;    //单位筹码()
    public string name;    //如哆啦A梦卡片
    public string desc;    //描述
}

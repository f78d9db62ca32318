/*
 * Holds the check-in day count and a list of per-day rewards, each with a chip amount, unit and
 * picture.
 */
using System.Collections.Generic;
using UnityEngine;
public class LotteryDaysRewardConfig 
{
    public int daysCheckIn;
    public List<RewardList> rewardList;

}
public class RewardList
{
    public int days;
    public Items items;
    public string pic;
}

public class Items
{
    //筹码
    public long chip;
    public string unit;
} 

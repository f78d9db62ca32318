/*
 * Plain data for daily login: how many days in a row the player has logged in, the last progress
 * that was claimed, and a list of per-day reward entries with their items and status.
 */
using System.Collections.Generic;

public class DailyLoginData
{
    //连续登陆天数
    public int accumulateDays;

    //上次领取的进度
    public int lastReceiveDays;

    public string action;

    public List<DailyLoginRewardsData> dailyLoginRewards;
}

public class DailyLoginRewardsData
{
    public int days;
    public string desc;
    public bool status;

    public List<ItemData> items;
}

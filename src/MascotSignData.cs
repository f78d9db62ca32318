/*
 * Plain data holders for the mascot panel: sign-in state parsed from the server response,
 * milestone config entries and rule text.
 */
using DG.Tweening;
using LGui;
using UnityEngine;

public class MascotSignData
{
    public bool firstGift;

    public bool AlreadySigned;

    public int signedDayCount;

    public int accumulatedReward;

    public int getaccumulatedReward;
}

public class MascotMilestoneData
{
    public int days;

    public int count;

    public string type;
}

public class RuleTextData
{
    public string mascotRuleText;

    public string luckRuleText;
}

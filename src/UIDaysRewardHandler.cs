/*
 * Fills one day's reward cell with the chip amount, a day label ending in 天 and the reward
 * picture. The completion mark shows once signDay reaches the reward's day; for example, signDay 3
 * marks the cells for days 1 to 3 and leaves day 4 unmarked.
 */
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class UIDaysRewardHandler : MonoBehaviour
{
    private LGuiText txPrize;
    private LGuiText txDay;
    private LGuiBase iconComplete;
    private LGuiImage iconPirze;
    public void InitUI(RewardList rewardList, LGuiRootMgr daysRewardMgr, int signDay)
    {
        txPrize = daysRewardMgr.Get("Tx_prize") as LGuiText;
        txPrize.Text = $"{rewardList.items.chip}";
        txDay = daysRewardMgr.Get("Day_Prize") as LGuiText;
        txDay.Text = $"{rewardList.days}天";
        iconPirze = daysRewardMgr.Get("Icon_Prize") as LGuiImage;
        iconPirze.ImageName = rewardList.pic;
        iconComplete = daysRewardMgr.Get("complete_icon");
        iconComplete.gameObject.SetActive(signDay >= rewardList.days);
    }
}

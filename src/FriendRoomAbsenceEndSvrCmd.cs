/*
 * Overrides the dingque step for friend rooms. It stores the first color as the chosen lack color,
 * then queues a hand re-arrange for local seat 1 and the gray-card notice.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class FriendRoomAbsenceEndSvrCmd : absence_endSvrCmd
{
    protected override void ShowDingQueGrayCard(List<int> colorList)
    {
        // colorList must hold at least one entry, because only index 0 is read.
        huanSanZhangProxy.GetData.Color = colorList[0];

        DisCardsOwnData data = new DisCardsOwnData();
        data.localSeatId = 1;
        data.mjIndexList = null;
        //定缺之后还有剩余时间听牌 红中玩法切动画完成听牌操作
        if (mGameTableProxy.GetGameTableData.currentPlayerSeatId == mGameTableProxy.GetGameTableData.selfSeatId)
        {
            if (selfPlayer != null && selfPlayer.state != "win")
            {
                if(selfPlayer.last_send_tile == -1)
                {
                    AddImmediateNotify("SetCanClickMJ", true);
                    data.isRecommendSort = true;
                }
            }
        }
        AddImmediateNotify("ArrangeMJ", data);
        AddImmediateNotify("DingQueGrayCard");
    }
}

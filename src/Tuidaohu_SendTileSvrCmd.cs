/*
 * Changes tile-send handling in two places. ShowTingArrows queues arrow updates from the ting
 * actions built with the table's max_fan, plus a one-time client tip. ReconnectExe, when the
 * result is flagged as a reconnect, queues removal of the sent tile from its owner's hand and then
 * a re-sort of that hand.
 */
using System.Collections.Generic;

public class Tuidaohu_SendTileSvrCmd : send_tileSvrCmd
{
    protected override void ShowTingArrows()
    {
        int maxFan = mGameTableProxy.GetGameTableData.max_fan;
        List<TingAction> tingActionList = SvrFieldUtility.GetTingActionDatas(mResult, maxFan);
        if (tingActionList != null && tingActionList.Count > 0)
        {
            AddTransNotify("RefreshArrow", tingActionList);
            // The flag lives on the shared table data, so the tip is shown once per table data
            // rather than once per command. The tip is queued as immediate, while the arrows go
            // through the trans queue.
            if (!mGameTableProxy.GetGameTableData.hasShowJiHuTips)
            {
                GameTipsData gameTipsData = new GameTipsData();
                gameTipsData.tips = "手牌上有赖子，鸡胡只可以自摸胡牌";
                gameTipsData.isCenter = false;
                AddImmediateNotify("ShowClientTips", gameTipsData);
                mGameTableProxy.GetGameTableData.hasShowJiHuTips = true;
            }
        }
    }

    protected override void ReconnectExe()
    {
        if (mResult["reconnect"] != null && mResult["reconnect"].ToBool())
        {
            // 开局要删除自己显示的牌
            DisCardsOwnData deleteOwnCardData = new DisCardsOwnData();
            deleteOwnCardData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
            deleteOwnCardData.mjIndexList = new List<int>();
            int tile = mResult["tile"].ToInt32();
            // -1 is mapped to 2, the same mapping the deal handling uses, so the delete targets
            // the value the hand actually holds.
            if (tile == -1)
            {
                tile = 2;
            }
            deleteOwnCardData.mjIndexList.Add(tile);
            AddTransNotify("DeleteOwnOneCard", deleteOwnCardData);
            //重新排序自己的手牌
            DisCardsOwnData arrangeData = new DisCardsOwnData();
            arrangeData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
            AddTransNotify("ArrangeMJ", arrangeData);
        }
    }
}

/*
 * Guangdong game-over handling. After the base steps, it queues notifications in a fixed order:
 * move the local player's head, show the buy-horse result, restore the head, then flip each seat's
 * horse tiles. PutDownMJ replaces the base version and reveals only the other seats' standing
 * tiles, sorted with SvrFieldUtility.Compare.
 */
using System;
using System.Collections.Generic;
using LitJson;

public class guangdong_game_overSvrCmd : game_overSvrCmd
{
    protected override void ExecuteStep()
    {
        // The four calls after the base queue their notifications in this order, so the head moves
        // before the horse animation and is restored before the tiles flip.
        base.ExecuteStep();
        ChangeSelfPlayerHeadPos();
        PlayKaiMaAnim();
        ResetelfPlayerHeadPos();
        FanHorseMJs();
    }

    protected override void PutDownMJ()
    {
        this.AddTransNotify("PutDownCard");
        for (int i = 0; i < this.mResult["info_list"].Count; i++)
        {
            JsonData jsonData = this.mResult["info_list"][i];
            List<int> list = new List<int>();
            for (int j = 0; j < jsonData["standup_tiles"].Count; j++)
            {
                list.Add(jsonData["standup_tiles"][j].ToInt32());
            }
            list.Sort(new Comparison<int>(SvrFieldUtility.Compare));
            // The local seat is skipped; only the other seats get their hands replaced with the
            // sorted standup_tiles.
            if (jsonData["seat_id"].ToInt32() != this.mGameTableProxy.GetGameTableData.selfSeatId)
            {
                this.AddTransNotify("RoundResultChangeOtherTiles", new MJInHandData
                {
                    mjData = list,
                    localSeat = this.mGameTableProxy.GetViewPos(jsonData["seat_id"].ToInt32())
                });
            }
        }
        this.AddTransNotify("PushCard", false);
    }
    //改变本方头像和头像背景的位置
    protected virtual void ChangeSelfPlayerHeadPos()
    {
        AddTransNotify("ChangeSelfHeadPosForHorse");
    }

    //买马动画
    protected virtual void PlayKaiMaAnim()
    {
        WinData winData = mGameTableProxy.GetGameTableData.tableWinData;
        if (winData != null)
        {
            AddTransNotify("ShowBuyHorseResult", winData);
        }
    }

    protected virtual void ResetelfPlayerHeadPos()
    {
        AddTransNotify("ResetSelfHeadPos");
    }


    protected virtual void FanHorseMJs()
    {
        // The map keys are seat ids converted to view positions. Seats whose horse list is null
        // are left out.
        MaiMaResultData horseResultData = mGameTableProxy.GetGameTableData.tableWinData.maResultData;
        if (horseResultData != null)
        {
            Dictionary<int, List<int>> fanResultDic = new Dictionary<int, List<int>>();
            foreach (KeyValuePair<int, List<int>> kv in horseResultData.userMaiMaResultDic)
            {
                int viewPos = mGameTableProxy.GetViewPos(kv.Key);
                List<int> horseList = kv.Value;
                if (horseList != null)
                {
                    fanResultDic.Add(viewPos, horseList);
                }
            }
            AddTransNotify("FanHorseMJs", fanResultDic);
        }
    }
}

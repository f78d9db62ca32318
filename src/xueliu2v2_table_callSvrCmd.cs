/*
 * Drives the 2v2 three-tile exchange, with the HuanSanZhang proxy holding the phase flag and the
 * picked tiles between the two steps. Ask_huanPai opens the choice phase: it sets the state, locks
 * clicking, starts the countdown, shows the choice UI with own and teammate suggestions, and on
 * reconnect restores tiles already picked. Accept_huanPai closes it: it updates stored tiles,
 * hides the choice UI and returns held picks to the hand. It then removes the outgoing tiles from
 * all four seats, plays the exchange animation and draws the incoming tiles for every seat.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns;

public class xueliu2v2_table_callSvrCmd : table_callSvrCmd
{
    protected override void Ask_huanPai()
    {
        HuanSanZhangProxy huanSanZhangProxy = Facade.RetrieveProxy(HuanSanZhangProxy.NAME) as HuanSanZhangProxy;
        // Once IsHuanPai is set, a repeated ask returns here and leaves the running phase alone.
        if (huanSanZhangProxy.GetData.IsHuanPai)
        {
            return;
        }

        AddImmediateNotify(NamesDefine.SetIsHuanPaiState, true);
        AddImmediateNotify(NamesDefine.SetCanClickMJ, false);

        CountDownData countdowndata = new CountDownData();
        //计时
        countdowndata.time = result["timeOut"].ToInt32();
        AddTransNotify(TransNamesDefine.CountTimeDown, countdowndata);

        // A BI report is sent only on the own seat's first game.
        if (mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BILogDefine.loc_exchange2v2).ToString());
        }

        //动画
        AddTransNotify(TransNamesDefine.ShowUserChoice);
        HSZData hsz = new HSZData();
        hsz.localSeatId = 1;
        hsz.mjList = new List<int>();
        var tileJsonData = result["tiles"];

        for (int i = 0; i < tileJsonData.Count; i++)
        {
            hsz.mjList.Add(tileJsonData[i].ToInt32());
        }
        var friendMjList = result["fellowTiles"];
        // This stays null when fellowTiles is missing, and that null goes out as friendHszTiles.
        List<int> friendCardTileList = null;
        if (friendMjList != null)
        {
            friendCardTileList = new List<int>();
            for (int i = 0; i < friendMjList.Count; i++)
            {
                friendCardTileList.Add(friendMjList[i].ToInt32());
            }
        }
        UserChoiceRecommendTiles userChoiceRecommendTiles = new UserChoiceRecommendTiles();

        // selfHszTiles is the same list as hsz.mjList, so the reconnect branch's Clear and refill
        // below changes this payload's list too.
        userChoiceRecommendTiles.selfHszTiles = hsz.mjList;
        userChoiceRecommendTiles.friendHszTiles = friendCardTileList;
        AddTransNotify(TransNamesDefine.RefreshUserRecommendChoiceInfo, userChoiceRecommendTiles);

        // At least three saved tiles are needed; with fewer, the normal start path runs even on
        // reconnect.
        if (result["reconnect"] != null && result["reconnect"].ToBool() && mGameTableProxy.playerSeatDic.ContainsKey(mGameTableProxy.GetGameTableData.selfSeatId) && mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].huanpai_change_tiles.Count >= 3)//如果是重连情况切已经选择了牌
        {
            UserChoiceRecommendTiles user = new UserChoiceRecommendTiles();
            // This is a new list, so clearing the seat's saved tiles below does not empty this
            // payload.
            user.selfHszTiles = new List<int>(mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].huanpai_change_tiles);
            hsz.mjList.Clear();
            for (int i = 0; i < user.selfHszTiles.Count; i++)
            {
                hsz.mjList.Add(user.selfHszTiles[i]);
            }

            AddTransNotify(TransNamesDefine.StartHSZ, hsz);
            
            AddTransNotify(TransNamesDefine.NotifyUserAleadyChoice, user);

            // The saved picks are cleared after use so a later ask does not restore them again.
            mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].huanpai_change_tiles.Clear();
        }
        else
        {
            AddTransNotify(TransNamesDefine.StartHSZ, hsz);
            //整牌
            DisCardsOwnData zhenglifeng = new DisCardsOwnData();
            zhenglifeng.localSeatId = 1;
            // The recommended sort applies only when ZuanSeatId equals the message's seatId;
            // Accept_huanPai uses the same test.
            if (mGameTableProxy.ZuanSeatId == result["seatId"].ToInt32())
            {
                zhenglifeng.isRecommendSort = true;
            }
            AddTransNotify(TransNamesDefine.ArrangeMJ, zhenglifeng);
        }

    }

    protected override void Accept_huanPai()
    {
        if (result["tiles"] != null)
        {
            List<int> stand_tiles = new List<int>();
            for (int i = 0; i < result["tiles"].Count; i++)
            {
                stand_tiles.Add(result["tiles"][i].ToInt32());
            }
            int seatId = result["seatId"].ToInt32();
            // seatId and stand_tiles are taken now so the queued update uses this message's
            // values.
            AddImmediateNotify(() =>
            {
                mGameTableProxy.UpdatePlayerTiles(seatId, stand_tiles);
            });
        }

        HuanSanZhangProxy huanSanZhangProxy = Facade.RetrieveProxy(HuanSanZhangProxy.NAME) as HuanSanZhangProxy;
        AddImmediateNotify(NamesDefine.SetIsHuanPaiOverState, true);
        // The ShowUserChoice transition is marked complete at once, before HideUserChoice is
        // queued.
        TransMgr.Instance.TransCompleted(TransNamesDefine.ShowUserChoice);
        AddTransNotify(TransNamesDefine.HideUserChoice);
        
        AddImmediateNotify(NamesDefine.UserChoiceComplete);

        AddImmediateNotify(NamesDefine.HSZComplete);

        // Runs for local seats 1 to 4. Seat 1 uses beforeTiles, seat 3 uses fellowBeforeTiles, and
        // seats 2 and 4 each get three fixed values. Each seat is then rearranged.
        for (int i = 1; i < 5; i++)
        {
            DisCardsOwnData dis = new DisCardsOwnData();
            dis.localSeatId = i;
            dis.mjIndexList = new List<int>();

            if (i == 1)
            {
                List<int> temp = huanSanZhangProxy.GetData.HSZData;
                // Any count other than 0 or 3 is logged but still handled.
                if (temp.Count > 0 && temp.Count != 3)
                {
                    Debug.LogError("hsz data error,hsz count:" + temp.Count);
                }
                if (temp.Count > 0)
                {
                    //回收换三张牌数据
                    List<HSZData> hszDataList = new List<HSZData>();
                    HSZData data = new HSZData();
                    data.localSeatId = 1;
                    data.mjList = new List<int>();
                    data.isRecommendSort = false;
                    data.isRecoverHSZ = true;

                    // The values are copied before temp is cleared, so the DrawMJs payload keeps
                    // them.
                    foreach (int val in temp)
                    {
                        data.mjList.Add(val);
                    }
                    temp.Clear();

                    hszDataList.Add(data);
                    AddImmediateNotify(NamesDefine.DrawMJs, hszDataList);
                }

                for (int k = 0; k < result["beforeTiles"].Count; k++)
                {
                    dis.mjIndexList.Add(result["beforeTiles"][k].ToInt32());
                }
                if (mGameTableProxy.ZuanSeatId == result["seatId"].ToInt32())
                {
                    dis.isRecommendSort = true;
                }
                else
                {
                    dis.isRecommendSort = false;
                }
                dis.isHSZ = true;
                AddImmediateNotify(NamesDefine.DeleteOwnOneCard, dis);
            }
            else if (i == 3)
            {
                for (int k = 0; k < result["fellowBeforeTiles"].Count; k++)
                {
                    dis.mjIndexList.Add(result["fellowBeforeTiles"][k].ToInt32());
                }
                AddImmediateNotify(NamesDefine.DeleteOwnOneCard, dis);
            }
            else
            {
                //其他两家删牌
                for (int j = 0; j < 3; j++)
                {
                    dis.mjIndexList.Add(10);
                }
                AddImmediateNotify(NamesDefine.DeleteOwnOneCard, dis);
            }

            AddImmediateNotify(NamesDefine.ArrangeMJ, dis);
        }
        HSZDataNotify hd = new HSZDataNotify();
        hd.mjList = new List<int>();
        for (int i = 0; i < result["afterTiles"].Count; i++)
        {
            hd.mjList.Add(result["afterTiles"][i].ToInt32());
        }
        // huanRule becomes the exchange type that AddCardExchange and DisCardExchange receive.
        hd.type = result["huanRule"].ToInt32();
        AddImmediateNotify(NamesDefine.AddCardExchange, hd);

        HSZHandData handData = new HSZHandData();
        handData.isSelf = false;
        handData.notifyCompleted = "DisCardHSZHand";
        AddTransNotify(TransNamesDefine.DisCardHSZHand, handData);

        AddTransNotify(TransNamesDefine.DisCardExchange, hd);

        List<HSZData> list = new List<HSZData>();

        // i from 1 to 3 gives local seats 2, 3 and 4. When i is 2 the seat is 3, filled from
        // fellowAfterTiles; the others get three fixed values.
        for (int i = 1; i < 4; i++)
        {
            HSZData hsz = new HSZData();
            hsz.localSeatId = i + 1;
            hsz.mjList = new List<int>();
            if (i == 2)
            {
                for (int k = 0; k < result["fellowAfterTiles"].Count; k++)
                {
                    hsz.mjList.Add(result["fellowAfterTiles"][k].ToInt32());
                }
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    hsz.mjList.Add(2);
                }
            }
            list.Add(hsz);

        }

        HSZData own = new HSZData();
        own.localSeatId = 1;
        own.mjList = new List<int>();
        // The own hand gets afterTiles and is added last, so the list ends with local seat 1.
        if (mGameTableProxy.ZuanSeatId == result["seatId"].ToInt32())
        {
            own.isRecommendSort = true;
        }
        for (int i = 0; i < result["afterTiles"].Count; i++)
        {
            own.mjList.Add(result["afterTiles"][i].ToInt32());
        }
        list.Add(own);

        {
            DisCardsOwnData dis = new DisCardsOwnData();
            dis.localSeatId = 1;
            if (mGameTableProxy.ZuanSeatId == result["seatId"].ToInt32())
            {
                dis.isRecommendSort = true;
            }
            else
            {
                dis.isRecommendSort = false;
            }
        }

        // A single DrawMJs notice carries the incoming tiles for all four seats.
        AddTransNotify(TransNamesDefine.DrawMJs, list);
    }
}

/*
 * Turns the server's table-info message into a TableInfoData with one PlayerData per seat. It
 * writes table settings into the game table proxy and the local player's location into the room
 * proxy, then finishes either a fresh table setup or a reconnect. ExecuteStep first checks that
 * the game scene and table proxy exist; if not, it sends a leave for the local player and
 * unregisters "table_info" instead of parsing. Parsing runs CreateTableInfoData, RefreshProxyInfo
 * and CreatePlayersData in that order, sharing the inherited mResult and mGameTableProxy, the two
 * proxy fields and mData. The reconnect flag in mData picks the final step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

/// <summary>
/// The parsing stages are protected virtual, so a subclass can replace one stage and keep the rest
/// of the sequence.
/// </summary>
public class table_infoSvrCmd : BaseGameSvrCmd
{
    //account
    protected AccountProxy accProxy;
    protected RoomProxy roomProxy;
    //result data
    protected TableInfoData mData = null;

    //初始化数据，共享变量
    protected override void ClearData()
    {
        // Clears the proxies and parsed data together with the base class reset, so a run cannot
        // see a previous message's TableInfoData.
        base.ClearData();
        accProxy = null;
        roomProxy = null;
        mData = null;
    }

    protected override void ExecuteStep()
    {
        // A true result means the message was answered with a leave, so nothing is parsed and no
        // proxy is written.
        if (CheckReceiveMsg())
            return;

        //数据解析
        SetData();
        //继续处理
        HandleLogic();
    }

    private bool CheckReceiveMsg()
    {
        // Either condition means there is no running table to fill: the scene is not the game
        // scene, or there is no game table proxy for CreatePlayersData and RefreshProxyInfo to
        // write into.
        if (SceneMgr.Instance.CurrentSceneName != SceneName.Game || mGameTableProxy == null)
        {
            accProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
            LeaveData leaveData = new LeaveData();

            // Finds the local player by user id to fill the leave request. For example, players
            // with userIds 11 and 42 and a local id of 42 take the second entry's seatId. With no
            // match, roomId, tableId and seatId keep LeaveData's defaults.
            var playerArray = mResult["players"];
            for (int i = 0; i < playerArray.Count; i++)
            {
                var playerinfo = playerArray[i];
                if (playerinfo["userId"].ToInt32() == accProxy.GetData.userId)
                {
                    leaveData.roomId = mResult["roomId"].ToLong();
                    leaveData.seatId = playerinfo["seatId"].ToInt32();
                    leaveData.tableId = mResult["tableId"].ToLong();
                    break;
                }
            }
            Debug.LogWarning("牌桌外收到消息，则补发leave消息");
            // The leave goes out first. Removing the "table_info" mapping afterwards stops later
            // table-info messages from being routed to this command.
            SendNotification("LeaveTable", leaveData);
            Facade.RemoveCommand("table_info");
            return true;
        }
        return false;
    }

    protected virtual void SetData()
    {
        // Order matters. RefreshProxyInfo reads mData.playMode and base_chip set by
        // CreateTableInfoData. CreatePlayersData needs accProxy and roomProxy fetched here, and it
        // appends to mData.players, which CreateTableInfoData creates.
        accProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        CreateTableInfoData();
        RefreshProxyInfo();
        CreatePlayersData();
    }

    /// <summary>
    /// 创建牌桌信息data
    /// </summary>
    protected virtual void CreateTableInfoData()
    {
        // Keys outside the two null checks below are read unconditionally. tableTileWall and
        // players start as empty lists; players is filled by CreatePlayersData, and the wall is
        // filled only on reconnect.
        mData = new TableInfoData()
        {
            paramsOptionInfo = new List<string>(),
            playMode = mResult["playMode"].ToString(),
            gameId = mResult["gameId"].ToInt32(),
            roomId = mResult["roomId"].ToLong(),
            tableId = mResult["tableId"].ToLong(),
            seatId = mResult["seatId"].ToInt32(),
            action_id = mResult["action_id"].ToInt32(),
            maxSeatN = mResult["maxSeatN"].ToInt32(),
            header_seat_id = mResult["header_seat_id"].ToInt32(),
            room_level = mResult["room_level"].ToString(),
            no_drop_card_count = mResult["no_drop_card_count"].ToInt32(),
            base_chip = mResult["base_chip"].ToLong(),
            reconnect = mResult["reconnect"].ToBool(),
            changeTileCount = mResult["changeTileCount"].ToInt32(),
            tableType = mResult["tableType"].ToString(),
            gameRule = mResult["gameRule"].ToString(),
            room_name = mResult["room_name"].ToString(),
            tableTileWall = new TableTileWall()
            {
                points = new List<int>(),
                wallData = new List<int>(),
            },
            current_player_seat_id = mResult["current_player_seat_id"].ToInt32(),
            min_coin = mResult["min_coin"].ToLong(),
            play_timeout = mResult["play_timeout"].ToFloat(),
            max_coin = mResult["max_coin"].ToLong(),
            table_state = mResult["table_state"].ToString(),
            canGuessCards = mResult["canGuessCards"].ToInt32(),
            chat_time = mResult["chat_time"].ToInt32(),
            recommend_promote_coin = mResult["recommend_promote_coin"].ToLong(),
            protectValue = mResult["protectValue"].ToInt32(),
            curMatchId = mResult["curMatchId"].ToInt32(),
            rankBaseScore = mResult["rankBaseScore"].ToInt32(),
            rankScenceBaseScore = mResult["rankScenceBaseScore"].ToFloat(),
            players = new List<PlayerData>()
        };
        if (mResult["roomType"] != null)
            mData.roomType = mResult["roomType"].ToString();
        // isHaveCanNotPlay records that the server sent the flag at all, separately from its
        // value. A value of 0 gives can_not_play false with isHaveCanNotPlay true, and only 1
        // counts as true.
        if (mResult["can_not_play"] != null)
        {
            mData.can_not_play = mResult["can_not_play"].ToInt32() == 1;
            mData.isHaveCanNotPlay = true;
        }

        // Options are stored as strings in server order; InitDataFinish later shows the first one
        // as the option type.
        JsonData tempmResult = mResult["paramsOptionInfo"];
        for (int index = 0; index < tempmResult.Count; index++)
        {
            mData.paramsOptionInfo.Add(tempmResult[index].ToString());
        }
    }

    protected virtual void CreatePlayersData()
    {
        // Makes two passes over the players array. The first finds the local player to set
        // selfSeatId and the room location. The second builds a PlayerData for every seat and
        // registers it with the table proxy.
        JsonData playersData = mResult["players"];
        for (int i = 0; i < playersData.Count; i++)
        {
            // Only the first matching entry is used; with no match, selfSeatId and the room
            // location keep whatever values they already had.
            if (playersData[i]["userId"].ToInt32() == accProxy.GetData.userId)
            {
                mGameTableProxy.GetGameTableData.selfSeatId = playersData[i]["seatId"].ToInt32();
                roomProxy.UpdateLoc(mResult["gameId"].ToInt32(), mResult["tableId"].ToLong(), playersData[i]["seatId"].ToInt32(), mResult["roomId"].ToLong());
                break;
            }
        }

        for (int i = 0; i < playersData.Count; i++)
        {
            JsonData playerInfo = playersData[i];
            // Every tile and meld list starts empty, so a list the server omits ends up empty
            // rather than null. The optional keys below are read only when non-null.
            PlayerData playerData = new PlayerData()
            {
                ip = playerInfo["ip"].ToString(),
                userId = playerInfo["userId"].ToInt32(),
                name = playerInfo["name"].ToString(),
                pic = playerInfo["pic"].ToString(),
                sex = playerInfo["sex"].ToInt32(),
                coin = playerInfo["coin"].ToLong(),
                tableCoin = playerInfo["tableCoin"].ToLong(),
                seatId = playerInfo["seatId"].ToInt32(),
                state = playerInfo["state"].ToString(),
                ting = playerInfo["ting"].ToBool(),
                play_game_count = playerInfo["play_game_count"].ToInt32(),
                win_game_count = playerInfo["win_game_count"].ToInt32(),
                lose_game_count = playerInfo["lose_game_count"].ToInt32(),
                win_double_count_cfg = playerInfo["win_double_count_cfg"].ToInt32(),
                lose_returnBack_count_cfg = playerInfo["lose_returnBack_count_cfg"].ToInt32(),
                win_double_count = playerInfo["win_double_count"].ToInt32(),
                lose_returnBack_count = playerInfo["lose_returnBack_count"].ToInt32(),

                lvl_id = playerInfo["lvl_id"].ToInt32(),
                lvl_pt = playerInfo["lvl_pt"].ToInt32(),
                faceItem = playerInfo["faceItem"].ToInt32(),
                guo_hu_count = playerInfo["guo_hu_count"].ToInt32(),
                hide = false,
                standup_tiles = new List<int>(),
                pengFromSeat = new List<PengFromSeat>(),
                gangFromSeat = new List<GangFromSeat>(),
                chiFromSeat = new List<ChiFromSeat>(),
                hua_tiles = new List<int>(),
                ting_tiles = new List<int>(),
                drop_tiles = new List<int>(),
                hu_tiles = new List<int>(),
                ting_result = new List<List<int>>(),
                multiWinTiles = new List<int>(),
                huanpai_change_tiles = new List<int>(),
                gang_tiles = new List<ResultGang>(),
                peng_tiles = new List<ResultPeng>(),
                chi_tiles = new List<ResultChi>()
            };
            if (playerInfo["elo_score"] != null)
                playerData.elo_score = playerInfo["elo_score"].ToInt32();
            // A missing use_win_lose_item is logged as an error, but parsing continues with the
            // field's default value.
            if (playerInfo["use_win_lose_item"] != null)
                playerData.use_win_lose_item = playerInfo["use_win_lose_item"].ToInt32();
            else
            {
                Debug.LogError("use_win_lose_item is null");
            }
            if (playerInfo["groupId"] != null)
                playerData.groupId = playerInfo["groupId"].ToString();
            playerData.avatar = new List<BagDetail>();
            if (playerInfo["avatar"] != null)
            {
                for (int j = 0; j < playerInfo["avatar"].Count; j++)
                {
                    JsonData avtar_itemInfo = playerInfo["avatar"][j];
                    BagDetail item = new BagDetail();
                    // Each avatar entry is a positional array: index 0 is the item id, 1 the kind
                    // id, 2 the count and 3 the time.
                    item.itemId = avtar_itemInfo[0].ToInt32();
                    item.itemKindId = avtar_itemInfo[1].ToInt32();
                    item.itemNum = avtar_itemInfo[2].ToInt32();
                    item.time = avtar_itemInfo[3].ToInt32();
                    playerData.avatar.Add(item);
                }
            }
            if (playerInfo["trustee"] != null)
                playerData.trustee = playerInfo["trustee"].ToBool();
            if (playerInfo["standup_tiles"] != null)
            {
                for (int j = 0; j < playerInfo["standup_tiles"].Count; j++)
                {
                    playerData.standup_tiles.Add(playerInfo["standup_tiles"][j].ToInt32());
                }
            }
            if (playerInfo["drop_tiles"] != null)
            {
                for (int j = 0; j < playerInfo["drop_tiles"].Count; j++)
                {
                    playerData.drop_tiles.Add(playerInfo["drop_tiles"][j].ToInt32());
                }
            }
            if (playerInfo["hu_tiles"] != null)
            {
                for (int j = 0; j < playerInfo["hu_tiles"].Count; j++)
                {

                    // A hu tile value of 0 is logged, yet still added, so the list keeps the
                    // server's length.
                    if (playerInfo["hu_tiles"][j].ToInt32() == 0)
                    {
                        Debug.LogError("###########################################");
                    }
                    playerData.hu_tiles.Add(playerInfo["hu_tiles"][j].ToInt32());
                }
            }
            if (playerInfo["ting_result"] != null)
            {
                // Each ting_result entry keeps only its non-string elements, and an entry left
                // empty is dropped. For example, ["x", 12, 15] gives [12, 15], while ["x"] adds
                // nothing.
                for (int j = 0; j < playerInfo["ting_result"].Count; j++)
                {
                    List<int> tingResult = new List<int>();
                    var temp = playerInfo["ting_result"][j];
                    for (int k = 0; k < temp.Count; k++)
                    {
                        if (!temp[k].IsString)
                            tingResult.Add(temp[k].ToInt32());
                    }
                    if (tingResult.Count > 0)
                        playerData.ting_result.Add(tingResult);
                }
            }
            if (playerInfo["changedTiles"] != null)
            {
                for (int j = 0; j < playerInfo["changedTiles"].Count; j++)
                {
                    playerData.huanpai_change_tiles.Add(playerInfo["changedTiles"][j].ToInt32());
                }
            }
            if (playerInfo["multiWinTiles"] != null)
            {
                for (int j = 0; j < playerInfo["multiWinTiles"].Count; j++)
                {
                    playerData.multiWinTiles.Add(playerInfo["multiWinTiles"][j].ToInt32());
                }
            }
            if (playerInfo["gangFromSeat"] != null)
            {
                for (int j = 0; j < playerInfo["gangFromSeat"].Count; j++)
                {
                    JsonData gang = playerInfo["gangFromSeat"][j];
                    GangFromSeat gangFromSeat = new GangFromSeat()
                    {
                        tile = gang["tile"].ToInt32(),
                        playerSeatId = gang["playerSeatId"].ToInt32()
                    };
                    playerData.gangFromSeat.Add(gangFromSeat);
                }
            }

            if (playerInfo["pengFromSeat"] != null)
            {
                for (int j = 0; j < playerInfo["pengFromSeat"].Count; j++)
                {
                    JsonData peng = playerInfo["pengFromSeat"][j];
                    PengFromSeat pengFromSeat = new PengFromSeat()
                    {
                        tile = peng["tile"].ToInt32(),
                        playerSeat = peng["playerSeat"].ToInt32()
                    };
                    playerData.pengFromSeat.Add(pengFromSeat);
                }
            }
            // chiFromSeat must also be an array to be read. The resulting list supplies the source
            // seat for each chi meld further down.
            if (playerInfo["chiFromSeat"] != null && playerInfo["chiFromSeat"].IsArray)
            {
                for (int j = 0; j < playerInfo["chiFromSeat"].Count; j++)
                {
                    JsonData chi = playerInfo["chiFromSeat"][j];
                    ChiFromSeat chiFromSeat = new ChiFromSeat()
                    {
                        tile = chi["tile"].ToInt32(),
                        playerSeat = chi["playerSeat"].ToInt32()
                    };
                    playerData.chiFromSeat.Add(chiFromSeat);
                }
            }
            if (playerInfo["gang_tiles"] != null)
            {
                for (int j = 0; j < playerInfo["gang_tiles"].Count; j++)
                {
                    JsonData gang_tiles = playerInfo["gang_tiles"][j];
                    ResultGang resultGang = new ResultGang()
                    {
                        pattern = new List<int>(),
                        style = gang_tiles["style"].ToInt32(),
                        actionID = gang_tiles["actionID"].ToInt32()
                    };
                    // styleScore is optional. The first pattern tile becomes the meld's tile,
                    // which is the key the gangFromSeat pass matches on; an empty pattern leaves
                    // tile at its default.
                    if (gang_tiles.Contains("styleScore"))
                        resultGang.styleScore = gang_tiles["styleScore"].ToInt32();
                    for (int k = 0; k < gang_tiles["pattern"].Count; k++)
                    {
                        resultGang.pattern.Add(gang_tiles["pattern"][k].ToInt32());
                        if (k == 0)
                        {
                            resultGang.tile = resultGang.pattern[k];
                        }
                    }
                    playerData.gang_tiles.Add(resultGang);
                }
            }
            if (playerInfo["chi_tiles"] != null)
            {
                for (int j = 0; j < playerInfo["chi_tiles"].Count; j++)
                {
                    JsonData chi_tiles = playerInfo["chi_tiles"][j];
                    ResultChi resultChi = new ResultChi()
                    {
                        pattern = new List<int>()
                    };
                    // Chi melds and chiFromSeat entries are paired by position: the j-th meld
                    // takes the j-th source seat. Melds beyond chiFromSeat's length keep the
                    // default seat.
                    if (playerData.chiFromSeat.Count > j)
                    {
                        resultChi.playerSeatId = playerData.chiFromSeat[j].playerSeat;
                    }
                    // Each chi_tiles entry is itself the tile array, whereas gang_tiles nests its
                    // tiles under "pattern".
                    for (int k = 0; k < chi_tiles.Count; k++)
                    {
                        resultChi.pattern.Add(chi_tiles[k].ToInt32());
                        if (k == 0)
                        {
                            resultChi.tile = resultChi.pattern[k];
                        }
                    }
                    playerData.chi_tiles.Add(resultChi);
                }
            }

            if (playerInfo["flower_tiles"] != null)
            {
                for (int j = 0; j < playerInfo["flower_tiles"].Count; j++)
                {
                    playerData.hua_tiles.Add(playerInfo["flower_tiles"][j].ToInt32());
                }
            }
            if (playerInfo["last_send_tile"] != null)
            {
                playerData.last_send_tile = playerInfo["last_send_tile"].ToInt32();
            }

            //创建peng_tiles  
            for (int j = 0; j < playerData.pengFromSeat.Count; j++)
            {
                // Peng melds are built from pengFromSeat rather than read directly. Each entry
                // becomes three copies of its tile; for example, tile 25 from seat 3 gives pattern
                // [25, 25, 25] with playerSeatId 3.
                PengFromSeat pengFromSeat = playerData.pengFromSeat[j];
                ResultPeng resultData = new ResultPeng()
                {
                    playerSeatId = pengFromSeat.playerSeat,
                    pattern = new List<int>(),
                    tile = pengFromSeat.tile
                };
                for (int i1 = 0; i1 < 3; i1++)
                {
                    resultData.pattern.Add(pengFromSeat.tile);
                }
                playerData.peng_tiles.Add(resultData);
            }

            //将gangFromSeat中的数据赋值给gang_tiles 中的playerSeatId
            for (int j = 0; j < playerData.gangFromSeat.Count; j++)
            {
                // Matching is by tile, so every gang meld with that tile takes the seat. When two
                // gangFromSeat entries share a tile, the later one wins, and a meld with no match
                // keeps its default seat.
                for (int k = 0; k < playerData.gang_tiles.Count; k++)
                {
                    if (playerData.gangFromSeat[j].tile == playerData.gang_tiles[k].tile)
                    {
                        playerData.gang_tiles[k].playerSeatId = playerData.gangFromSeat[j].playerSeatId;
                    }
                        
                }
            }
            
            // Each player is marked Ready and stored in the proxy under its seat id before being
            // added to mData.players, which the Reconnect notification carries.
            playerData.playerState = PlayerState.Ready;
            mGameTableProxy.AddPlayer(playerData.seatId, playerData);
            mData.players.Add(playerData);
        }
    }

    protected virtual void RefreshProxyInfo()
    {
        // Copies table-level settings into the game table proxy and the room proxy's game type.
        // action_id, chat_chip and remained_count are required; the other keys are applied only
        // when non-null, so absent ones leave earlier proxy values unchanged.
        JsonData result = mResult;
        mGameTableProxy.GetGameTableData.AcitonId = result["action_id"].ToInt32();
        mGameTableProxy.GetGameTableData.chat_chip = result["chat_chip"].ToLong();
        mGameTableProxy.GetGameTableData.remainedCount = result["remained_count"].ToInt32();
        mGameTableProxy.GetGameTableData.playMode = mData.playMode;
        mGameTableProxy.GetGameTableData.base_chip = mData.base_chip;
        // The game type lookup is keyed by mData.playMode, which CreateTableInfoData must already
        // have set.
        roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic[mData.playMode];
        if (result["max_fan"] != null)
            mGameTableProxy.GetGameTableData.max_fan = result["max_fan"].ToInt32();
        if (result["max_fan_2v2"] != null)
            mGameTableProxy.GetGameTableData.max_fan_2v2 = result["max_fan_2v2"].ToInt32();
        if (result["service_fee"] != null)
            mGameTableProxy.GetGameTableData.service_fee = result["service_fee"].ToInt32();
        // The gang-robbing info is applied only when it is non-null and has entries; its three
        // fields are then all required.
        if (result["qiang_gang_hu_info"] != null && result["qiang_gang_hu_info"].Count > 0)
        {
            QiangGangHuInfo qgh_info = new QiangGangHuInfo();
            qgh_info.gang_seatId = result["qiang_gang_hu_info"]["gang_seatId"].ToInt32();
            qgh_info.gang_tile = result["qiang_gang_hu_info"]["gang_tile"].ToInt32();
            qgh_info.gang_style = result["qiang_gang_hu_info"]["gang_style"].ToInt32();
            mGameTableProxy.GetGameTableData.qiangGangHuInfo = qgh_info;
        }
        if (result["guo_hu_rate"] != null)
            mGameTableProxy.GetGameTableData.guo_hu_rate = result["guo_hu_rate"].ToInt32();
        if (result["max_guo_hu_count"] != null)
            mGameTableProxy.GetGameTableData.max_guo_hu_count = result["max_guo_hu_count"].ToInt32();
        if (result["guo_hu_desc"] != null)
            mGameTableProxy.GetGameTableData.guo_hu_desc = result["guo_hu_desc"].ToString();
        // laizi_tiles
        if (result["laizi_tiles"] != null)
        {
            // laizi_tiles carries separate "tile" and "factor" arrays, each copied in order into
            // laiziInfo. The tile list is also assigned to Laizi.
            JsonData laiziData = result["laizi_tiles"];
            LaiziInfoData laiziInfo = new LaiziInfoData()
            {
                laizis = new List<int>(),
                factors = new List<int>()
            };
            for (int i = 0; i < laiziData["tile"].Count; i++)
            {
                laiziInfo.laizis.Add(laiziData["tile"][i].ToInt32());
            }
            for (int i = 0; i < laiziData["factor"].Count; i++)
            {
                laiziInfo.factors.Add(laiziData["factor"][i].ToInt32());
            }
            mGameTableProxy.GetGameTableData.laiziInfo = laiziInfo;
            mGameTableProxy.GetGameTableData.Laizi = laiziInfo.laizis;
        }
        // horseTiles
        if (result["horseTiles"] != null)
        {
            // Once horseTiles is present, both maimaConfig and maCount are required.
            HorseConfigData horseConfigData = new HorseConfigData();
            horseConfigData.maimaConfig = result["horseTiles"]["maimaConfig"].ToInt32();
            horseConfigData.maCount = result["horseTiles"]["maCount"].ToInt32();
            mGameTableProxy.GetGameTableData.horseConfig = horseConfigData;
        }
    }
    protected virtual void HandleLogic()
    {
        // A fresh table gets the setup notifications. A reconnect gets the tile wall and the full
        // TableInfoData.
        if (!mData.reconnect)
        {
            InitDataFinish();
        }
        else
        {
            StartReconnectAction();
        }
    }

    protected virtual void InitDataFinish()
    {
        // Looks up the local player by selfSeatId, so CreatePlayersData must have found a matching
        // entry and registered that seat. A play count of 0 sends the BI report with code 19999.
        if(mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(19999 + "");
        }

        mGameTableProxy.GetGameTableData.ResetLastDrop();
        OptionInfoData optionInfoData = new OptionInfoData();
        // The first paramsOptionInfo entry becomes the option type, so at least one entry is
        // expected. The base score text is the prefix followed by base_chip; a base_chip of 500
        // appends "500".
        optionInfoData.type = mData.paramsOptionInfo[0];
        optionInfoData.baseScore = "底分:" + mData.base_chip;
        SendNotification("ShowOptionInfo", optionInfoData);
        // SetHuanPaiLimitState true is sent on both paths. InitFinishAddCmd goes last, after the
        // option and info notifications.
        SendNotification("SetHuanPaiLimitState", true);
        SendNotification("ShowInfo");
        SendNotification("InitFinishAddCmd");
    }


    protected virtual void StartReconnectAction()
    {
        // The wall is read only on reconnect. points and wallData are appended to the lists
        // CreateTableInfoData created empty, and all five position fields are required.
        JsonData tableTileWallatData = mResult["tableTileWall"];

        for (int i = 0; i < tableTileWallatData["points"].Count; i++)
        {
            mData.tableTileWall.points.Add(tableTileWallatData["points"][i].ToInt32());
        }
        for (int i = 0; i < tableTileWallatData["wallData"].Count; i++)
        {
            mData.tableTileWall.wallData.Add(tableTileWallatData["wallData"][i].ToInt32());
        }
        mData.tableTileWall.bankerId = tableTileWallatData["bankerId"].ToInt32();
        mData.tableTileWall.startDirect = tableTileWallatData["startDirect"].ToInt32();
        mData.tableTileWall.startPosId = tableTileWallatData["startPosId"].ToInt32();
        mData.tableTileWall.endDirect = tableTileWallatData["endDirect"].ToInt32();
        mData.tableTileWall.endPosId = tableTileWallatData["endPosId"].ToInt32();
        // The last drop is reset before the Reconnect notification, which carries mData with its
        // players and wall.
        mGameTableProxy.GetGameTableData.ResetLastDrop();
        SendNotification("SetHuanPaiLimitState", true);
        SendNotification("Reconnect", mData);
    }
}

/*
 * Dispatches replies from the user service. A reply with a non-zero code is ignored. An account
 * cancellation request, recognised by the request params, stores the returned sign string as the
 * logout URL and opens it. Otherwise the result action picks one branch. "game_info" parses
 * profile, history and per-mode statistics into a UserDetailInfo and hands it to the role and
 * table proxies. "loc" re-enters a saved room or clears the saved location. "room_online" rebuilds
 * the per-mode online counts. "heartbeat" resets the heartbeat timer. Each reply runs at most one
 * branch.
 */
using System.Collections.Generic;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class user5SvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        JsonResponse jsonResponse = (JsonResponse)notification.Body;
        JsonData result = jsonResponse.data["result"];
        // A missing or zero code lets the reply through; only a present non-zero code stops it.
        if (result["code"] != null && result["code"].ToInt32() != 0)
            return;
        // Cancellation is detected from the request params, not the result, and is checked before
        // result["action"] is read.
        if(jsonResponse.data["params"] != null && jsonResponse.data["params"]["action"] != null && jsonResponse.data["params"]["action"].ToString() == "app_account_cancellation") {
            AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
            accountProxy.setUserLogoutURL(result["sign_str"].ToString());
            // Application.OpenURL opens the stored URL outside the app, then handling ends.
            Application.OpenURL(accountProxy.UserLogoutURL);
            return;
        }

        // From here the result action is read without a presence check.
        if (result["action"].ToString() == "game_info")
        {
            RefreshGameInfo(result);
            return;
        }

        if (result["action"].ToString() == "loc")
        {
            HandleLocState(result);
            SendNotification("GetLockReturn");
            return;
        }

        if (result["action"].ToString() == "room_online")
        {
            RoomInfoRefresh(result);
            return;
        }

        if (result["action"].ToString() == "heartbeat")
        {
            ResetHeartBeat();
        }
    }

    private void RefreshGameInfo(JsonData result)
    {
        // accProxy and roleProxy are required and abort the parse when missing. gameTableProxy may
        // be null and is only tested where it is used.
        AccountProxy accProxy = ApplicationFacade.Instance.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
        RoleProxy roleProxy = Facade.RetrieveProxy(RoleProxy.NAME) as RoleProxy;
        GameTableProxy gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;

        if (accProxy == null)
        {
            Debug.LogError("accProxy is null");
            return;
        }

        if (roleProxy == null)
        {
            Debug.LogError("roleProxy is null");
            return;
        }
        UserDetailInfo userDetailInfo = new UserDetailInfo();
        // userId and reqUserId are kept apart; reqUserId alone decides below where the parsed info
        // is stored.
        userDetailInfo.userId = result["userId"].ToInt32();
        userDetailInfo.reqUserId = result["reqUserId"].ToInt32();
        JsonData udata = result["udata"];
        Udata udataInfo = new Udata();
        udataInfo.name = udata["name"].ToString();
        udataInfo.sex = udata["sex"].ToInt32();
        udataInfo.isBind = udata["isbind"].ToInt32();
        udataInfo.phoneNumber = udata["phonenumber"].ToString();
        udataInfo.bindMobile = udata["bindMobile"].ToString();
        udataInfo.purl = udata["purl"].ToString();
        udataInfo.diamond = udata["diamond"].ToLong();
        udataInfo.myCardNo = udata["myCardNo"].ToString();
        udataInfo.myRealCardNumer = udata["myRealCardNumber"].ToString();
        udataInfo.myRealName = udata["myRealName"].ToString();
        udataInfo.antiAdditionSwitch = udata["antiAddictionSwitch"].ToInt32();
        // Chip is read as a number and stored as its decimal string.
        udataInfo.chip = udata["chip"].ToLong().ToString();
        userDetailInfo.udata = udataInfo;

        List<BagDetail> avatars = new List<BagDetail>();
        // Avatars are optional. When absent, userDetailInfo.avatar is left unset, and the empty
        // avatars list is still what the self-player copy below receives.
        if (result["avatar"] != null)
        {
            for (int i = 0; i < result["avatar"].Count; i++)
            {
                JsonData avatar = result["avatar"][i];
                BagDetail bagDetail = new BagDetail();
                // Each avatar entry is a positional array: item id, kind id, count, time.
                bagDetail.itemId = avatar[0].ToInt32();
                bagDetail.itemKindId = avatar[1].ToInt32();
                bagDetail.itemNum = avatar[2].ToInt32();
                bagDetail.time = avatar[3].ToInt32();
                avatars.Add(bagDetail);
            }
            userDetailInfo.avatar = avatars;
        }
       
        userDetailInfo.hideGameHistory = result["hide_game_history"].ToInt32();
        userDetailInfo.gameHistory = new List<HistoryData>();
        //历史战绩
        JsonData gameHistory = result["game_history"];
        // game_history is required. Each entry is a positional array: time, game id, play mode,
        // room id, chip change.
        for (int i = 0; i < gameHistory.Count; i++)
        {
            JsonData data = gameHistory[i];
            HistoryData HistoryData = new HistoryData();
            HistoryData.time = data[0].ToInt32();
            HistoryData.gameId = data[1].ToInt32();
            HistoryData.playMode = data[2].ToString();
            HistoryData.roomId = data[3].ToInt32();
            HistoryData.changeChip = data[4].ToLong();
            userDetailInfo.gameHistory.Add(HistoryData);
        }
        userDetailInfo.totalGameCnt = result["total_game_cnt"].ToInt32();
        userDetailInfo.totalWinCnt = result["total_win_cnt"].ToInt32();
        userDetailInfo.gameInfoList = new List<InfoListData>();
        JsonData gameInfos = result["game_info_list"];
        for (int i = 0; i < gameInfos.Count; i++)
        {
            JsonData gameInfo = gameInfos[i];
            InfoListData infoListData = new InfoListData();
            infoListData.gameCnt = gameInfo["game_cnt"].ToInt32();
            infoListData.winCnt = gameInfo["win_cnt"].ToInt32();

            //当无最大倍数番型存在时，字段缺失
            infoListData.maxBeishu = gameInfo["max_beishu"].ToInt32();
            // Tile details are parsed only when max_beishu is above 0 and max_fan_pattern is
            // non-empty. For example, max_beishu 0 skips them and leaves maxBeishuTiles unset,
            // while maxFanPattern below is still read.
            if (gameInfo["max_beishu"].ToInt32() > 0 && gameInfo["max_fan_pattern"].ToString() != "")
            {
                MaxBeishuTilesData maxBeishuTilesData = new MaxBeishuTilesData();

                // max_beishu_tiles must hold the tiles, gang, chi, peng, zhan, mao and win_tiles
                // arrays; only laizi is optional.
                JsonData mbt = gameInfo["max_beishu_tiles"];
                maxBeishuTilesData.tiles = new List<int>();
                for (int j = 0; j < mbt["tiles"].Count; j++)
                {
                    maxBeishuTilesData.tiles.Add(mbt["tiles"][j].ToInt32());
                }

                maxBeishuTilesData.gang = new List<GangData>();
                for (int j = 0; j < mbt["gang"].Count; j++)
                {
                    // Each gang entry is an object with a pattern array and a style, while chi,
                    // peng, zhan and mao entries below are plain arrays of tile numbers.
                    JsonData gang = mbt["gang"][j];
                    GangData gData = new GangData();
                    gData.pattern = new List<int>();
                    for (int k = 0; k < gang["pattern"].Count; k++)
                    {
                        gData.pattern.Add(gang["pattern"][k].ToInt32());
                    }
                    gData.style = gang["style"].ToInt32();
                    maxBeishuTilesData.gang.Add(gData);
                }

                maxBeishuTilesData.chi = new List<ChiData>();
                for (int j = 0; j < mbt["chi"].Count; j++)
                {
                    JsonData chi = mbt["chi"][j];
                    ChiData chiData = new ChiData();
                    chiData.chiTiles = new List<int>();
                    for (int k = 0; k < chi.Count; k++)
                    {
                        chiData.chiTiles.Add(chi[k].ToInt32());
                    }
                    maxBeishuTilesData.chi.Add(chiData);
                }

                maxBeishuTilesData.peng = new List<PengData>();
                for (int j = 0; j < mbt["peng"].Count; j++)
                {
                    JsonData peng = mbt["peng"][j];
                    PengData pengData = new PengData();
                    pengData.pengTiles = new List<int>();
                    for (int k = 0; k < peng.Count; k++)
                    {
                        pengData.pengTiles.Add(peng[k].ToInt32());
                    }
                    maxBeishuTilesData.peng.Add(pengData);
                }

                maxBeishuTilesData.zhan = new List<ZhanData>();
                for (int j = 0; j < mbt["zhan"].Count; j++)
                {
                    JsonData zhan = mbt["zhan"][j];
                    ZhanData zhanData = new ZhanData();
                    zhanData.zhanTiles = new List<int>();
                    for (int k = 0; k < zhan.Count; k++)
                    {
                        zhanData.zhanTiles.Add(zhan[k].ToInt32());
                    }
                    maxBeishuTilesData.zhan.Add(zhanData);
                }

                maxBeishuTilesData.mao = new List<MaoData>();
                for (int j = 0; j < mbt["mao"].Count; j++)
                {
                    JsonData mao = mbt["mao"][j];
                    MaoData maoData = new MaoData();
                    maoData.maoTiles = new List<int>();
                    for (int k = 0; k < mao.Count; k++)
                    {
                        maoData.maoTiles.Add(mao[k].ToInt32());
                    }
                    maxBeishuTilesData.mao.Add(maoData);
                }

                maxBeishuTilesData.winTiles = new List<int>();
                for (int j = 0; j < mbt["win_tiles"].Count; j++)
                {
                    maxBeishuTilesData.winTiles.Add(mbt["win_tiles"][j].ToInt32());
                }

                //癞子牌
                if (mbt["laizi"] != null)
                {
                    // laiziTiles stays unset when the reply has no laizi array.
                    maxBeishuTilesData.laiziTiles = new List<int>();
                    for (int j = 0; j < mbt["laizi"].Count; j++)
                    {
                        maxBeishuTilesData.laiziTiles.Add(mbt["laizi"][j].ToInt32());

                    }
                }

                infoListData.maxBeishuTiles = maxBeishuTilesData;
            }
            infoListData.maxFanPattern = gameInfo["max_fan_pattern"].ToString();
            infoListData.playMode = gameInfo["playMode"].ToString();
            userDetailInfo.gameInfoList.Add(infoListData);
        }

        // Only info about the logged-in user replaces roleProxy's userDetailInfo and the self
        // player's avatars at the table.
        if (result["reqUserId"].ToInt32() == accProxy.GetData.userId)
        {
            roleProxy.GetData.userDetailInfo = userDetailInfo;
            if (gameTableProxy != null && gameTableProxy.GetSelfPlayerData != null)
            {
                gameTableProxy.GetSelfPlayerData.avatar = avatars;
            }
        }

        if (gameTableProxy != null)
        {
            // Info about anyone seated at the current table is also attached to that table player,
            // keyed by reqUserId.
            if(gameTableProxy.PlayerUserIdDic.ContainsKey(result["reqUserId"].ToInt32()))
            {
                gameTableProxy.PlayerUserIdDic[result["reqUserId"].ToInt32()].userDetailInfo = userDetailInfo;
            }
        }

        // Sent for every parsed reply, whoever it describes, after all stores are updated.
        SendNotification("RefreshPersonInfo", userDetailInfo);
    }
    void HandleLocState(JsonData result)
    {
        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            Debug.LogError("roomProxy is null");
            return;
        }
        // A non-empty locs list means the user still has a room to return to; only its first entry
        // is used.
        var locArr = result["locs"];
        if (locArr.Count > 0)
        {
            // The location string must have at least four dot-separated numeric parts, or Parse
            // and indexing throw. UpdateLoc receives the parts in the order 0, 2, 3, 1, so
            // "a.b.c.d" becomes UpdateLoc(a, c, d, b).
            string[] Array = locArr[0].ToString().Split('.');
            roomProxy.UpdateLoc(int.Parse(Array[0]), long.Parse(Array[2]), int.Parse(Array[3]), long.Parse(Array[1]));

            // The reconnect flag is set and loading hidden before entering the table by the room
            // id from part 1.
            roomProxy.GetData.isReconnectEnterRoom = true;
            SendNotification("HideLoading");

            int roomType = int.Parse(Array[0]);
            long roomId = long.Parse(Array[1]);
            EnterTableManager.Instance.EnterTableByRoomId(roomId);
        }
        else
        {
			// With no location, the flag and stored location are cleared and -1 is passed as the
			// room id.
			roomProxy.GetData.isReconnectEnterRoom = false;
            roomProxy.ClearLoc();
            EnterTableManager.Instance.EnterTableByRoomId(-1L);
        }
    }

    /// <summary>
    /// 更新房间数据
    /// </summary>
    void RoomInfoRefresh(JsonData result)
    {
        var roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        if (roomProxy == null)
        {
            Debug.LogError("roomProxy is null");
            return;
        }

        var roomOnLineDic = roomProxy.GetData.roomOnLineDic;
        // Every mode bucket is cleared and recreated, so a mode absent from this reply ends up
        // empty rather than keeping old counts.
        roomOnLineDic.Clear();

        roomOnLineDic["xueliu"] = new Dictionary<string, int>();
        roomOnLineDic["xuezhan"] = new Dictionary<string, int>();
        roomOnLineDic["erren"] = new Dictionary<string, int>();
        roomOnLineDic["jipinghu"] = new Dictionary<string, int>();
        roomOnLineDic["dazhong"] = new Dictionary<string, int>();
        roomOnLineDic["jisu"] = new Dictionary<string, int>();
        roomOnLineDic["xueliu2v2_room"] = new Dictionary<string, int>();
		roomOnLineDic["huaibei"] = new Dictionary<string, int>();
        roomOnLineDic["beifangtuidaohu"] = new Dictionary<string, int>();
        roomOnLineDic["guiyang"] = new Dictionary<string, int>();
        roomOnLineDic["xueliuhongzhong"] = new Dictionary<string, int>();
        roomOnLineDic["xueliuhongzhong6"] = new Dictionary<string, int>();

        var roomOnLineResult = result["roomOnline"];
        // Keys are room kind ids as strings. Each kind maps room id strings to arrays whose first
        // element is the online count.
        foreach (var roomKindId in roomOnLineResult.Inst_Object.Keys)
        {
            // 获取血流在线人数，包含血流成冲锋和血流成都  传small room id.
            if (roomKindId == 201.ToString())
            {
                foreach (var roomIdPair in roomOnLineResult[roomKindId].Inst_Object)
                {
                    // The room id key is divided by 10 with integer division before the mode
                    // lookup, so "2011" is looked up as 201. The count is still stored under the
                    // full key.
                    string gameMode = GameConstDataMgr.GetGameModeFromRoomId(int.Parse(roomIdPair.Key)/10);
                    if (gameMode == "xueliu")
                    {
                        roomOnLineDic["xueliu"][roomIdPair.Key] = roomIdPair.Value[0].ToInt32();
                    }
                    else if (gameMode == "xuezhan")
                    {
                        roomOnLineDic["xuezhan"][roomIdPair.Key] = roomIdPair.Value[0].ToInt32();
                    }
                }
            }
            // 获取二人麻将在线人数 传small room id.
            if (roomKindId == 203.ToString())
            {
                foreach (var roomIdPair in roomOnLineResult[roomKindId].Inst_Object)
                {
                    string gameMode = GameConstDataMgr.GetGameModeFromRoomId(int.Parse(roomIdPair.Key)/10);
                    if (gameMode == "erren")
                    {
                        roomOnLineDic["erren"][roomIdPair.Key] = roomIdPair.Value[0].ToInt32();
                    }
                }
            }
            // 获取鸡胡推倒胡在线人数  传small room id.
            if (roomKindId == 202.ToString())
            {
                foreach (var roomIdPair in roomOnLineResult[roomKindId].Inst_Object)
                {
                    string gameMode = GameConstDataMgr.GetGameModeFromRoomId(int.Parse(roomIdPair.Key)/10);
                    if (gameMode == "jipinghu")
                    {
                        roomOnLineDic["jipinghu"][roomIdPair.Key] = roomIdPair.Value[0].ToInt32();
                    }
                }
            }
            if (roomKindId == 207.ToString())
            {
                foreach (var roomIdPair in roomOnLineResult[roomKindId].Inst_Object)
                {
                    // This kind divides the room id by 100 instead of 10, as kind 216 does below.
                    if(GameConstDataMgr.GetGameModeFromRoomId(int.Parse(roomIdPair.Key)/100) == "dazhong")
                    {
                        roomOnLineDic["dazhong"][roomIdPair.Key] = roomIdPair.Value[0].ToInt32();
                    }
                }
            }
            if (roomKindId == 282.ToString())
            {
                foreach (var roomIdPair in roomOnLineResult[roomKindId].Inst_Object)
                {
                    string gameMode = GameConstDataMgr.GetGameModeFromRoomId(int.Parse(roomIdPair.Key)/10);
                    if (gameMode == "jisu")
                    {
                        roomOnLineDic["jisu"][roomIdPair.Key] = roomIdPair.Value[0].ToInt32();
                    }
                }
            }

            // Kind 201 is scanned a second time, and this pass keeps only rooms whose mode is
            // xueliu2v2_room.
            if (roomKindId == 201.ToString())
            {
                foreach (var roomIdPair in roomOnLineResult[roomKindId].Inst_Object)
                {
                    string gameMode = GameConstDataMgr.GetGameModeFromRoomId(int.Parse(roomIdPair.Key)/10);
                    if (gameMode == "xueliu2v2_room")
                    {
                        roomOnLineDic["xueliu2v2_room"][roomIdPair.Key] = roomIdPair.Value[0].ToInt32();
                    }
                }
            }

            if (roomKindId == 208.ToString())
            {
                foreach (var roomIdPair in roomOnLineResult[roomKindId].Inst_Object)
                {
                    string gameMode = GameConstDataMgr.GetGameModeFromRoomId(int.Parse(roomIdPair.Key)/10);
                    if (gameMode == "huaibei")
                    {
                        roomOnLineDic["huaibei"][roomIdPair.Key] = roomIdPair.Value[0].ToInt32();
                    }
                }
            }

            if (roomKindId == 204.ToString())
            {
                foreach (var roomIdPair in roomOnLineResult[roomKindId].Inst_Object)
                {
                    string gameMode = GameConstDataMgr.GetGameModeFromRoomId(int.Parse(roomIdPair.Key)/10);
                    if (gameMode == "beifangtuidaohu")
                    {
                        roomOnLineDic["beifangtuidaohu"][roomIdPair.Key] = roomIdPair.Value[0].ToInt32();
                    }
                }
            }

            if (roomKindId == 205.ToString())
            {
                foreach (var roomIdPair in roomOnLineResult[roomKindId].Inst_Object)
                {
                    string gameMode = GameConstDataMgr.GetGameModeFromRoomId(int.Parse(roomIdPair.Key)/10);
                    if (gameMode == "guiyang")
                    {
                        roomOnLineDic["guiyang"][roomIdPair.Key] = roomIdPair.Value[0].ToInt32();
                    }
                }
            }

            if (roomKindId == 216.ToString()) 
            {
                foreach (var roomIdPair in roomOnLineResult[roomKindId].Inst_Object) 
                {
                    if (GameConstDataMgr.GetGameModeFromRoomId (int.Parse (roomIdPair.Key) / 100) == "xueliuhongzhong") 
                    {
                        roomOnLineDic ["xueliuhongzhong"] [roomIdPair.Key] = roomIdPair.Value [0].ToInt32 ();
                    }
                }
            }
            // Kind 216 is scanned twice, and each pass keeps only the rooms of its own mode.
            if (roomKindId == 216.ToString()) 
            {
                foreach (var roomIdPair in roomOnLineResult[roomKindId].Inst_Object) 
                {
                    if (GameConstDataMgr.GetGameModeFromRoomId (int.Parse (roomIdPair.Key) / 100) == "xueliuhongzhong6") 
                    {
                        roomOnLineDic ["xueliuhongzhong6"] [roomIdPair.Key] = roomIdPair.Value [0].ToInt32 ();
                    }
                }
            }
        }

        // Totals are recomputed only after every bucket for this reply is filled, then the view is
        // told to refresh.
        roomProxy.GetData.RefreshOnLineNum();

        // 房间在线人数刷新Notification通知
        SendNotification("RoomInfoRefresh");
    }

    private void ResetHeartBeat()
    {
        // A heartbeat reply only restarts the heartbeat timer.
        ReconnectHelper.Instance.ResetHeartBeatTimer();
    }
}

/*
 * Rebuilds the table view after a reconnect from the TableInfoData carried in the notification
 * body. It flags the GameTableProxy data as playing and reconnecting. It then sends an ordered
 * series of notifications: hand models, wall and direction; for each player the discards, standing
 * tiles, melds, hu tiles, flowers and ting hints; then game-over handling, countdown, options,
 * effect replays and mode-specific ting state. Server seat ids are turned into local view
 * positions with GetViewPos in nearly every step. Unless the early return on a missing table proxy
 * skips everything, InitFinishAddCmd is the last notification sent.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class ReconnectCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        var tableInfoData = notification.Body as TableInfoData;
        var roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        int mPeopleCount = roomProxy.GetData.gameTypeData.MJTotalCount;
        var accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
        var tableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        // Returns before any table state changes if the table proxy is missing.
        if (tableProxy == null) return;
        GameTableData tableData = tableProxy.GetGameTableData;
        tableData.tableState = TableState.Playing; // 断线重连进入游戏状态.  
        tableData.isReconnect = true;
        // currentPlayerSeatId decides below whose turn enables tile clicks and recommended
        // sorting.
        tableData.currentPlayerSeatId = tableInfoData.current_player_seat_id;

        #region 添加角色
        var handPlayerDataList = new List<HandPlayerData>();
        // Indexed by view position minus one, so positions must fall in 1 to 4. A slot with no
        // player keeps a null prefab name and hand type 0.
        string[] handPrefabNameArray = new string[4];
        int[] handTypeArray = new int[4];
        foreach (var player in tableInfoData.players)
        {
            string handPrefabName = string.Empty;
            // A player without an avatar, or with a hand name missing from avatarHandConfig, gets
            // an empty prefab name.
            if (player.GetAvatar != null && GameConstDataMgr.avatarHandConfig.ContainsKey(player.GetAvatar.handName))
            {
                handPrefabName = GameConstDataMgr.avatarHandConfig[player.GetAvatar.handName].prefabName;
            }
            handPrefabNameArray[(tableProxy.GetViewPos(player.seatId) - 1)] = handPrefabName;
            // Hand type is 0 for boy avatars and 1 otherwise.
            handTypeArray[(tableProxy.GetViewPos(player.seatId) - 1)] = player.IsAvatarBoy ? 0 : 1;
        }

        for (int i = 0; i < 4; i++)
        {
            var t = new HandPlayerData();
            // Seat numbers 1 to 4 line up with the view positions used as array indexes above.
            t.seat = i + 1;
            t.handPrefabName = handPrefabNameArray[i];
            t.handType = handTypeArray[i];
            handPlayerDataList.Add(t);
        }

        // Sent once after all four entries are built, seats 1 to 4 in order.
        SendNotification("HandInit", handPlayerDataList);
        #endregion

        //创建墙
        SendNotification("ResetWallMj");
        // The wall is rebuilt only when counts exist. Indexes 0 to 3 are read below, so four
        // entries are required.
        if (tableInfoData.tableTileWall.wallData.Count > 0)
        {
            for (var i = 0; i < tableInfoData.tableTileWall.wallData.Count; i++)
            {
                // Each raw wall count is also stored in the table data.
                tableProxy.GetGameTableData.AddWallListCount(tableInfoData.tableTileWall.wallData[i]);
            }
            var wallData = new WallData();
            // Each count is doubled for the view, so a count of 17 becomes 34.
            wallData.wallData = new int[]{tableInfoData.tableTileWall.wallData[0] * 2, tableInfoData.tableTileWall.wallData[1] * 2,
            tableInfoData.tableTileWall.wallData[2] * 2,tableInfoData.tableTileWall.wallData[3] * 2};
            //还需要切掉的数量
            if (tableInfoData.tableTileWall.endDirect == -1)
                wallData.deleteCount = 0;
            else
            {
                // deleteCount is the doubled total minus the tiles left. Counts of 17, 17, 17 and
                // 17 give 136, and with 80 remaining, 56 are cut. An endDirect of -1 cuts none.
                int count = 0;
                for (var i = 0; i < tableInfoData.tableTileWall.wallData.Count; i++)
                {
                    count += tableInfoData.tableTileWall.wallData[i] * 2;
                }
                wallData.deleteCount = count - tableData.remainedCount;
            }

            // Start direction and position are passed through unchanged, and isReconnect marks the
            // wall as a rebuild.
            wallData.startDirect = tableInfoData.tableTileWall.startDirect;
            wallData.startPosId = tableInfoData.tableTileWall.startPosId;
            wallData.isReconnect = true;
            SendNotification("CreateWall", wallData);
        }

        //掷甩方向
        if (roomProxy.GetData.IsFriendRoomType())
        {
            var directionInfo = new DirectionInfo();
            // Friend rooms take the direction from the header seat, and other rooms from seat 0.
            // Either way, the view position is stored as zuanViewPos before sending.
            tableProxy.GetGameTableData.zuanViewPos = tableProxy.GetViewPos(tableInfoData.header_seat_id);
            directionInfo.currDirect = tableProxy.GetGameTableData.zuanViewPos;
            SendNotification("SetDiretion", directionInfo);
        }
        else
        {
            var directionInfo = new DirectionInfo();
            tableProxy.GetGameTableData.zuanViewPos = tableProxy.GetViewPos(0);
            directionInfo.currDirect = tableProxy.GetGameTableData.zuanViewPos;
            SendNotification("SetDiretion", directionInfo);
        }


        // Filled with winners' view positions inside the loop, then sent for xuezhan mode near the
        // end.
        List<int> winLocalSeatList = new List<int>();

        // Sent once before the loop, which then re-sends melds, discards and hu tiles for every
        // player.
        SendNotification("ResetChiPengGangMj");
        SendNotification("ResetOpenlyMj");
        SendNotification("ResetHuMj");
        foreach (var playerData in tableInfoData.players)
        {

            // The states win, play and confirm_loose map to player states. Any other value leaves
            // the stored state untouched.
            if (playerData.state == "win") // win
            {
                var handMJData = new HandMJData();
                handMJData.localSeat = tableProxy.GetViewPos(playerData.seatId);
                winLocalSeatList.Add(handMJData.localSeat);
                tableProxy.UpdatePlayerState(playerData.seatId, PlayerState.Win);
                SendNotification("SetWinStatus", handMJData);
            }
            else if (playerData.state == "play")
            {
                tableProxy.UpdatePlayerState(playerData.seatId, PlayerState.Playing);
            }
            else if (playerData.state == "confirm_loose")
            {
                tableProxy.UpdatePlayerState(playerData.seatId, PlayerState.GiveUp);
                ChargeData chargeData = new ChargeData();
                chargeData.localSeatId = tableProxy.GetViewPos(playerData.seatId);
                chargeData.result = 1;
                // A give-up reaches the view as a ChargeFail with result 1.
                SendNotification("ChargeFail", chargeData);
            }
            if (playerData.userId == accountProxy.GetData.userId)
            {
                // Only the local user's trustee flag is kept in the table data.
                tableProxy.GetGameTableData.isTrustee = playerData.trustee;
            }

            //赖子的翻牌
            if (playerData.seatId == 0)
            {
                // The laizi indicator is shown once, as an open discard at seat 0's position. It
                // uses only the first factor and appears only if factors exist.
                if (tableProxy.GetGameTableData.laiziInfo != null &&
                tableProxy.GetGameTableData.laiziInfo.factors != null
                && tableProxy.GetGameTableData.laiziInfo.factors.Count > 0)
                {
                    var disCardsOpenly = new DisCardsOpenly();
                    disCardsOpenly.localSeatId = tableProxy.GetViewPos(playerData.seatId);
                    disCardsOpenly.mjList = new List<int>();
                    disCardsOpenly.mjList.Add(tableProxy.GetGameTableData.laiziInfo.factors[0]);
                    SendNotification("DisCardsOpenly", disCardsOpenly);
                }
            }

            //摊牌
            DisCardsOpenly disCardsOpenlyMoPai = new DisCardsOpenly();
            // Every player's dropped tiles are sent, even when the list is empty.
            disCardsOpenlyMoPai.localSeatId = tableProxy.GetViewPos(playerData.seatId);
            disCardsOpenlyMoPai.mjList = new List<int>();
            for (int j = 0; j < playerData.drop_tiles.Count; j++)
            {
                disCardsOpenlyMoPai.mjList.Add(playerData.drop_tiles[j]);
            }
            //断线重连 摸牌不飘动画
            disCardsOpenlyMoPai.isReconnect = true;
            SendNotification("DisCardsOpenly", disCardsOpenlyMoPai);

            //generate mahjong in hand			
            MJInHandData mjInHandData = new MJInHandData();
            mjInHandData.localSeat = tableProxy.GetViewPos(playerData.seatId);
            mjInHandData.mjData = new List<int>();
            mjInHandData.hide = playerData.hide;
            for (int t = 0; t < playerData.standup_tiles.Count; t++)
            {
                // A standing tile value of 0 is sent as 2 instead.
                if (playerData.standup_tiles[t] == 0)
                {
                    mjInHandData.mjData.Add(2);
                }
                else
                {
                    mjInHandData.mjData.Add(playerData.standup_tiles[t]);
                }
            }

            SendNotification("ReconSpawnMJInHand", mjInHandData);
            var mainPlayerData = accountProxy.GetData;
            if (mainPlayerData.userId == playerData.userId)
            {
                // Sent only for the local player, right after that player's hand is spawned.
                SendNotification("CountOneMjLenRatio");
            }

            if (playerData.state == "win")
            {
                // A winner's hand is hidden without animation, after its tiles were spawned above.
                HandMJData handMJData = new HandMJData();
                handMJData.localSeat = tableProxy.GetViewPos(playerData.seatId);
                handMJData.localSeatList = new List<int>() { tableProxy.GetViewPos(playerData.seatId) };
                handMJData.isAnim = false;
                SendNotification("HuHideOwnCard", handMJData);
            }

            if (playerData.userId == accountProxy.GetData.userId)
            {

                var disCardsOwnData = new DisCardsOwnData();
                disCardsOwnData.localSeatId = tableProxy.GetViewPos(playerData.seatId);
                // The local player can click tiles only on their own turn, before winning, with
                // can_not_play unset and a standing count that leaves remainder 2 modulo 3. For
                // example, 14 tiles gives 14 % 3 = 2 and enables clicks, while 13 gives 1 and
                // disables them.
                if (playerData.seatId == tableData.currentPlayerSeatId && playerData.state != "win")
                {
                    if (playerData.standup_tiles.Count % 3 == 2)
                    {
                        disCardsOwnData.isRecommendSort = true;
                        if (tableInfoData.can_not_play)
                        {
                            SendNotification("SetCanClickMJ", false);
                        }
                        else
                        {
                            SendNotification("SetCanClickMJ", true);
                        }
                    }
                    else
                    {
                        SendNotification("SetCanClickMJ", false);
                    }
                }
                else
                {
                    SendNotification("SetCanClickMJ", false);
                }

                SendNotification("ArrangeMJ", disCardsOwnData);
            }
            else
            {
                var disCardsOwnData = new DisCardsOwnData();
                disCardsOwnData.localSeatId = tableProxy.GetViewPos(playerData.seatId);
                // Other players get the same recommend-sort rule but no click state.
                if (playerData.seatId == tableData.currentPlayerSeatId && playerData.state != "win"
                    && playerData.standup_tiles.Count % 3 == 2)
                {
                    disCardsOwnData.isRecommendSort = true;
                }
                SendNotification("ArrangeMJ", disCardsOwnData);
            }

            foreach (var pengData in playerData.peng_tiles)
            {
                var pengMJData = new PengMJData();
                pengMJData.isReconnect = true;
                pengMJData.localSeatId = tableProxy.GetViewPos(playerData.seatId);
                // GetFlipId is given the owner's seat and the seat the meld tile came from.
                pengMJData.flipIndex = GameTableProxy.GetFlipId(playerData.seatId, pengData.playerSeatId, FlipType.peng);
                pengMJData.mjList = pengData.pattern;
                SendNotification("PengMJ", pengMJData);
            }

            foreach (var gangData in playerData.gang_tiles)
            {
                var gangMJData = new GangMJData();
                gangMJData.isReconnect = true;
                gangMJData.mjList = gangData.pattern;
                gangMJData.localSeatId = tableProxy.GetViewPos(playerData.seatId);
                gangMJData.type = gangData.style;

                // Any style other than 0 or 1 is logged and still sent, with flipIndex left at its
                // default.
                switch (gangMJData.type)
                {
                    case 0:
                        gangMJData.flipIndex = 0;//暗杠不翻牌设置为0
                        // In erren mode, a concealed gang owned by another seat gets
                        // isNeedShowAnGang set to false.
                        if (tableInfoData.playMode == "erren" && playerData.seatId != tableData.selfSeatId) gangMJData.isNeedShowAnGang = false;
                        break;
                    case 1:
                        if (playerData.seatId == gangData.playerSeatId)// 补杠设置为2
                        {
                            gangMJData.flipIndex = -1;
                            gangMJData.type = 2;
                        }
                        else
                        {
                            gangMJData.flipIndex = GameTableProxy.GetFlipId(playerData.seatId, gangData.playerSeatId, FlipType.gang);//明杠
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("gang error!!! gangMJData.type:" + gangMJData.type);
                        break;
                }
                SendNotification("GangMJ", gangMJData);
            }

            for (int n = 0; n < playerData.chi_tiles.Count; n++)
            {
                var chiMJData = new ChiMJData();
                chiMJData.isReconnect = true;
                chiMJData.localSeatId = tableProxy.GetViewPos(playerData.seatId);
                chiMJData.flipIndex = GameTableProxy.GetFlipId(playerData.seatId, playerData.chi_tiles[n].playerSeatId, FlipType.chi);
                chiMJData.mjList = playerData.chi_tiles[n].pattern;
                SendNotification("ChiMJ", chiMJData);
            }

            var mainPlayerdata = accountProxy.GetData;
            if (mainPlayerdata.userId == playerData.userId)
            {
                // Sent for the local player after all of its pengs, gangs and chis are placed in
                // this iteration.
                SendNotification("CountRightRatio");
                SendNotification("CenterOwnMjPosi");
            }

            //生成买马
            if (tableProxy.GetGameTableData.horseConfig != null && tableProxy.GetGameTableData.horseConfig.maCount > 0)
            {
                // Each player gets a new single-entry list holding maCount values of 2, sent as
                // its own MakeMaiMaMJs notification.
                var biMaiMajList = new List<MaiMaData>();
                var maimaData = new MaiMaData();
                maimaData.laiziValues = new List<int>();
                maimaData.localSeatId = tableProxy.GetViewPos(playerData.seatId);
                for (int t = 0; t < tableProxy.GetGameTableData.horseConfig.maCount; t++)
                {
                    maimaData.laiziValues.Add(2);
                }
                biMaiMajList.Add(maimaData);
                SendNotification("MakeMaiMaMJs", biMaiMajList);
            }

            foreach (var huNum in playerData.hu_tiles)
            {
                var handMJData = new HandMJData();
                var localSeat = tableProxy.GetViewPos(playerData.seatId);
                handMJData.localSeat = localSeat;
                handMJData.localSeatList = new List<int>() { localSeat };
                // A hu tile of 0 is logged but still sent.
                if (huNum == 0)
                {
                    UnityEngine.Debug.LogError("hunum =0  error");
                }
                handMJData.mjV = huNum;
                handMJData.isAnim = false;
                SendNotification("HuPos", handMJData);
            }

            // A flower list is sent for every player, even when hua_tiles is empty.
            var buFlowerMJDatas = new List<BuFlowerMjData>();
            var buFlowerMJData = new BuFlowerMjData();
            buFlowerMJData.localSeatId = tableProxy.GetViewPos(playerData.seatId);
            buFlowerMJData.mjList = new List<int>();
            for (int n = 0; n < playerData.hua_tiles.Count; n++)
            {
                buFlowerMJData.mjList.Add(playerData.hua_tiles[n]);
            }
            buFlowerMJDatas.Add(buFlowerMJData);
            SendNotification("MakeBuFlowerMJ", buFlowerMJDatas);

            // Ting results are kept only for the local player. Each inner list becomes one
            // HupaiDetail in the stored huPaiInfo.
            if (playerData.ting_result.Count > 0 && playerData.userId == accountProxy.GetData.userId)
            {
                var huPaiInfo = new HuPaiInfo()
                {
                    hupaiDetails = new List<HupaiDetail>(),
                };
                foreach (var item in playerData.ting_result)
                {
                    var hupaiDetail = new HupaiDetail();
                    foreach (var t in item)
                    {
                        hupaiDetail.huData.Add(t);
                    }
                    huPaiInfo.hupaiDetails.Add(hupaiDetail);
                }

                tableProxy.GetGameTableData.huPaiInfo = huPaiInfo;
                SendNotification("HideHuInfoBtn", true);
            }
            // Sent inside the loop, so in 2v2 rooms these panels are requested once per player.
            if (roomProxy.GetData.Is2v2RoomType())
            {
                SendNotification("ShowUITilesPanel");
                SendNotification("ShowUIDuiWuFen");
            }
            // mainPlayerData was fetched earlier in this iteration, and the trustee panel is
            // toggled only for the local player.
            if (mainPlayerData.userId == playerData.userId)
            {
                if (playerData.trustee)
                {
                    ApplicationFacade.Instance.SendNotification("ShowTuoGuan");
                }
                else
                {
                    ApplicationFacade.Instance.SendNotification("CannelTuoGuan");
                }
            }
        }
        //抢杠胡
        if (tableProxy.GetGameTableData.qiangGangHuInfo != null)
        {
            // A pending grab-gang tile is rebuilt after the loop as a one-tile gang of type 2,
            // with flipIndex -1 and isGrab set.
            var gangMJData = new GangMJData();
            gangMJData.mjList = new List<int>();
            gangMJData.mjList.Add(tableProxy.GetGameTableData.qiangGangHuInfo.gang_tile);
            gangMJData.localSeatId = tableProxy.GetViewPos(tableProxy.GetGameTableData.qiangGangHuInfo.gang_seatId);
            gangMJData.isGrab = true;
            gangMJData.flipIndex = -1;
            gangMJData.type = 2;
            SendNotification("GangMJ", gangMJData);
        }

        if (tableInfoData.table_state == "over")
        {
            // A finished round is marked over. HuOwnCamera is handled by CameraMgrMediator, which
            // hides the own camera through the panel.
            tableData.tableState = TableState.GameOver;
            SendNotification("HuOwnCamera");
            SendNotification("PutDownCard");
            foreach (var player in tableInfoData.players)
            {
                // The local player's hand is skipped, and every other hand is sent with its raw
                // standing tiles.
                if (player.userId != accountProxy.GetData.userId)
                {
                    SendNotification("RoundResultChangeOtherTiles", new MJInHandData
                    {
                        mjData = player.standup_tiles,
                        localSeat = tableProxy.GetViewPos(player.seatId),
                    });
                }
            }
            SendNotification("PushCard", true);
        }
        //断线重连 结算解散后消除loading
        SendNotification("HideLoading");

        #region 倒计时开始
        var countDownData = new CountDownData();
        // The (int) cast drops any fractional part of the timeout.
        countDownData.time = (int)tableInfoData.play_timeout;
        SendNotification("CountTimeDown", countDownData);
        var directionInfo2 = new DirectionInfo();
        // Unlike the earlier direction, this uses the raw server seat id without GetViewPos.
        directionInfo2.currDirect = tableInfoData.current_player_seat_id;
        SendNotification("SetCurDiretion", directionInfo2);
        SendNotification("HideAllArrow");
        if (roomProxy.GetData.IsFriendRoomType())
        {
            // In friend rooms the remaining count is only shown once the round has started.
            if (roomProxy.GetData.friendRoomData != null && roomProxy.GetData.friendRoomData.roundState != FriendRoomrRoundState.NO_START)
            {
                SendNotification("RefreshRemainCount", tableData.remainedCount);
            }
        }
        else
        {
            // Other room types always show the remaining count.
            SendNotification("RefreshRemainCount", tableData.remainedCount);
        }
        #endregion

        #region 推送模式
        OptionInfoData optionInfo = new OptionInfoData();
        // paramsOptionInfo must hold at least two values: index 0 is the type and index 1 the base
        // score.
        optionInfo.type = tableInfoData.paramsOptionInfo[0];
        optionInfo.baseScore = tableInfoData.paramsOptionInfo[1];
        SendNotification("ShowOptionInfo", optionInfo);
        #endregion

        #region 刷新用户状态文字
        SendNotification("RefreshUserStatusTxt");
        #endregion

        #region 播放鸡动画
        // Only JI_CHONGFENGJI and JI_ZERENJI entries are replayed and other types are skipped. The
        // JI_ZERENJI tile refresh also needs targetSeatIds.
        if (tableProxy.GetGameTableData.chickenAnimDataList != null)
        {
            for (int t = 0; t < tableProxy.GetGameTableData.chickenAnimDataList.Count; t++)
            {
                var chick = tableProxy.GetGameTableData.chickenAnimDataList[t];
                if (chick.chickType == GyChickenType.JI_CHONGFENGJI)
                {
                    SendNotification("ShowChongFengJiAnim", chick);
                    SendNotification("RefreshOpenlyChickenTile", chick);
                }
                else if (chick.chickType == GyChickenType.JI_ZERENJI)
                {
                    SendNotification("ShowZeRenJiAnim", chick);
                    if (chick.targetSeatIds != null)
                    {
                        SendNotification("RefreshChiPenGangChickenTile", chick);
                    }
                }
            }
        }
        #endregion

        #region 赖子筛子显示重连
        if (tableProxy.GetGameTableData.Laizi != null && tableProxy.GetGameTableData.Laizi.Count > 0)
        {
            // Only the first laizi value is shown.
            SendNotification("ShowLaiziInfo", tableProxy.GetGameTableData.Laizi[0]);
        }
        #endregion

        #region 放铲旋风特效显示
        if (tableProxy.GetGameTableData.laZuoPaoData != null)
        {
            SendNotification("ShowUserLaPaoZuoIcon", tableProxy.GetGameTableData.laZuoPaoData);
        }
        #endregion

        #region 血战到底胡后牌的摇晃旋转动画重连
        if (tableInfoData.playMode == "xuezhan")
        {
            // winLocalSeatList holds the winners collected in the player loop, and may be empty.
            SendNotification("XueZhanWin", winLocalSeatList);
        }
        #endregion

        // 听牌，查叫
        if (tableInfoData.playMode == "guiyang")
        {
            // In guiyang mode, the local seat's ting flag is stored. TingMj and SetTingStatus are
            // sent only when it is set, and the loop stops at the local seat either way.
            var isTing = false;
            foreach (var player in tableInfoData.players)
            {
                if (player.seatId == tableData.selfSeatId)
                {
                    var tingTile = new TingMjData();
                    tingTile.localSeatId = tableProxy.GetViewPos(player.seatId);
                    isTing = player.ting;
                    tableProxy.GetGameTableData.tingStatusData.IsSureTing = isTing;
                    if (isTing == false) break;
                    SendNotification("TingMj", tingTile);
                    SendNotification("SetTingStatus", tingTile);
                    break;
                }
            }
        }
        // 硬听，明牌等
        if (tableInfoData.playMode == "erren")
        {
            var isTing = false;
            foreach (var player in tableInfoData.players)
            {
                if (player.seatId == tableData.selfSeatId)
                {
                    // The local seat is handled as in guiyang mode, and isTing is reused in the
                    // opponent loop below.
                    var tingTile = new TingMjData();
                    tingTile.localSeatId = tableProxy.GetViewPos(player.seatId);
                    isTing = player.ting;
                    tableProxy.GetGameTableData.tingStatusData.IsSureTing = isTing;
                    if (isTing == false) break;
                    SendNotification("TingMj", tingTile);
                    SendNotification("SetTingStatus", tingTile);
                    break;
                }
            }
            // This loop stops at the first seat that is not the local one, so only one other
            // player is handled.
            foreach (var player in tableInfoData.players)
            {
                if (player.seatId != tableData.selfSeatId)
                {
                    // An opponent's own ting flag is shown whatever the local player's state.
                    if (player.ting)
                    {
                        var tingTile = new TingMjData();
                        tingTile.localSeatId = tableProxy.GetViewPos(player.seatId);
                        SendNotification("SetTingStatus", tingTile);
                    }
                    // When the local player is ting and guo_hu_rate exceeds 1, the opponent's
                    // standing tiles are copied and sent to ChangeOtherTiles, ShowUnGangMJ and
                    // TingMingPaiMj. SetWallMJToAlpha takes localseat - 1, the zero-based form of
                    // the view position.
                    if (isTing && tableProxy.GetGameTableData.guo_hu_rate > 1)
                    {
                        MJInHandData mjInHandData = new MJInHandData();
                        int localseat = tableProxy.GetViewPos(player.seatId);
                        mjInHandData.localSeat = localseat;
                        List<int> tileList = new List<int>();
                        for (int i = 0; i < player.standup_tiles.Count; i++)
                        {
                            tileList.Add(player.standup_tiles[i]);
                        }
                        mjInHandData.mjData = tileList;
                        SendNotification("ChangeOtherTiles", mjInHandData);
                        SendNotification("ShowUnGangMJ", localseat);
                        SendNotification("TingMingPaiMj", mjInHandData);
                        SendNotification("SetWallMJToAlpha", localseat - 1);
                    }
                    break;
                }
            }
        }
        // Sent last, after every other rebuild step.
        SendNotification("InitFinishAddCmd");

    }
}

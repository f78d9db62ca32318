namespace Game.Tests
{
    // The table's requests through their CliCmds to the game server, and its server messages
    // through their SvrCmds into the table's proxies (without the 3D table scene, which does not exist here).
    [Collection("Program")]
    public class TablePlayTests : IDisposable
    {
        readonly GameTableProxy table = new GameTableProxy();
        readonly RoomProxy rooms = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        readonly RoundResultProxy results = new RoundResultProxy();
        readonly GameTypeData hallType;
        GameTableData Table => table.GetGameTableData;

        // A xuezhan table at action 7, the own seat (1) taken, as table_info and send_tile leave it.
        public TablePlayTests()
        {
            hallType = rooms.GetData.gameTypeData;
            rooms.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xuezhan"];
            ApplicationFacade.Instance.RegisterProxy(table);
            ApplicationFacade.Instance.RegisterProxy(results);
            Table.selfSeatId = 1;
            Table.AcitonId = 7;
            table.AddPlayer(1, new PlayerData { userId = 10001, seatId = 1, standup_tiles = new List<int>() });
        }

        public void Dispose()
        {
            ApplicationFacade.Instance.RemoveProxy(GameTableProxy.NAME);
            ApplicationFacade.Instance.RemoveProxy(RoundResultProxy.NAME);
            rooms.GetData.gameTypeData = hallType;
            rooms.ClearLoc();
            // As the table's end does: the queued table actions and the round result's delayed end screen go.
            Singleton<TransMgr>.instance.Dispose();
            Timer.CancelAllRegisteredTimers();
        }

        // A bound guest session, seated at table 20110110001 of room 2011011000.
        ServerSide Session()
        {
            var server = ServerSide.LoggedIn();
            var loc = rooms.GetData.locData;
            (loc.gameId, loc.roomId, loc.tableId, loc.seatId) = (201, 2011011000, 20110110001, 1);
            return server;
        }

        static List<int> Ints(JsonData list)
        {
            var ints = new List<int>();
            for (int i = 0; i < list.Count; i++) ints.Add(list[i].ToInt32());
            return ints;
        }

        // Client part: a discard goes with the turn's action id and the ting flag, and is kept as the last discard.
        [Fact]
        public void DiscardIsSentOnTheTurnAndKeptAsTheLastDiscard()
        {
            using var server = Session();
            new playCliCmd().Execute(new Notification("SendPlay", new PlayData { tile = 8, is_ting = true }));
            var play = server.NextOf("table_call", "play");
            Assert.Equal((8, 7, true, 20110110001L), (play["tile"].ToInt32(), play["action_id"].ToInt32(), play["ting"].ToBool(), play["tableId"].ToLong()));
            Assert.Equal(8, Table.lastDropMJV);
        }

        // A peng claims three of the discarded tile.
        [Fact]
        public void PengClaimsThreeOfTheTile()
        {
            using var server = Session();
            new pengCliCmd().Execute(new Notification("Send_peng", 5));
            var peng = server.NextOf("table_call", "peng");
            Assert.Equal(new[] { 5, 5, 5 }, Ints(peng["pattern"]));
            Assert.Equal((5, 7), (peng["tile"].ToInt32(), peng["action_id"].ToInt32()));
        }

        // Hu is declared as the table action "win" on the tile.
        [Fact]
        public void HuIsSentAsWinOnTheTile()
        {
            using var server = Session();
            new huCliCmd().Execute(new Notification("Send_hu", 8));
            var win = server.NextOf("table_call", "win");
            Assert.Equal((8, 7, 2011011000L), (win["tile"].ToInt32(), win["action_id"].ToInt32(), win["roomId"].ToLong()));
        }

        // The server's trustee messages for the own seat turn auto-play on and off; another seat's leave it.
        [Fact]
        public void TrusteeMessagesOfTheOwnSeatSwitchAutoPlay()
        {
            new set_trusteeSvrCmd().Execute(Booted.Reply("""{"cmd":"set_trustee","result":{"seatId":1}}"""));
            Assert.True(Table.isTrustee);
            new remove_trusteeSvrCmd().Execute(Booted.Reply("""{"cmd":"remove_trustee","result":{"seatId":2}}"""));
            Assert.True(Table.isTrustee);
            new remove_trusteeSvrCmd().Execute(Booted.Reply("""{"cmd":"remove_trustee","result":{"seatId":1}}"""));
            Assert.False(Table.isTrustee);
        }

        // The three tiles to swap and the missing suit go to the server.
        [Fact]
        public void SwapThreeAndDingQueAreSent()
        {
            using var server = Session();
            new ask_huanPaiCliCmd().Execute(new Notification("Send_ask_huanPai", new List<int> { 11, 12, 17 }));
            Assert.Equal(new[] { 11, 12, 17 }, Ints(server.NextOf("table_call", "ask_huanPai")["tiles"]));
            new ding_absenceCliCmd().Execute(new Notification("Send_ding_absence", 2));
            Assert.Equal(2, server.NextOf("table_call", "ding_absence")["color"].ToInt32());
        }

        // The shown wild tiles become the table's laizi.
        [Fact]
        public void ShownLaiziTilesBecomeTheTablesWildTiles()
        {
            new show_laizi_tilesSvrCmd().Execute(Booted.Reply("""{"cmd":"show_laizi_tiles","result":{"banker_seat":1,"table_laizi_tiles":[35],"table_laizi_factors":[35]}}"""));
            Assert.Equal(new[] { 35 }, Table.Laizi);
        }

        // The wild tiles sort ahead of the suits, and two of the same wild tile compare equal.
        [Fact]
        public void WildTilesSortFirstAndTwoOfThemCompareEqual()
        {
            new show_laizi_tilesSvrCmd().Execute(Booted.Reply("""{"cmd":"show_laizi_tiles","result":{"banker_seat":1,"table_laizi_tiles":[35],"table_laizi_factors":[35]}}"""));
            var hand = new List<int> { 11, 35, 21, 35 };
            hand.Sort(SvrFieldUtility.Compare);
            Assert.Equal(new[] { 35, 35, 21, 11 }, hand);
            Assert.Equal(0, SvrFieldUtility.Compare(35, 35));
        }

        // The start-horse message sets how many horses are bought and their rule.
        [Fact]
        public void StartHorseSetsTheHorseCount()
        {
            new show_start_horseSvrCmd().Execute(Booted.Reply("""{"cmd":"show_start_horse","result":{"banker_seat":1,"maCount":2,"maimaConfig":1}}"""));
            Assert.Equal((2, 1), (Table.horseConfig.maCount, Table.horseConfig.maimaConfig));
        }

        // The chosen la/pao/zuo bets are sent as zuo_la_pao.
        [Fact]
        public void LaPaoZuoChoiceIsSent()
        {
            using var server = Session();
            new send_laPaoZuoCliCmd().Execute(new Notification("sendLaPaoZuo", new LaPaoZuoItemData { laCount = 1, paoCount = 2, zuoCount = 0 }));
            var bet = server.NextOf("table_call", "zuo_la_pao");
            Assert.Equal((1, 2, 0), (bet["la"].ToInt32(), bet["pao"].ToInt32(), bet["zuo"].ToInt32()));
        }

        // The 2v2 round result keeps the team's coin change on the own result.
        [Fact]
        public void TwoVsTwoRoundResultKeepsTheTeamCoinChange()
        {
            new xueliu2v2_round_resultSvrCmd().Execute(Booted.Reply("""
                {"cmd":"round_result","result":{"playMode":"xueliu","gameId":201,"roomId":2013011000,"tableId":1,"gameFlow":true,"timestamp":1767225600,"create_final":0,"recordUrl":"",
                 "infos":[{"userId":10001,"seatId":1,"totalFan":4,"totalRankScore":0,"totalScore":400,"bankrupt":false,"total2v2DeltaCoin":-300,"isMaxScoreWinner":0,"detailDescList":[],"patternInfo":[],
                           "tilesInfo":{"tiles":[1,1],"gang":[],"chi":[],"peng":[],"tile":[1]}}]}}
                """));
            Assert.Equal(-300, results.GetSelfResultInfo.total2v2DeltaCoin);
        }

        // Charging marks the table as waiting for a top-up; giving up sends the charge result -1.
        [Fact]
        public void ChargingWaitsAndGivingUpSendsAFailedCharge()
        {
            using var server = Session();
            new table_callSvrCmd().Execute(Booted.Reply("""{"cmd":"table_call","result":{"action":"charging","seatId":1,"timeout":30}}"""));
            Assert.Equal(0, Table.ChargStatus);
            ApplicationFacade.Instance.SendNotification("ChargedQuit");
            var charge = server.NextOf("table_call", "charge");
            Assert.Equal((-1, 20110110001L), (charge["result"].ToInt32(), charge["tableId"].ToLong()));
        }

        // Leaving sends the seat the player holds.
        [Fact]
        public void LeaveSendsTheHeldSeat()
        {
            using var server = Session();
            new leaveCliCmd().Execute(new Notification("LeaveTable"));
            var leave = server.NextOf("table_call", "leave");
            Assert.Equal((2011011000L, 20110110001L, 1), (leave["roomId"].ToLong(), leave["tableId"].ToLong(), leave["seatId"].ToInt32()));
        }

        // The round result fills the result proxy; the own result is found by user id.
        [Fact]
        public void RoundResultFillsTheOwnResult()
        {
            new round_resultSvrCmd().Execute(Booted.Reply("""
                {"cmd":"round_result","result":{"playMode":"xuezhan","gameId":201,"roomId":2011011000,"tableId":1,"gameFlow":true,"timestamp":1767225600,"create_final":0,"recordUrl":"",
                 "infos":[{"userId":20002,"seatId":2,"totalFan":0,"totalRankScore":0,"totalScore":-800,"bankrupt":false,"tilesInfo":{"tiles":[2,3],"gang":[],"chi":[],"peng":[],"tile":[]}},
                          {"userId":10001,"seatId":1,"totalFan":8,"totalRankScore":0,"totalScore":800,"bankrupt":false,"patternInfo":["清一色"],
                           "tilesInfo":{"tiles":[1,1,2,3],"gang":[],"chi":[],"peng":[[5,5,5]],"tile":[1]}}]}}
                """));
            var own = results.GetSelfResultInfo;
            Assert.Equal((8, 800, 1), (own.totalFan, own.totalScore, own.localSeatId));
            Assert.Equal(new[] { 5, 5, 5 }, own.peng[0].pattern);
            Assert.True(results.GetResultData.isRoundResultShow);
        }

        // Ending the table game clears the seat and the shown result.
        [Fact]
        public void EndTableGameClearsTheSeatAndTheResult()
        {
            rooms.GetData.locData.roomId = 2011011000;
            results.GetResultData.isRoundResultShow = true;
            ApplicationFacade.Instance.SendNotification("EndTableGame");
            Assert.Equal(-1, rooms.GetData.locData.roomId);
            Assert.False(results.GetResultData.isRoundResultShow);
        }

        // A double-score card is used through game5.
        [Fact]
        public void DoubleCardIsUsedThroughGame5()
        {
            using var server = Session();
            ApplicationFacade.Instance.SendNotification("SendShuangbeiBoapei", 1);
            Assert.Equal(1, server.NextOf("game5", "use_win_lose_item")["win"].ToInt32());
        }

        // The haidilaoyue info marks the mini-game for after the round.
        [Fact]
        public void HaiDiLaoYueInfoMarksTheMiniGame()
        {
            new HaiDiLaoYueSvrCmd().Execute(Booted.Reply("""{"cmd":"haidilaoyue","result":{"action":"hdlyInfo","consumeCnt":1,"remainCnt":3,"maxFanCoin":5000,"canTouch":1,"maxFanTile":[5,8]}}"""));
            Assert.True(Table.showHaiDiLaoYue);
            Assert.Equal((5000, 3, true), (Table.hdlyData.coin, Table.hdlyData.left, Table.hdlyData.canTouch));
        }

        // A score change is turned to the own seat first.
        [Fact]
        public void ScoreChangeStartsAtTheOwnSeat()
        {
            new scoreSvrCmd().Execute(Booted.Reply("""{"cmd":"score","result":{"delta":[0,300,-100,-200],"tableCoin":[1000,1300,900,800],"scoreChangeReason2":"hu_score"}}"""));
            Assert.Equal(new long[] { 300, -100, -200, 0 }, Table.flyScoreData.deltaScores);
            Assert.Equal(new long[] { 1300, 900, 800, 1000 }, Table.tableCoins);
        }
    }
}

using LGui;

namespace Game.Tests
{
    // The screens after a round (end screens, double and no-loss offers, haidilaoyue), opened from the
    // round's server messages as their commands get them. The 3D table (Game scene) is not there: the steps it
    // would finish for the win and score-log messages are dropped, as the table's end drops them.
    [Collection("Program")]
    public class TableScreensBTests : IDisposable
    {
        readonly GameTableProxy table = new GameTableProxy();
        readonly RoomData room = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
        readonly RoleData role = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>().GetData;
        readonly GameTypeData hallType;
        readonly long hallRoom;
        readonly UserDetailInfo hallInfo;
        readonly ServerSide server = ServerSide.LoggedIn();

        // The own seat (1) taken, as table_info leaves it (with its laizi list).
        public TableScreensBTests()
        {
            (hallType, hallRoom, hallInfo) = (room.gameTypeData, room.selectRoomId, role.userDetailInfo);
            ApplicationFacade.Instance.RegisterProxy(table);
            ApplicationFacade.Instance.RegisterProxy(new RoundResultProxy());
            table.GetGameTableData.selfSeatId = 1;
            table.GetGameTableData.Laizi = new List<int>();
        }

        public void Dispose()
        {
            foreach (var ui in new[] { UIGameEndUI.Name, UICommonGameEndUI.Name, UIErrenGameEndUI.Name, UI2v2GameEndUI.Name, UILiujuGameEndUI.Name,
                                       UIFenXiang.Name, UIDoublePanel.Name, UIFanbenPanel.Name, UIHaiDiLaoYue.Name })
                UIManager.DestroyUI(ui);
            ApplicationFacade.Instance.RemoveProxy(GameTableProxy.NAME);
            ApplicationFacade.Instance.RemoveProxy(RoundResultProxy.NAME);
            (room.gameTypeData, room.selectRoomId, role.userDetailInfo) = (hallType, hallRoom, hallInfo);
            Singleton<TransMgr>.instance.Dispose();
            Timer.CancelAllRegisteredTimers();
            server.Dispose();
        }

        // A table of this mode with these seats taken (the own one is 1), its players in the classic avatar.
        void Seats(string mode, params int[] seats)
        {
            room.gameTypeData = GameConstDataMgr.gameTypeDic[mode];
            foreach (int s in seats)
                table.AddPlayer(s, new PlayerData { userId = s == 1 ? 10001 : 20000 + s, seatId = s, name = "Player" + s, pic = "", standup_tiles = new List<int>(),
                                                    avatar = new List<BagDetail> { new BagDetail { itemKindId = 5001 } } });
        }

        // A table message as its SvrCmd gets it; the steps it leaves for the 3D table are dropped.
        static void Table(ICommand cmd, string json)
        {
            cmd.Execute(Booted.Reply(json));
            Singleton<TransMgr>.instance.Dispose();
        }

        // The played games as game_info leaves them (the first ten games get the plain end screen only).
        void Played(int games) => role.userDetailInfo = new UserDetailInfo { totalGameCnt = games };

        // The double and no-loss uses left today, as the server answers hall_activity's query.
        static void Remaining(int doubles, int noLoss) => new hall_activitySvrCmd().Execute(Booted.Reply(
            "{\"cmd\":\"hall_activity\",\"result\":{\"action\":\"query_win_lose_use\",\"result\":{\"win_double_count_cfg\":3,\"win_double_count\":" + (3 - doubles)
            + ",\"lose_returnBack_count_cfg\":3,\"lose_returnBack_count\":" + (3 - noLoss) + ",\"payToday\":false}}}"));

        static void RoundResult(string mode, long roomId, params string[] infos) => new round_resultSvrCmd().Execute(Booted.Reply(
            "{\"cmd\":\"round_result\",\"result\":{\"playMode\":\"" + mode + "\",\"gameId\":201,\"roomId\":" + roomId
            + ",\"tableId\":1,\"gameFlow\":true,\"timestamp\":1767225600,\"create_final\":0,\"recordUrl\":\"\",\"infos\":[" + string.Join(",", infos) + "]}}"));

        // One seat's result; the own seat's user is 10001, the others 2000x.
        static string Info(int seat, int fan, int score, string more = "") =>
            "{\"userId\":" + (seat == 1 ? 10001 : 20000 + seat) + ",\"seatId\":" + seat + ",\"totalFan\":" + fan + ",\"totalRankScore\":0,\"totalScore\":" + score
            + ",\"bankrupt\":false" + more + ",\"tilesInfo\":{\"tiles\":[1,1,2,3],\"gang\":[],\"chi\":[],\"peng\":[[5,5,5]],\"tile\":[1]}}";

        // The screen of this name once it is open.
        static BaseUI Shown(string name)
        {
            Booted.Frames(() => UIManager.GetInAcitveUIList(name) != null);
            return UIManager.GetInAcitveUIList(name);
        }
        static bool Open(string name) => UIManager.GetInAcitveUIList(name) != null;

        static LGuiRootMgr[] Views(BaseUI ui, string name) => ui.GetComponentsInChildren<LGuiRootMgr>(true).Where(m => m.name == name).ToArray();
        static string Num(LGuiRootMgr view, string name) => (view.Get(name) as LGuiImageNum).Text;
        static string Txt(LGuiRootMgr view, string name) => (view.Get(name) as LGuiText).Text;
        static void Tap(LGuiBase button) => button.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));

        // With the laizi switch: a won round in a red-dragon laizi room shows the own score, the pattern and
        // the score log, the loser's card, and the laizi switch, which turns laizi off when tapped.
        [Fact]
        public void WinScreenShowsTheScoresAndTheLaiziSwitch()
        {
            Seats("xueliuhongzhong", 1, 2);
            room.selectRoomId = 2162011000;
            Table(new detailInfoSvrCmd(), """{"cmd":"detailInfo","result":{"totalScore":800,"detailDescList":[["自摸","8倍",800,"三家"]]}}""");
            RoundResult("xueliuhongzhong", 2162011000, Info(1, 8, 800, ",\"patternInfo\":[\"清一色\"]"), Info(2, -8, -800));
            var ui = Shown(UIGameEndUI.Name);
            var view = Views(ui, "JiesuanNew_shengli")[0];
            Booted.Frames(() => Num(view, "shenglishuzi") == "+800");
            var loser = Views(ui, "Card_Other_New")[0];
            var log = Views(ui, "M_Score_xiangqing_sl")[0];
            Assert.Equal(("清一色", "-800", "Player2"), (Num(view, "Tittle"), Num(loser, "Svore_other_Tx"), Txt(loser, "Tx_name")));
            Assert.Equal(("自摸", "+800"), (Txt(log, "Tx_Score1"), Num(log, "Tx_Score3")));
            var laizi = Views(ui, "M_laizi_iconbox")[0];
            Assert.True(laizi.gameObject.activeInHierarchy && view.Get("laizi_libao").gameObject.activeSelf);
            Tap(laizi.Get("laizi_bg"));
            Assert.False(ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>().GetData.IsUseLaizi);
            // Its arrow follows the switch.
            Assert.False(laizi.Get("laizi_s").gameObject.activeSelf);
        }

        // Other modes: the four-seat screen lists each seat's row and the winner's hand and fans from the win message.
        [Fact]
        public void FourSeatScreenShowsEachSeatsRow()
        {
            Seats("jipinghu", 0, 1, 2, 3);
            Table(new guangdong_winSvrCmd(), """
                {"cmd":"win","result":{"seatId":1,"userId":10001,"winMode":1,"tile":9,"lastSeatId":2,"win_seatIds":[1],"loose_seatIds":[2],
                 "tilesInfo":{"tiles":[1,1,2,3,4,5,6,7,8,9,9,9,9],"gang":[],"chi":[],"peng":[],"win_tiles":[9]},
                 "newFanPattern":[["清一色",4,0],["杠上花",2,1]],"huSimpleDesc":[["吃胡 清一色","8倍"]]}}
                """);
            RoundResult("jipinghu", 2031011000, Info(1, 8, 800), Info(2, -8, -800), Info(0, 0, 0), Info(3, 0, 0));
            var ui = Shown(UICommonGameEndUI.Name);
            var view = Views(ui, "EndNew_SiRen")[0];
            var won = Views(ui, "M_End_Siren_Win")[0];
            var lost = Views(ui, "M_End_Siren_Lose")[0];
            Assert.Equal("本家吃胡  清一色 共8倍", Txt(view, "Title"));
            Assert.Equal(("Player1", "+800", "共赢8倍"), (Txt(won, "Player_01_name"), Num(won, "ScoreResult_01_Num"), Txt(won, "BeiResult")));
            Assert.Equal(("下家", "-800"), (Txt(lost, "01_text"), Num(lost, "ScoreResult_01_Num")));
            Assert.Equal("吃胡 清一色", Txt(Views(ui, "M_Score_xiangqing_sl_short")[0], "Tx_Score1"));
        }

        // Huaibei: a win message without its detail still counts the win, and the round's end screen opens.
        [Fact]
        public void HuaibeiWinWithoutDetailStillEndsTheRound()
        {
            Seats("huaibei", 0, 1, 2, 3);
            Table(new huaibei_winSvrCmd(), """
                {"cmd":"win","result":{"seatId":1,"userId":10001,"winMode":2,"tile":9,"lastSeatId":1,"win_seatIds":[1],"loose_seatIds":[0,2,3],
                 "tilesInfo":{"tiles":[1,1,2,3,4,5,6,7,8,9,9,9,9],"gang":[],"chi":[],"peng":[],"win_tiles":[9]}}}
                """);
            Assert.Equal(new[] { 1 }, table.GetGameTableData.tableWinData.winSeats);
            RoundResult("huaibei", 2081011000, Info(1, 6, 600), Info(0, -2, -200), Info(2, -2, -200), Info(3, -2, -200));
            var won = Views(Shown(UICommonGameEndUI.Name), "M_End_Siren_Win")[0];
            Assert.Equal(("Player1", "+600"), (Txt(won, "Player_01_name"), Num(won, "ScoreResult_01_Num")));
        }

        // Two players: the lost round shows the winner's fans, the own loss and the opponent's card.
        [Fact]
        public void TwoPlayerLossShowsBothHalves()
        {
            Seats("erren", 1, 3);
            Table(new erren_winSvrCmd(), """
                {"cmd":"win","result":{"seatId":3,"userId":20003,"winMode":1,"tile":9,"lastSeatId":1,"tilesInfo":{"tiles":[1,1,2,3,4,5,6,7,8,9,9,9,9],"gang":[],"chi":[],"peng":[],"win_tiles":[9]},
                 "detail":{"patterns":[["清一色",4],["自摸",2]],"multi":[["过胡",2]]}}}
                """);
            RoundResult("erren", 2021011000, Info(1, -12, -1200), Info(3, 12, 1200));
            var ui = Shown(UIErrenGameEndUI.Name);
            var view = Views(ui, "JiesuanNew_shibai_Erren")[0];
            var winner = Views(ui, "Card_Other_New")[0];
            Booted.Frames(() => Num(view, "shenglishuzi") == "-1200");
            Assert.Equal(("对家吃胡  清一色 共12倍", "你输了"), (Txt(view, "Title"), Num(view, "Tittle_lose")));
            Assert.Equal(("对家", "+1200"), (Txt(winner, "text"), Num(winner, "Svore_other_Tx")));
            Assert.Equal("对家吃胡", Txt(Views(ui, "M_Score_xiangqing_shibai")[0], "Tx_Score1"));
        }

        // 2v2: the screen shows the team total and each player's coins on the team cards.
        [Fact]
        public void TwoVsTwoScreenShowsTheTeamsAndTheirCards()
        {
            Seats("xueliu2v2_room", 0, 1, 2, 3);
            Table(new detailInfoSvrCmd(), """{"cmd":"detailInfo","result":{"totalScore":400,"detailDescList":[["自摸","4倍",400,"三家"]]}}""");
            string Player(int seat, int fan, int coin) => Info(seat, fan, 0, ",\"total2v2DeltaCoin\":" + coin + ",\"isMaxScoreWinner\":0,\"detailDescList\":[],\"patternInfo\":[]");
            new xueliu2v2_round_resultSvrCmd().Execute(Booted.Reply(
                "{\"cmd\":\"round_result\",\"result\":{\"playMode\":\"xueliu\",\"gameId\":201,\"roomId\":2013011000,\"tableId\":1,\"gameFlow\":true,\"timestamp\":1767225600,\"create_final\":0,\"recordUrl\":\"\",\"infos\":["
                + string.Join(",", Player(1, 4, 400), Player(2, -3, -300), Player(3, 2, 200), Player(0, -3, -300)) + "]}}"));
            var ui = Shown(UI2v2GameEndUI.Name);
            var view = Views(ui, "EndNew_2v2")[0];
            var won = Views(ui, "M_2v2_Card_shengliNew");
            Assert.Equal(("队伍总分+6", "+600"), (Txt(view, "Tx_zongfen"), Txt(view, "Tx_fen")));
            Assert.Equal(("本家", "+400", "队友", "+200"), (Txt(won[0], "Tx_name"), Num(won[0], "Svore_other_Tx"), Txt(won[1], "Tx_name"), Num(won[1], "Svore_other_Tx")));
            Assert.Equal("-300", Num(Views(ui, "M_2v2_Card_shibaiNew")[0], "Svore_other_Tx"));
        }

        // A draw: a round with no win message opens the draw screen, whose back button closes it.
        [Fact]
        public void DrawnRoundShowsTheDrawScreen()
        {
            Seats("jipinghu", 1, 2);
            RoundResult("jipinghu", 2031011000, Info(1, 0, 0), Info(2, 0, 0));
            var view = Views(Shown(UILiujuGameEndUI.Name), "End_Liuju")[0];
            Assert.NotNull(view.Get("Liuju"));
            Tap(view.Get("btn_back"));
            Assert.False(Open(UILiujuGameEndUI.Name));
        }

        // A big win after ten games: the share screen shows the pattern, the score and the score log.
        [Fact]
        public void BigWinShowsTheShareScreen()
        {
            Seats("xuezhan", 1, 2);
            Played(12);
            Remaining(0, 3);
            Table(new detailInfoSvrCmd(), """{"cmd":"detailInfo","result":{"totalScore":8800,"detailDescList":[["十八罗汉","88倍",8800,"三家"]]}}""");
            RoundResult("xuezhan", 2011011000, Info(1, 88, 8800, ",\"daHuFan\":88,\"patternInfo\":[\"十八罗汉\"]"), Info(2, -88, -8800));
            var ui = Shown(UIFenXiang.Name);
            var view = Views(ui, "End_Dahu")[0];
            Assert.Equal(("十八罗汉", "+8800"), (Num(view, "DahuimageText"), Num(view, "Score_Me_Tx")));
            Assert.Equal("+8800", Txt(Views(ui, "M_Score_Me")[0], "Tx_Score3"));
        }

        // A win with doubles left offers the double panel with the won coins and the uses left; the double
        // card goes to game5 and its answer closes the panel.
        [Fact]
        public void WonRoundOffersToDoubleTheWin()
        {
            Seats("xuezhan", 1, 2);
            Played(12);
            Remaining(3, 3);
            RoundResult("xuezhan", 2011021000, Info(1, 8, 800), Info(2, -8, -800));
            var ui = Shown(UIDoublePanel.Name);
            var view = Views(ui, "M_MoreCoin")[0];
            Assert.Equal(("800", "双倍卡加倍"), (Num(view, "win_coin"), Num(view, "Tx_DoubleCard")));
            Assert.False(Views(ui, "ShuangbeiUI ")[0].gameObject.activeSelf);
            server.NextOf("hall_activity", "query_win_lose_use");
            server.Send("""{"cmd":"hall_activity","result":{"action":"query_win_lose_use","result":{"win_double_count_cfg":3,"win_double_count":1,"lose_returnBack_count_cfg":3,"lose_returnBack_count":0,"payToday":false}}}""");
            Booted.Frames(() => Txt(view, "Tx_RemainToday") == "今日剩余2次");
            Tap(view.Get("btn_DoubleCard"));
            Assert.Equal(1, server.NextOf("game5", "use_win_lose_item")["win"].ToInt32());
            server.Send("""{"cmd":"game5","result":{"deltaChip":800,"itemId":"item:4513","useMaxCoin":false}}""");
            Booted.Frames(() => !Open(UIDoublePanel.Name));
        }

        // A loss with a no-loss offer waiting (from coin_buy_info) shows both packs; declining goes on to the end screen.
        [Fact]
        public void LossWithANoLossOfferShowsThePacks()
        {
            Seats("xuezhan", 1, 2);
            Played(12);
            Remaining(3, 3);
            Table(new detailInfoSvrCmd(), """{"cmd":"detailInfo","result":{"totalScore":-800,"detailDescList":[["点炮","8倍",-800,"下家"]]}}""");
            ApplicationFacade.Instance.SendNotification("ChargeCommand", JsonMapper.ToObject("""{"buyType":"avoidlose","buyCoin":180000,"plusCoin":90000,"diamondProduceId":"TY9999D0006022"}"""), "ShowNoLoss");
            RoundResult("xuezhan", 2011011000, Info(1, -8, -800), Info(2, 8, 800));
            var view = Views(Shown(UIFanbenPanel.Name), "Fanbenlibao")[0];
            Assert.Equal(("18万+9万", "18元购买"), (Num(view, "Libao_text_1"), Num(view, "Tx_btn_2")));
            Assert.Equal(("6万+2万", "6元购买"), (Num(view, "Libao_text_2"), Num(view, "Tx_btn_1")));
            Tap(view.Get("btn_Close"));
            var end = Views(Shown(UIGameEndUI.Name), "JiesuanNew_shibai")[0];
            Booted.Frames(() => Num(end, "shenglishuzi") == "-800");
            Assert.False(Open(UIFanbenPanel.Name));
        }

        // After a round with haidilaoyue info the mini-game shows the cards left, the top prize and the cost;
        // its card icon opens the card shop with the store's haidilaoyue cards.
        [Fact]
        public void HaiDiLaoYueShowsItsInfoAndItsShop()
        {
            Seats("xuezhan", 1, 2);
            Played(12);
            var store = ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreProxy>().GetData.storeItemDatas;
            // The haidilaoyue card pack as store5's item tab picks it from Config/StoreConfig.
            store["TY9999D0006077"] = GameConstDataMgr.storeConfig.storeItemDatas["TY9999D0006077"];
            try
            {
                new HaiDiLaoYueSvrCmd().Execute(Booted.Reply("""{"cmd":"haidilaoyue","result":{"action":"hdlyInfo","consumeCnt":1,"remainCnt":3,"maxFanCoin":5000,"canTouch":1,"maxFanTile":[5,8]}}"""));
                RoundResult("xuezhan", 2011011000, Info(1, 8, 800), Info(2, -8, -800));
                var ui = Shown(UIHaiDiLaoYue.Name);
                var view = Views(ui, "Haidilaoyue")[0];
                Assert.Equal(("3", "5000", "1"), (Txt(view, "icon_shuzi_1"), Txt(view, "icon_shuzi_2"), Txt(view, "text_shuzi")));
                var shop = Views(ui, "haidilaoyue_get")[0];
                Assert.False(shop.gameObject.activeSelf);
                Tap(view.Get("icon_di_1"));
                var pack = Views(ui, "haidilaoyue_Common")[0];
                Assert.True(shop.gameObject.activeSelf);
                Assert.Equal(("捞月券x5", "30"), (Txt(pack, "Title"), Num(pack, "Tx_Get")));
            }
            finally { store.Remove("TY9999D0006077"); }
        }
    }
}

using LGui;
using UnityEngine.EventSystems;

namespace Game.Tests
{
    // The table's 2D screens (Playing_Common, M_Game_PopUp and the views their modules create)
    // opened by the table's messages, or by the notification a message queues where the queue first waits on the
    // 3D table of the Game scene (not written).
    [Collection("Program")]
    public class TableScreensATests : IDisposable
    {
        readonly RoomProxy rooms = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        readonly GameTypeData hallType;
        readonly List<string> thrown = new List<string>();
        readonly ServerSide server;
        GameTableProxy table;

        public TableScreensATests()
        {
            hallType = rooms.GetData.gameTypeData;
            Application.logMessageReceived += Heard;
            server = ServerSide.LoggedIn();
            // As the hall leaves them: the played games and the treasure bowl the table's entry button reads.
            ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>().GetData.playGameCount = new PlayGameCountData();
            ApplicationFacade.Instance.RetrieveProxyAndRegister<JuBaoPenProxy>();
        }

        void Heard(string text, string stack, LogType type)
        {
            if (type == LogType.Exception || text.Contains("Exception:")) thrown.Add(text);
        }

        public void Dispose()
        {
            // The table's end as the Game scene's exit runs it (EndTableGame resets every screen).
            try { new SceneGame().ExitScene(new SceneSession()); }
            finally
            {
                rooms.GetData.gameTypeData = hallType;
                Singleton<TransMgr>.instance.Dispose();
                Timer.CancelAllRegisteredTimers();
                Application.logMessageReceived -= Heard;
                server.Dispose();
            }
            Assert.Empty(thrown);
        }

        // The table's 2D screens as SceneGame.EnterScene builds them, less the 3D table: the hand and tile pools,
        // the table proxy, EnterGameTable; then the seat held and the seated players (the own seat is 1), as
        // quick_start and table_info leave them.
        void Enter(string mode, params string[] names)
        {
            rooms.GetData.gameTypeData = GameConstDataMgr.gameTypeDic[mode];
            var loc = rooms.GetData.locData;
            (loc.gameId, loc.roomId, loc.tableId, loc.seatId) = (201, 2011011000, 20110110001, 1);
            Singleton<HandResManager>.instance.CreateHandRes();
            Singleton<MJResMgr>.instance.CreateMJRes();
            table = new GameTableProxy();
            ApplicationFacade.Instance.RegisterProxy(table);
            table.GetGameTableData.selfSeatId = 1;
            ApplicationFacade.Instance.SendNotification("EnterGameTable");
            for (int i = 0; i < names.Length; i++)
            {
                int seat = (i + 1) % 4;
                table.AddPlayer(seat, new PlayerData { userId = i == 0 ? 10001 : 20000 + seat, seatId = seat, name = names[i], pic = "", tableCoin = 5000, standup_tiles = new List<int>() });
            }
            Assert.Empty(thrown);
        }

        static T Screen<T>() where T : Component => UIManager.GetUI<GameUIPanel>().GetComponentInChildren<T>(true) ?? UIManager.GetUI<UIGamePopPanel>().GetComponentInChildren<T>(true);
        static LGuiRootMgr View(string name) =>
            UIManager.GetUI<GameUIPanel>().GetComponentsInChildren<LGuiRootMgr>(true).Concat(UIManager.GetUI<UIGamePopPanel>().GetComponentsInChildren<LGuiRootMgr>(true)).Last(m => m.name == name);
        static string Text(LGuiRootMgr view, string name) => (view.Get(name) as LGuiText).Text;
        static bool Shown(LGuiRootMgr view, string name) => view.Get(name).gameObject.activeInHierarchy;
        static void Click(LGuiRootMgr view, string name) => view.Get(name).OnPointerClick(new PointerEventData(EventSystem.current));

        // Item 1: the swap-three choice shows its hint and the countdown, greys while fewer than three tiles are
        // picked, and the round result resets it (hidden, confirm button live again).
        [Fact]
        public void SwapChoiceShowsTheCountdownAndTheRoundResultResetsIt()
        {
            Enter("xuezhan", "Guest10001", "B", "C", "D");
            var playing = View("Playing_Common");
            // Queued by table_call ask_huanPai after the 3D table's countdown, which sends the time left.
            ApplicationFacade.Instance.SendNotification("ShowUserChoice");
            ApplicationFacade.Instance.SendNotification("SyncChooseTime", 12);
            ApplicationFacade.Instance.SendNotification("RefreshBtnChooiceStatus", false);
            Assert.True(Shown(playing, "Playing_Choice"));
            Assert.Equal(("同花色", "确 定 (12)"), (Text(playing, "Tx_Choice2"), Text(playing, "Tx_Confirm")));
            var outline = playing.Get("Tx_Confirm").GetComponent<UnityEngine.UI.Outline>();
            Assert.Equal(new Color(0.5803922f, 0.5803922f, 0.5803922f), outline.effectColor);
            new round_resultSvrCmd().Execute(Booted.Reply("""
                {"cmd":"round_result","result":{"playMode":"xuezhan","gameId":201,"roomId":2011011000,"tableId":1,"gameFlow":true,"timestamp":1767225600,"create_final":0,"recordUrl":"",
                 "infos":[{"userId":10001,"seatId":1,"totalFan":2,"totalRankScore":0,"totalScore":800,"bankrupt":false,"tilesInfo":{"tiles":[1,1],"gang":[],"chi":[],"peng":[],"tile":[1]}}]}}
                """));
            Assert.False(Shown(playing, "Playing_Choice"));
            Assert.Equal(new Color(0.6784314f, 0.33333334f, 0.09411765f), outline.effectColor);
        }

        // Item 2: detailInfo keeps the score log; the log button lists each detail and shows the total.
        [Fact]
        public void ScoreLogListsTheDetailInfoRows()
        {
            Enter("xuezhan", "Guest10001", "B", "C", "D");
            new detailInfoSvrCmd().Execute(Booted.Reply("""{"cmd":"detailInfo","result":{"totalScore":300,"detailDescList":[["自摸","-2","400","三家"],["点炮","1","-100","下家"]]}}"""));
            Click(View("Playing_Common"), "btn_Data");
            var rows = View("M_Game_PopUp").Get("VContent").GetComponentsInChildren<LGuiRootMgr>();
            Assert.Equal(new[] { ("自摸", "2", "+400", "三家"), ("点炮", "1", "-100", "下家") },
                rows.Select(r => (Text(r, "Tx_List1"), Text(r, "Tx_List2"), Text(r, "Tx_List3"), Text(r, "Tx_List4"))));
            Assert.Equal("+300", Screen<UILiuShuiPanel>().imageText.GetComponent<LGuiImageNum>().Text);
        }

        // Item 2: the own seat's set_trustee shows the trustee bar; its button asks the server to end auto-play.
        [Fact]
        public void TrusteeBarShowsAndItsButtonEndsAutoPlay()
        {
            Enter("xuezhan", "Guest10001", "B", "C", "D");
            new set_trusteeSvrCmd().Execute(Booted.Reply("""{"cmd":"set_trustee","result":{"seatId":1}}"""));
            var pop = View("M_Game_PopUp");
            Host.Frame(1 / 60f);
            Assert.True(Shown(pop, "M_Playing_Auto_off"));
            Click(pop, "btn_Auto_off");
            var remove = server.NextOf("table_call", "remove_trustee");
            Assert.Equal((20110110001L, 1), (remove["tableId"].ToLong(), remove["seatId"].ToInt32()));
        }

        // Item 3 (tuidaohu): the piao choice shows its four buttons; the one clicked sends its score and hides it.
        [Fact]
        public void PiaoChoiceSendsTheClickedScore()
        {
            Enter("beifangtuidaohu", "Guest10001", "B", "C", "D");
            var playing = View("Playing_Common");
            // Queued by Tuidaohu table_call piao_score_cfg after the 3D table's countdown.
            ApplicationFacade.Instance.SendNotification("ShowPiaoChoosePanel");
            ApplicationFacade.Instance.SendNotification("SetPiaoScoreConfig", new List<int> { 0, 1, 3, 5 });
            Assert.True(Shown(playing, "Playing_Dapiao"));
            Click(playing, "beishu_3");
            Assert.Equal(3, server.NextOf("table_call", "piao")["score"].ToInt32());
            Assert.False(Shown(playing, "Playing_Dapiao"));
        }

        // Item 3 (huaibei): the la/pao/zuo choice shows the configured bets and sends the chosen ones; each
        // seat's head then shows its bets.
        [Fact]
        public void LaPaoZuoChoiceShowsTheBetsAndTheHeadsShowEachSeats()
        {
            Enter("huaibei", "Guest10001", "B", "C", "D");
            // Queued by huaibei_table_call zuo_la_pao_cfg behind the 3D table's delayed step.
            ApplicationFacade.Instance.SendNotification("ShowLaPaoPanel", new ShowLaZuoPaoData
            {
                time = 10,
                config = new LaPaoZuoConfigData { defLa = 0, defPao = 1, laList = new List<int> { 0, 1, 2 }, paoList = new List<int> { 0, 1, 2 }, zuoList = new List<int> { 0, 1, 2 } },
            });
            var choice = View("M_Tips_Lapaozuo");
            Assert.Equal(("不拉", "拉2倍", "跑1倍", "确定10"), (Text(choice, "La_00"), Text(choice, "La_02"), Text(choice, "Pao_01"), (choice.Get("Tx_yes") as LGuiImageNum).Text));
            Assert.True(Shown(choice, "Pao_yes01"));
            Click(choice, "Choose02");
            Click(choice, "btn_Yes");
            var bet = server.NextOf("table_call", "zuo_la_pao");
            Assert.Equal((2, 1, 0), (bet["la"].ToInt32(), bet["pao"].ToInt32(), bet["zuo"].ToInt32()));
            Assert.False(Shown(choice, choice.name));
            // Queued by zuo_la_pao_scores: seat 1 la 2 and pao 1, seat 2 zuo 1.
            ApplicationFacade.Instance.SendNotification("ShowUserLaPaoZuoIcon", new LaPaoZuoData { dataDict = new Dictionary<int, LaPaoZuoItemData>
            {
                [1] = new LaPaoZuoItemData { laCount = 2, paoCount = 1 },
                [2] = new LaPaoZuoItemData { zuoCount = 1 },
            } });
            var heads = UIManager.GetUI<GameUIPanel>().GetComponentsInChildren<LGuiRootMgr>(true).Where(m => m.name == "playing_Headicon").ToArray();
            var own = heads.Single(h => h.transform.parent.name == "BottomLeft");
            var right = heads.Single(h => h.transform.parent.name == "CenterRight");
            Assert.Equal((true, true, true, false, false), (Shown(own, "La01"), Shown(own, "La02"), Shown(own, "Pao01"), Shown(own, "Pao02"), Shown(own, "Zuo")));
            Assert.Equal((false, false, true), (Shown(right, "La"), Shown(right, "Pao"), Shown(right, "Zuo02")));
        }

        // Item 3 (guiyang): the chicken result shows each seat's card with its chickens; a seat without any says so.
        [Fact]
        public void ChickenResultShowsEachSeatsChickens()
        {
            Enter("guiyang", "Guest10001", "B", "C", "D");
            FanChickenData Seat(int seat, params FanChickenResultData[] chickens) => new FanChickenData { localSeatId = seat, chickenJiaoZuiType = 1, fanChickenResultData = chickens.ToList(), fanPaiJiTiles = new List<int> { 11 } };
            // Queued by the guiyang round_result after the 3D hand has thrown the flipped tile.
            ApplicationFacade.Instance.SendNotification("ShowZhuoJiAnim", new ZhuoJiResultData { fanJiDatas = new List<FanChickenData>
            {
                Seat(1, new FanChickenResultData { chickenName = "幺鸡", chickenTile = 11, count = 2 }, new FanChickenResultData { chickenName = "冲锋鸡(责任)", chickenTile = 11, count = 1 }),
                Seat(2), Seat(3), Seat(4),
            } });
            var cards = View("M_Guiyangzhuoji_jiesuan1").Get("jiesuanzhuoji").transform;
            Booted.Frames(() => cards.childCount == 4);
            var own = cards.GetChild(0).GetComponent<LGuiRootMgr>();
            var chickens = own.Get("majiangpai").GetComponentsInChildren<LGuiRootMgr>();
            Assert.Equal(new[] { ("Rule11", "幺鸡X2", false), ("Rule11", "冲锋鸡X1", true) },
                chickens.Select(c => ((c.Get("Mjpai") as LGuiImage).ImageName, Text(c, "Mj_text"), Shown(c, "Mj_text_02"))));
            Assert.Equal((false, true), (Shown(own, "text_wujipai"), Shown(cards.GetChild(1).GetComponent<LGuiRootMgr>(), "text_wujipai")));
        }

        // Item 4: the 2v2 swap choice shows the countdown, both teammates' recommended tiles, and the teammate's
        // confirmed tiles from pre_huanPai; the player's own pre_huanPai leaves the teammate's loading text.
        [Fact]
        public void TwoVsTwoChoiceShowsBothTeammatesTiles()
        {
            Enter("xueliu2v2_room", "Guest10001", "B", "Mate", "D");
            ApplicationFacade.Instance.SendNotification("ShowUserChoice");
            ApplicationFacade.Instance.SendNotification("SyncChooseTime", 12);
            ApplicationFacade.Instance.SendNotification("RefreshUserRecommendChoiceInfo", new UserChoiceRecommendTiles { selfHszTiles = new List<int> { 1, 2, 3 }, friendHszTiles = new List<int> { 21, 22, 23 } });
            var choice = View("M_playing_2v2xuanpai");
            Assert.True(Shown(choice, choice.name));
            Assert.Equal(("队友正在选牌中(12)", "确定（12）"), (Text(choice, "Tx_Loding_1"), (choice.Get("Tx_queding") as LGuiImageNum).Text));
            // The player's own confirmed tiles first: the teammate has still not chosen.
            new xueliu2v2_table_callSvrCmd().Execute(Booted.Reply("""{"cmd":"table_call","result":{"action":"pre_huanPai","seatId":1,"tiles":[1,2,3],"confirm":1}}"""));
            Assert.Equal("队友正在选牌中(12)", Text(choice, "Tx_Loding_1"));
            new xueliu2v2_table_callSvrCmd().Execute(Booted.Reply("""{"cmd":"table_call","result":{"action":"pre_huanPai","seatId":3,"tiles":[25,26,27],"confirm":1}}"""));
            string Tile(string name) => (choice.Get(name) as LGuiImage).ImageName;
            Assert.Equal(("Rule25", "Rule27", "Rule1", "Rule3"), (Tile("pai1_1"), Tile("pai1_3"), Tile("pai1_4"), Tile("pai1_6")));
            Assert.Equal(("队友已选定(12)", true), (Text(choice, "Tx_Loding_1"), Shown(choice, "xuanding")));
        }

        // Items 2 and 4: the 2v2 table chat (under M_Game_PopUp's root) opens from the chat button with the emotes,
        // the quick phrases and the team's chat from the 2v2 room; a phrase goes to the table.
        [Fact]
        public void TwoVsTwoChatListsPhrasesAndTheTeamsChat()
        {
            rooms.GetData.chatLocalHistory.chatList.Add(new Room2v2ChatData { speakerName = "Mate", chat = "等我" });
            Enter("xueliu2v2_room", "Guest10001", "B", "Mate", "D");
            Click(View("Playing_Common"), "btn_Chat");
            var chat = View("M_Chat_2v2");
            Assert.True(Shown(chat, chat.name));
            string[] Rows(string content) => chat.Get(content).GetComponentsInChildren<LGuiRootMgr>(true).Select(r => Text(r, "Tx_Word")).ToArray();
            Assert.Equal(12, chat.Get("VContent_2_1").transform.childCount);
            Assert.Equal(("快点啊，我等的花都谢啦", 15), (Rows("VContent_1")[0], Rows("VContent_1").Length));
            Assert.Equal(new[] { "Mate:等我" }, Rows("VContent_2_2"));
            chat.Get("VContent_1").GetComponentsInChildren<LGuiRootMgr>(true)[0].GetComponent<LGuiBase>().OnPointerClick(new PointerEventData(EventSystem.current));
            Assert.Equal("16", server.NextOf("table_chat", null)["msg"].ToString());
            Assert.False(Shown(chat, chat.name));
            rooms.GetData.chatLocalHistory.chatList.Clear();
        }

        // Jipinghu: guo_hu shows the seat's pass-hu count on its head, and the won round's horse
        // result (queued by game_over behind the 3D table's steps, from the win message's horseResult) lays out each
        // seat's horse tiles in its row.
        [Fact]
        public void PassHuCountAndEachSeatsHorseTilesShow()
        {
            Enter("jipinghu", "Guest10001", "B", "C", "D");
            new guo_huSvrCmd().Execute(Booted.Reply("""{"cmd":"guo_hu","result":{"guo_hu_seatId":2,"guo_hu_count":2,"max_guo_hu_count":3,"rate_cfg":2}}"""));
            // The 3D table's step ahead of it, done at once as its zero delay is.
            Singleton<TransMgr>.instance.TransCompleted("CommonDelayNotify");
            var right = UIManager.GetUI<GameUIPanel>().GetComponentsInChildren<LGuiRootMgr>(true).Single(h => h.name == "playing_Headicon" && h.transform.parent.name == "CenterRight");
            Assert.Equal("2", (right.Get("Guohu_Num") as LGuiImageNum).Text);
            // The steps left for the 3D table are dropped here and after the win.
            Singleton<TransMgr>.instance.Dispose();
            new guangdong_winSvrCmd().Execute(Booted.Reply("""
                {"cmd":"win","result":{"seatId":1,"userId":10001,"winMode":2,"tile":9,"lastSeatId":1,"win_seatIds":[1],"loose_seatIds":[0,2,3],
                 "newFanPattern":[["自摸",2,0]],"huSimpleDesc":[["自摸","2倍"]],"horseResult":[[[11],[21,22],[31],[]]]}}
                """));
            Singleton<TransMgr>.instance.Dispose();
            // As guangdong_game_over queues it.
            ApplicationFacade.Instance.SendNotification("ShowBuyHorseResult", table.GetGameTableData.tableWinData);
            var kaima = View("Kaima_Common").transform;
            string[] Rows() => Enumerable.Range(1, 4).Select(i => kaima.Find($"Player_0{i}/ma_0{i}_1")).Select(r => r == null ? null : string.Join(",", r.Cast<Transform>().Select(t => t.GetComponent<MJItem>().mjV))).ToArray();
            Booted.Frames(() => Rows().Any(r => r?.Length > 0) || thrown.Count > 0);
            Assert.Equal(new[] { "21,22", "31", "", "11" }, Rows());
        }

        // The friend room's ready screen, opened with the friend table, labels its ready button.
        [Fact]
        public void FriendRoomReadyButtonShowsItsLabel()
        {
            Enter("xuezhanfriend_room", "Guest10001");
            var ready = View("Haoyoufang_zhunbei");
            Host.Frame(1 / 60f);
            Assert.Equal((true, "准备"), (Shown(ready, "btn_get"), (ready.Get("Tx_get_1") as LGuiImageNum).Text));
        }

        // Item 5: table_game_start shows the two erren players' names, facing each other.
        [Fact]
        public void ErrenStartShowsBothPlayersNames()
        {
            Enter("erren", "Guest10001", "Rival");
            new table_game_startSvrCmd().Execute(Booted.Reply("""{"cmd":"table_game_start","result":{}}"""));
            Booted.Frames(() => Screen<UIGameStartPanel>().GetComponentsInChildren<LGuiRootMgr>().Any(m => m.name == "Kaiju_Erren_New"));
            var start = View("Kaiju_Erren_New");
            Assert.Equal(("Guest10001", "Rival"), (Text(start, "Name_01"), Text(start, "Name_03")));
        }

        // Item 5: table_game_start shows the four 2v2 players' names by their places at the table.
        [Fact]
        public void TwoVsTwoStartShowsAllFourNames()
        {
            Enter("xueliu2v2_room", "Guest10001", "B", "Mate", "D");
            new table_game_startSvrCmd().Execute(Booted.Reply("""{"cmd":"table_game_start","result":{}}"""));
            Booted.Frames(() => Screen<UIGameStartPanel>().GetComponentsInChildren<LGuiRootMgr>().Any(m => m.name == "Kaiju_2v2_New"));
            var start = View("Kaiju_2v2_New");
            Assert.Equal(new[] { "Guest10001", "B", "Mate", "D" }, new[] { "Name_01", "Name_02", "Name_03", "Name_04" }.Select(n => Text(start, n)));
        }
    }
}

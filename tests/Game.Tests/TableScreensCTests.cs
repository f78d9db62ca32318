using UnityEngine.EventSystems;

namespace Game.Tests
{
    // The red-dragon laizi packs, and the table's ting, hu and reward screens opened by
    // the notifications that open them, on the table's own view (Playing_Common) without the 3D table scene.
    [Collection("Program")]
    public class TableScreensCTests : IDisposable
    {
        readonly GameTableProxy table = new GameTableProxy();
        readonly RoomData room = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
        readonly GameTypeData hallType;
        readonly GameObject screen = new GameObject("TableScreens");
        readonly List<Panel> modules = new List<Panel>();
        readonly Camera ownCamera = CameraMgrPanel.ownCamera;

        // A xuezhan table whose own seat (1) is taken.
        public TableScreensCTests()
        {
            hallType = room.gameTypeData;
            room.gameTypeData = GameConstDataMgr.gameTypeDic["xuezhan"];
            ApplicationFacade.Instance.RegisterProxy(table);
            table.GetGameTableData.selfSeatId = 1;
            table.AddPlayer(1, new PlayerData { userId = 10001, seatId = 1, pic = "", tableCoin = 50000, standup_tiles = new List<int>() });
        }

        public void Dispose()
        {
            modules.ForEach(m => m.Dispose());
            CameraMgrPanel.ownCamera = ownCamera;
            UnityEngine.Object.DestroyImmediate(screen);
            ApplicationFacade.Instance.RemoveProxy(GameTableProxy.NAME);
            room.gameTypeData = hallType;
            Singleton<TransMgr>.instance.Dispose();
            Timer.CancelAllRegisteredTimers();
        }

        // A view built as the table's panels build theirs, and a module created on it as they create theirs.
        LGui.LGuiRootMgr View(string name) => LGui.LGuiGlobal.Mgr.CreateModule(screen, name);
        T Module<T>(string name, LGui.LGuiRootMgr view) where T : Panel
        {
            ApplicationFacade.Instance.CreateUIModule(name, view.gameObject, view);
            var module = view.GetComponent<T>();
            modules.Add(module);
            return module;
        }

        static string Text(LGui.LGuiRootMgr item, string name) => ((LGui.LGuiText)item.Get(name)).Text;
        static List<LGui.LGuiRootMgr> Items(Component under, string name) => under.GetComponentsInChildren<LGui.LGuiRootMgr>(true).Where(m => m.name == name).ToList();

        // The red-dragon room's laizi button opens the packs of LaiziGiftBagConfig; buying one goes to pay,
        // which the device answers unpaid.
        [Fact]
        public void LaiziPackGoesToPayAndIsAnsweredUnpaid()
        {
            using var server = ServerSide.LoggedIn();
            bool failed = false;
            // As RoomXlhzUIMediator opens it when no laizi is held.
            ApplicationFacade.Instance.CreateUIHandle("UILaiziPanel", new LaiziCardParam { buyFailCall = () => failed = true }, UIManager.UIOpenAction.DestorySameLayer, false);
            Booted.Frames(() => UIManager.GetUI<UILaiziPanel>() != null);
            var packs = Items(UIManager.GetUI<UILaiziPanel>(), "M_libaodaoju");
            Assert.Equal(new[] { "5", "10", "15" }, packs.Select(p => Text(p, "Tx_1")));
            Assert.Equal(new[] { "6元", "12元", "18元" }, packs.Select(p => Text(p, "btn_tx")));
            packs[0].Get("btn_goumai").OnPointerClick(new PointerEventData(EventSystem.current));
            var charge = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleChargeDataProxy>().DataObject;
            Assert.Equal(("TY9999D0006064", 6f), (charge.chargeRuestData.productId, charge.chargeRuestData.price));
            Booted.Frames(() => failed);
            UIManager.DestroyUI(UILaiziPanel.Name);
            UIManager.DestroyUI(UITipsSystemPanel.Name);
        }

        // send_tile's ting actions put an arrow over the matching hand tile; with that tile raised, the ting
        // hint lists its winning tiles with their fan and the tiles left (none left: the tile is greyed).
        [Fact]
        public void TingArrowAndHintShowTheMessagesTingActions()
        {
            var common = View("Playing_Common");
            Module<UITableInfoPanel>("UITableInfoMediatorName", common);
            Module<UITingInfoPanel>("UITingInfoMediatorName", common);
            // The own hand as the 3D table holds it: tile 8 raised.
            CameraMgrPanel.ownCamera = new GameObject("OwnCamera", typeof(Camera)).GetComponent<Camera>();
            CameraMgrPanel.ownCamera.transform.SetParent(screen.transform, false);
            var hand = new GameObject("OwnMahjongChild_1");
            hand.transform.SetParent(screen.transform, false);
            var special = new GameObject("Special").transform;
            special.SetParent(hand.transform, false);
            new GameObject("FingerGestures", typeof(ScreenRaycaster)).transform.SetParent(special, false);
            new GameObject("MjParent").transform.SetParent(special, false);
            var tile = new GameObject("mj", typeof(MJItem)).GetComponent<MJItem>();
            tile.transform.SetParent(hand.transform, false);
            (tile.mjV, tile.isSelect) = (8, true);
            hand.AddComponent<SelfOwnHandHandler>().mjItemList.Add(tile);

            var send = JsonMapper.ToObject("""{"seatId":1,"tile":8,"action_id":3,"ting_action":[[8,[[5,2,3],[9,4,0]]]]}""");
            ApplicationFacade.Instance.SendNotification("RefreshArrow", SvrFieldUtility.GetTingActionDatas(send, 0));
            Booted.Frames(() => Items(common, "Playing_arrow").Count == 1);
            Assert.True(common.Get("Info_Win").gameObject.activeSelf);
            var tips = Items(common.Get("Win2"), "M_Win");
            Assert.Equal(new[] { "2", "4" }, tips.Select(t => Text(t, "Tx_Win1")));
            Assert.Equal(new[] { "3", "0" }, tips.Select(t => Text(t, "Tx_Win2")));
            Assert.Equal(new[] { false, true }, tips.Select(t => t.Get("Mahjong_1").gameObject.activeSelf));
        }

        // Where the own hand is not found, the ting arrows' step still ends and the table's next step runs.
        [Fact]
        public void TingArrowStepEndsWithoutTheOwnHand()
        {
            var common = View("Playing_Common");
            Module<UITableInfoPanel>("UITableInfoMediatorName", common);
            var heard = new Heard(NotificationName.ShowTingInfo);
            try
            {
                var send = JsonMapper.ToObject("""{"seatId":1,"tile":8,"action_id":3,"ting_action":[[8,[[5,2,3],[9,4,0]]]]}""");
                Singleton<TransMgr>.instance.AddTrans("RefreshArrow", SvrFieldUtility.GetTingActionDatas(send, 0));
                Singleton<TransMgr>.instance.AddTrans(NotificationName.ShowTingInfo, null);
                Booted.Frames(() => heard.Notes.Count > 0);
                Assert.Empty(Items(common, "Playing_arrow"));
            }
            finally { ApplicationFacade.Instance.RemoveMediator(heard.MediatorName); }
        }

        // Jipinghu: more than 13 winning tiles show as one entry with all the tiles left.
        [Fact]
        public void JipinghuTingHintOfMoreThan13TilesShowsOneEntryWithAllTilesLeft()
        {
            var common = View("Playing_Common");
            Module<UITingInfoPanel>("UITingInfoMediatorName", common);
            table.GetGameTableData.playMode = "jipinghu";
            var tips = Enumerable.Range(1, 14).Select(t => new TingTips { tile = t, fan = 1, remainCount = 2 }).ToList();
            ApplicationFacade.Instance.SendNotification(NotificationName.ShowTingInfo, tips);
            var entry = Assert.Single(Items(common.Get("Win2"), "M_Win"));
            Assert.Equal("28", Text(entry, "Tx_Win2"));
            Assert.False(entry.Get("Tx_Win1").gameObject.activeSelf);
        }

        // The hu-info button shows the ting result of the ting message: each winning tile's fan
        // and tiles left.
        [Fact]
        public void HuInfoShowsTheMessagesTingResult()
        {
            var pop = View("M_Game_PopUp");
            Module<UIHuInfoPanel>("UIHuInfoMediatorName", pop);
            var ting = JsonMapper.ToObject("""{"seatId":1,"ting_result":[[11,8,2],[14,16,0]]}""");
            ApplicationFacade.Instance.SendNotification("ShowHuInfo", SvrFieldUtility.GetTingResultData(ting, 0));
            var win = Items(pop, "M_Win");
            Assert.Equal(new[] { "8", "16" }, win.Select(t => Text(t, "Tx_Win1")));
            Assert.Equal(new[] { "2", "0" }, win.Select(t => Text(t, "Tx_Win2")));
            Assert.Equal(new[] { false, true }, win.Select(t => t.Get("Mahjong_1").gameObject.activeSelf));
        }

        // A xuezhan win marks each winning seat with hu, a second after the win.
        [Fact]
        public void XueZhanWinMarksTheWinningSeats()
        {
            ApplicationFacade.Instance.RetrieveProxyAndRegister<TeachGuideProxy>();
            var common = View("Playing_Common");
            Module<XueZhanUITableInfoPanel>("XueZhanUITableInfoMediatorName", common);
            ApplicationFacade.Instance.SendNotification(NotificationName.XueZhanWin, new List<int> { 2, 4 });
            Booted.Frames(() => Items(common, "M_Tx_Hu").Count == 2);
            Assert.Equal(new[] { "2", "4" }, Items(common, "M_Tx_Hu").Select(m => m.transform.parent.name).OrderBy(n => n));
        }

        // A little task's reward flies to the own head and shows the coins added.
        [Fact]
        public void LittleTaskRewardShowsTheCoinsAdded()
        {
            var common = View("Playing_Common");
            Module<UIGameTaskPanel>("UIGameTaskMediatorName", common);
            Module<UIUserInfoPanel>("UIUserInfoMediatorName", common);
            ApplicationFacade.Instance.SendNotification("RefreshSitInfo", table.GetSelfPlayerData);
            // Where the engine lays the task badge out: top left of the table (views carry no layout here).
            common.Get("TopLeft").transform.localPosition = new Vector3(-560, 300, 0);
            new GameLitleTaskRewdCmd().Execute(new Notification("PlayLittleTaskFx", 2000));
            Booted.Frames(() => Items(common, "M_Addcoin").Count == 1);
            Assert.Equal("+2000", Items(common, "M_Addcoin")[0].GetComponentInChildren<LGuiImageNum>().Text);
        }
    }
}

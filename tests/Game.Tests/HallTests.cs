/*
 * Checks how the hall handles server replies and quitting. Each test logs in through ServerSide
 * and often sends the notification that makes the client write a request. It answers with
 * server.Send and waits frames until the proxy data changes. The Role property looks up the
 * RoleProxy at each use, so its data can be cleared before a reply and polled after it. The bag
 * test also clicks suit tiles. The last two tests load the hall with new-player data before
 * quitting back to login.
 */
namespace Game.Tests
{
    // The hall's server replies through their SvrCmds into the proxies, and logging out.
    [Collection("Program")]
    public class HallTests
    {
        static RoleData Role => ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>().GetData;

        [Fact]
        public void RoomOnlineReplySumsTheHallsPlayerCounts()
        {
            using var server = ServerSide.LoggedIn();
            var rooms = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
            // The two asserts expect these counts: 201101 with 1200 gives xuezhan, and 201201 with
            // 3400 plus 201202 with 600 give xueliu its 4000.
            server.Send("""{"cmd":"user5","result":{"action":"room_online","roomOnline":{"201":{"201101":[1200],"201201":[3400],"201202":[600]}}}}""");
            Booted.Frames(() => rooms.GetOnlineRoomSumNum("xueliu") == 4000);
            Assert.Equal(1200, rooms.GetOnlineRoomSumNum("xuezhan"));
        }

        [Fact]
        public void GameInfoReplyFillsTheOwnProfile()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.SendNotification("Send_game_info", 10001);
            Assert.Equal(10001, server.NextOf("user5", "game_info")["reqUserId"].ToInt32());
            // Cleared after the request and before the reply, so the wait below ends only once
            // this reply has been applied.
            Role.userDetailInfo = null;
            server.Send("""
                {"cmd":"user5","result":{"action":"game_info","userId":10001,"reqUserId":10001,"udata":{"name":"Guest10001","sex":1,"isbind":0,"phonenumber":"","bindMobile":"","purl":"","diamond":20,"myCardNo":"","myRealCardNumber":"","myRealName":"","antiAddictionSwitch":0,"chip":50000},
                 "hide_game_history":0,"game_history":[[1767225600,201,"xuezhan",2011011000,1200]],"total_game_cnt":4,"total_win_cnt":3,
                 "game_info_list":[{"game_cnt":4,"win_cnt":3,"max_beishu":0,"max_fan_pattern":"","playMode":"xuezhan"}]}}
                """);
            Booted.Frames(() => Role.userDetailInfo != null);
            UserDetailInfo info = Role.userDetailInfo;
            // The totals come from total_game_cnt and total_win_cnt, and the entry's playMode from
            // game_info_list.
            Assert.Equal(("Guest10001", 4, 3, "xuezhan"), (info.udata.name, info.totalGameCnt, info.totalWinCnt, info.gameInfoList[0].playMode));
            // The last field of each game_history row, 1200 here, becomes changeChip.
            Assert.Equal(1200, info.gameHistory[0].changeChip);
        }

        [Fact]
        public void ClaimedMailAttachmentIsThenDeleted()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
            ApplicationFacade.Instance.SendNotification("RequestReceiveMailAward", 7);
            Assert.Equal(7, server.NextOf("message5", "receive")["msgid"].ToInt32());
            // Once the receive reply comes back with ok 1, the client sends message5/delete for
            // the same msgid 7 on its own.
            server.Send("""{"cmd":"message5","result":{"action":"receive","msgid":7,"ok":1,"assetChange":[{"itemId":"user:chip","count":1000}]}}""");
            Assert.Equal(7, server.NextOf("message5", "delete")["msgid"].ToInt32());
        }

        [Fact]
        public void BagListReplyFillsTheBag()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.SendNotification("item5List", new BagRequestData { action = "list", itemId = -1 });
            server.NextOf("item5", "list");
            // Cleared for the same reason as the profile, so the wait for bagData waits for this
            // list reply.
            Role.bagData = null;
            server.Send("""{"cmd":"item5","result":{"action":"list","items":[[102,5002,1,0],[105,4513,3,0]],"outDateItems":[4602]}}""");
            Booted.Frames(() => Role.bagData != null);
            // Item rows map by position: the second field is the kind (5002) and the third the
            // count (3). outDateItems fill outDateId.
            Assert.Equal((5002, 3, 4602), (Role.bagData.details[0].itemKindId, Role.bagData.details[1].itemNum, Role.bagData.outDateId[0]));
        }

        // A suit without its config gets no tile in the bag; a tap on the next suit's tile highlights that tile.
        [Fact]
        public void TappedSuitInTheBagIsTheHighlightedOne()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
            ApplicationFacade.Instance.CreateUIHandle(UIBagPanel.Name);
            Booted.Frames(() => UIManager.GetUI<UIBagPanel>() != null);
            server.Send("""{"cmd":"item5","result":{"action":"list","items":[[103,5500,1,0],[102,5002,1,0],[101,5001,1,0]],"outDateItems":[]}}""");
            var suits = UIManager.GetUI<UIBagPanel>().handlerDic[UIBagPanel.BagHandleType.suit].uIHandlerBase;
            // A tile is any LGuiRootMgr, active or not, with a Pitch_on child. The list is rebuilt
            // on each call, so it reflects the tiles after the reply and after the click.
            List<LGui.LGuiRootMgr> Tiles() => suits.GetComponentsInChildren<LGui.LGuiRootMgr>(true).Where(m => m.Get("Pitch_on") != null).ToList();
            Booted.Frames(() => Tiles().Count == 2);
            Booted.Click(Tiles()[1].Get("Shop_Common").transform);
            // Only the tapped tile's Pitch_on is active, so the first tile reads false and the
            // second true.
            Assert.Equal(new[] { false, true }, Tiles().Select(t => t.Get("Pitch_on").gameObject.activeSelf));
            UIManager.DestroyUI(UIBagPanel.Name);
        }

        [Fact]
        public void QuitGameFromTheHallClearsTheLoginAndReturnsToLogin()
        {
            using var server = ServerSide.LoggedIn();
            server.SendNewPlayerGameData();
            Booted.Loaded(SceneName.Hall);
            // Set right before quitting, so the empty string afterwards shows that the quit
            // cleared it.
            PlayerPrefs.SetString("loginType", "Guest");
            Booted.QuitToLogin();
            Assert.Equal("", PlayerPrefs.GetString("loginType"));
            // Quitting also leaves the first-command flag false.
            Assert.False(JsonRequest.IsFirstCmdSend);
        }

        [Fact]
        public void QuitGameFromTheHallHidesItsRedDots()
        {
            using var server = ServerSide.LoggedIn();
            server.SendNewPlayerGameData();
            Booted.Loaded(SceneName.Hall);
            var dots = Singleton<RedPointManager>.instance;
            // A piecewise_reward reply with canreceive true lights the shake-award red dot, and
            // the wait confirms it before quitting.
            server.Send("""{"cmd":"piecewise_reward","result":{"action":"get","showpanel":true,"canreceive":true,"times":"12:00:00-14:00:00"}}""");
            Booted.Frames(() => dots.GetRedPointSystemState("RedPointShakeAwardSystem"));
            Booted.QuitToLogin();
            Assert.False(dots.GetRedPointSystemState("RedPointShakeAwardSystem"));
        }
    }
}

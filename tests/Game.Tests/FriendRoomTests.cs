/*
 * Tests the friend-room flows, some over the test server and some by passing replies straight into
 * a SvrCmd's Execute. The class holds the RoomProxy's RoomData and saves its gameTypeData when
 * xUnit constructs it for a test. Dispose puts that game type back, clears friendRoomData, removes
 * any GameTableProxy and closes the server side. Table builds the two-seat friend table that the
 * dissolve and chat tests read. The join and robot tests only look at requests and at
 * friendRoomData.
 */
namespace Game.Tests
{
    // Joining a friend room, robots, the dissolve result and table chat.
    [Collection("Program")]
    public class FriendRoomTests : IDisposable
    {
        readonly RoomData room = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
        readonly GameTypeData hallType;

        /// <summary>
        /// xUnit makes a new instance for each test, so the hall game type is saved before every
        /// test; Table overwrites it and Dispose restores it.
        /// </summary>
        public FriendRoomTests() => hallType = room.gameTypeData;

        public void Dispose()
        {
            room.gameTypeData = hallType;
            room.friendRoomData = null;
            // Drops the GameTableProxy that Table registered, when a test called it.
            ApplicationFacade.Instance.RemoveProxy(GameTableProxy.NAME);
            ServerSide.Closed();
        }

        // A friend table with the own seat 1 and a robot in seat 2, as table_info and sit leave it.
        GameTableProxy Table()
        {
            var table = new GameTableProxy();
            ApplicationFacade.Instance.RegisterProxy(table);
            // Setting the friend game type here is why Dispose has to restore gameTypeData.
            room.gameTypeData = GameConstDataMgr.gameTypeDic["xueliufriend_room"];
            // Own seat 1, so replies for seat 1 concern the player and replies for seat 2 the
            // robot added below.
            table.GetGameTableData.selfSeatId = 1;
            table.AddPlayer(1, new PlayerData { userId = 10001, seatId = 1, name = "Guest10001", pic = "", standup_tiles = new List<int>() });
            table.AddPlayer(2, new PlayerData { userId = 20002, seatId = 2, name = "Robot2", pic = "", standup_tiles = new List<int>() });
            return table;
        }

        // The typed room number is asked for; the server's enter_game task leads to join_custom_table and on into that table.
        [Fact]
        public void JoiningByNumberFollowsTheServersTaskIntoTheTable()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.SendNotification(FriendRoomNotification.SendFriendRoomRequest, new FriendRoomRequestData { action = "enter_friend_table", ftId = "123456" });
            // The typed number goes out as ftId in a game/enter_friend_table request.
            Assert.Equal("123456", server.NextOf("game", "enter_friend_table")["ftId"].ToString());
            server.Send("""{"cmd":"todo_tasks","result":{"tasks":[{"action":"enter_game","params":{"gameId":201,"enter_param":{"type":"game","pluginParams":{"ftId":"123456","gameType":"xueliu"}}}}]}}""");
            var join = server.NextOf("game", "join_custom_table");
            Assert.Equal(("123456", 201), (join["createTableNo"].ToString(), join["gameId"].ToInt32()));
            // After this reply the client asks user5/loc. friendRoomData then holds the typed ftId
            // with the reply's roomId and tableId.
            server.Send("""{"cmd":"join_custom_table","result":{"gameId":201,"roomId":2015011000,"tableId":20150110009,"playMode":"xueliu"}}""");
            server.NextOf("user5", "loc");
            Assert.Equal(("123456", 2015011000L, 20150110009L), (room.friendRoomData.ftId, room.friendRoomData.roomId, room.friendRoomData.tableId));
            MonoSingleton<EnterTableManager>.Instance.ResetTimer();
        }

        // A robot is asked for at the friend table the player sits at.
        [Fact]
        public void AddingARobotAsksForTheFriendTable()
        {
            using var server = ServerSide.LoggedIn();
            room.friendRoomData = new FriendRoomData { playMode = "xueliu", roomId = 2015011000, tableId = 20150110009 };
            ApplicationFacade.Instance.SendNotification(FriendRoomNotification.SendAddRobotRequest);
            var robot = server.NextOf("table_call", "add_robot");
            // The fields come from the friendRoomData set above; roomId 2015011000 and tableId
            // 20150110009 are compared as longs.
            Assert.Equal(("xueliu", 2015011000L, 20150110009L), (robot["playMode"].ToString(), robot["roomId"].ToLong(), robot["tableId"].ToLong()));
        }

        // The budget after a dissolve ends the room and shows the total result, best score first.
        [Fact]
        public void LeaveBudgetEndsTheRoomAndShowsTheTotalResult()
        {
            var table = Table();
            room.friendRoomData = new FriendRoomData { roundState = FriendRoomrRoundState.PLAYING };
            // No server is involved: Booted.Reply builds the packet and the SvrCmd handles it
            // directly. terminate 1 on a PLAYING round leads to round state END and the
            // round-result table state.
            new GamingLeaveDisplayBudgetSvrCmd().Execute(Booted.Reply("""
                {"cmd":"gaming_leave_display_budget","result":{"playMode":"xueliu","calcTime":"2026-12-13 22:30","terminate":1,
                 "create_table_extend_info":{"create_table_no":"123456","hostUserId":10001,"create_total_cardcount":8},
                 "detail":[{"sid":1,"total_delta_score":-4,"head_mark":"","statistics":[]},{"sid":2,"total_delta_score":4,"head_mark":"","statistics":[{"desc":"自摸","value":1}]}]}}
                """));
            Assert.Equal((FriendRoomrRoundState.END, TableState.RoundResultInterface), (room.friendRoomData.roundState, table.GetGameTableData.tableState));
            Booted.Frames(() => UIManager.GetUI<UIFriendTableEndUI>() != null);
            // The best-score entry is the first M_hyf_djzj root. Seat 1 lost 4 and seat 2, the
            // robot from Table, gained 4, so Robot2 with 4 comes first.
            var best = UIManager.GetUI<UIFriendTableEndUI>().GetComponentsInChildren<LGui.LGuiRootMgr>().First(m => m.name.StartsWith("M_hyf_djzj"));
            Assert.Equal(("Robot2", "4"), ((best.Get("Tx_name") as LGui.LGuiText).Text, (best.Get("Tx_fenshu_red") as LGui.LGuiText).Text));
            UIManager.DestroyUI(UIFriendTableEndUI.Name);
            Singleton<TransMgr>.instance.Dispose();
        }

        // A quick phrase goes to the sender's seat and a friend's typed chat to the friend's seat.
        [Fact]
        public void TableChatRepliesReachTheSendersSeats()
        {
            Table();
            // Heard records the ShowEmotions and ShowFriendContent notes in the order they are
            // sent, so the phrase's note is first and the chat's second.
            var heard = new Heard("ShowEmotions", "ShowFriendContent");
            try
            {
                // A string msg is a quick phrase id: "16" becomes msgId 16, aimed at local seat 1,
                // the player's own seat.
                new table_chatSvrCmd().Execute(Booted.Reply("""{"cmd":"table_chat","result":{"userId":10001,"seatId":1,"msg":"16","isFace":false}}"""));
                // An object msg is typed chat; its content and the sender's seat 2 give
                // sendLocalSeatId 2.
                new table_chatSvrCmd().Execute(Booted.Reply("""{"cmd":"table_chat","result":{"userId":20002,"seatId":2,"msg":{"type":0,"seatId":2,"chatType":0,"content":"快点出牌"}}}"""));
                var phrase = (RequestTableChatData)heard.Notes[0].Body;
                var chat = (RequestTableChatData)heard.Notes[1].Body;
                Assert.Equal((16, 1), (phrase.msgId, phrase.targetLocalSeatId));
                Assert.Equal(("快点出牌", 2), (chat.content, chat.sendLocalSeatId));
            }
            finally { ApplicationFacade.Instance.RemoveMediator(heard.MediatorName); }
        }
    }
}

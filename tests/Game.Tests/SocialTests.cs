namespace Game.Tests
{
    // Friends, world chat, invitations and creating a friend room, over a bound game session.
    [Collection("Program")]
    public class SocialTests : IDisposable
    {
        // The closed session starts reconnects; they are dropped so that the next test connects afresh.
        public void Dispose() => ServerSide.Closed();

        // The apply list reply fills the friend proxy; agreeing to one asks hall_friend for that user.
        [Fact]
        public void ApplyListReplyFillsTheProxyAndAgreeingAsksForThatUser()
        {
            using var server = ServerSide.LoggedIn();
            var friends = ApplicationFacade.Instance.RetrieveProxyAndRegister<FriendSystemProxy>().GetData;
            friends.ApplyFriendList = null;
            server.Send("""{"cmd":"hall_friend","result":{"action":"apply_interface_query","friend_apply_list":[{"userId":20004,"name":"Player20004","purl":"","status":1}]}}""");
            Booted.Frames(() => friends.ApplyFriendList != null);
            Assert.Equal((20004, "Player20004", 1), (friends.ApplyFriendList[0].userId, friends.ApplyFriendList[0].name, friends.ApplyFriendList[0].status));

            ApplicationFacade.Instance.SendNotification("SendAgreeApplyFriend", new QueryFriendData { queryUserId = 20004 });
            var agree = server.NextOf("hall_friend", "agree_apply");
            Assert.Equal((20004, 0), (agree["targetUserId"].ToInt32(), agree["operateAll"].ToInt32()));
        }

        // The team-up list is asked of notice5; its marquee position goes with the next recruiting post of the group.
        [Fact]
        public void ChannelListMarqueeGoesWithTheNextTeamUpPost()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.SendNotification("speedUpNotice5");
            server.NextOf("notice5", "channel_list");
            server.Send("""{"cmd":"notice5","result":{"action":"marquee","marqueeId":7,"content":[]}}""");
            var game = (ApplicationFacade.Instance.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy).GetData;
            Booted.Frames(() => game.vMarqueeId == 7);

            ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData.room2v2GroupData.groupID = "300001";
            ApplicationFacade.Instance.SendNotification("RequestTeamUp2v2Room", new Room2v2ReqTeamUpData { content = "2v2" });
            var post = server.NextOf("notice5", "channel_chat");
            Assert.Equal((4, 7L, "300001"), (post["channel"].ToInt32(), post["marqueeId"].ToLong(), post["extInfo"]["groupId"].ToString()));
        }

        // Inviting a friend sends a personal message carrying the group to join.
        [Fact]
        public void InvitingAFriendSendsThePersonalMessageWithTheGroup()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.SendNotification("SendInviteFriend", new FriendReqTeamUpData { uid = 20001, content = "来打2v2", groupId = "300001", roomType = "2v2_room", gameMode = "xueliu", gameId = 201 });
            var invite = server.NextOf("notice5", "personal_msg");
            Assert.Equal((20001, "300001", "xueliu"), (invite["targetUserId"].ToInt32(), invite["extInfo"]["groupId"].ToString(), invite["extInfo"]["gameMode"].ToString()));
        }

        // The created table's number is kept and the client goes on to enter that table.
        [Fact]
        public void CreatedFriendTableIsKeptAndEntered()
        {
            using var server = ServerSide.LoggedIn();
            var rooms = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
            ApplicationFacade.Instance.SendNotification(FriendRoomNotification.SendFriendRoomRequest, new FriendRoomRequestData { action = "get_create_room_config" });
            server.NextOf("game", "get_create_room_config");
            server.Send("""{"cmd":"create_table_ok","result":{"gameId":201,"roomId":2015011000,"tableId":20150110009,"ftId":"123456","playMode":"xueliu"}}""");
            server.NextOf("user5", "loc");
            Assert.Equal(("123456", 20150110009L), (rooms.friendRoomData.ftId, rooms.friendRoomData.tableId));
            Assert.True(rooms.gameTypeData.isFriendType());
            MonoSingleton<EnterTableManager>.Instance.ResetTimer();
        }
    }
}

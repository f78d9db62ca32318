namespace Game.Tests
{
    // Choosing a room in the hall, over a bound game session.
    [Collection("Program")]
    public class RoomTests
    {
        static RoomData Rooms => ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;

        // A mode button asks for that mode's room list; the reply selects the room recommended for the player's chips.
        [Fact]
        public void ModeAsksItsRoomListAndTheReplySelectsTheRecommendedRoom()
        {
            using var server = ServerSide.LoggedIn();
            RoleData role = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>().GetData;
            long chip = role.chip;
            try
            {
                // 40000 chips: above the novice room's cap, below the well-off room's floor.
                role.chip = 40000;
                Rooms.gameTypeData = GameConstDataMgr.gameTypeDic["xuezhan"];
                Rooms.selectRoomId = -1;
                ApplicationFacade.Instance.SendNotification("room_listCliCmd", Rooms.gameTypeData);
                var request = server.Next();
                while (request["cmd"].ToString() != "room_list") request = server.Next();
                Assert.Equal(("xuezhan", 201), (request["params"]["play_mode"].ToString(), request["params"]["gameId"].ToInt32()));

                server.Send("""{"cmd":"room_list","result":{"play_mode":"xuezhan","recommendRoomId":0}}""");
                Booted.Frames(() => Rooms.selectRoomId != -1);
                Assert.Equal(2011011000, Rooms.selectRoomId);
            }
            finally
            {
                role.chip = chip;
            }
        }

        // Quick start asks the server where the player sits, with the chosen room's game set.
        [Fact]
        public void QuickStartAsksWhereThePlayerSits()
        {
            using var server = ServerSide.LoggedIn();
            try
            {
                var room = new EnterTableManager.SelectRoomData { selectRoomId = 2011011000, modeName = "xuezhan" };
                EnterTableManager.Instance.RequestEnterTable(room, room);
                var request = server.Next();
                while (request["params"]["action"]?.ToString() != "loc") request = server.Next();
                Assert.Equal("user5", request["cmd"].ToString());
                Assert.Equal(("xuezhan", 2011011000L), (Rooms.gameTypeData.modeName, Rooms.selectRoomId));
            }
            finally
            {
                EnterTableManager.Instance.ResetTimer();
            }
        }

        // The 2v2 room list lands under xueliu, where the entertainment room looks for its recommended room.
        [Fact]
        public void TwoVsTwoRoomListIsKeptUnderXueliu()
        {
            using var server = ServerSide.LoggedIn();
            Rooms.gameTypeData = GameConstDataMgr.gameTypeDic["xueliu2v2_room"];
            server.Send("""
                {"cmd":"room_list","result":{"play_mode":"xueliu","recommendRoomId":2013011000,"2v2_room":[
                [2013001000,4,"新手场",0,0,{"extType":"","extInfo":"","rankScenceBase":1,"min_coin":1000,"max_coin":30000,"base_chip":100,"service_fee":10,"nameDesc":"2v2"}],
                [2013011000,4,"平民场",0,0,{"extType":"","extInfo":"","rankScenceBase":1,"min_coin":10000,"max_coin":200000,"base_chip":500,"service_fee":50,"nameDesc":"2v2"}]]}}
                """);
            Booted.Frames(() => Rooms.roomDics["xueliu"].room2v2Items.Count == 2);
            Assert.Equal(2013011000, Rooms.roomDics["xueliu"].room2v2Items.Find(r => r.isRecommend).roomId);
        }
    }
}

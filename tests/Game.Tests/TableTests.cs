/*
 * Feeds table server messages (init_tiles, send_tile) through their command classes and checks
 * what they leave in the GameTableProxy. Each test registers a fresh proxy with seat 1 taken in a
 * xuezhan room. Dispose removes it, puts back the hall's game type and disposes the TransMgr
 * queue, so no queued table steps carry over to the next test.
 */
namespace Game.Tests
{
    // The table's server messages through their commands into the table proxy.
    [Collection("Program")]
    public class TableTests : IDisposable
    {
        readonly GameTableProxy table = new GameTableProxy();
        readonly RoomData room = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
        readonly GameTypeData hallType;

        // A xuezhan table whose own seat (1) is taken, as table_info leaves it.
        public TableTests()
        {
            // The hall's game type is kept so Dispose can restore it for the tests after this one
            // in the shared Program collection.
            hallType = room.gameTypeData;
            room.gameTypeData = GameConstDataMgr.gameTypeDic["xuezhan"];
            ApplicationFacade.Instance.RegisterProxy(table);
            table.GetGameTableData.selfSeatId = 1;
            table.AddPlayer(1, new PlayerData { userId = 10001, seatId = 1, standup_tiles = new List<int>() });
        }

        public void Dispose()
        {
            ApplicationFacade.Instance.RemoveProxy(GameTableProxy.NAME);
            room.gameTypeData = hallType;
            Singleton<TransMgr>.instance.Dispose();
        }

        [Fact]
        public void InitTilesDealsTheOwnHand()
        {
            new init_tilesSvrCmd().Execute(Booted.Reply("""{"cmd":"init_tiles","result":{"playMode":"xuezhan","gameId":201,"roomId":2011011000,"tableId":1,"header_seat_id":1,"startDirect":1,"directPos":6,"seatId":1,"tiles":[1,2,3,5,5,11,12,13,17,21,22,23,29]}}"""));
            var hand = table.GetSelfPlayerData.standup_tiles;
            // Sorted before comparing, so the check holds whatever order the command stores the
            // dealt tiles in.
            hand.Sort();
            Assert.Equal(new[] { 1, 2, 3, 5, 5, 11, 12, 13, 17, 21, 22, 23, 29 }, hand);
        }

        [Fact]
        public void SendTileSetsTheTurnAndTheWallCount()
        {
            new send_tileSvrCmd().Execute(Booted.Reply("""{"cmd":"send_tile","result":{"seatId":1,"tile":8,"action_id":3,"remained_count":55,"timeout":15}}"""));
            // The message's action_id 3 is expected in AcitonId and remained_count 55 in
            // remainedCount.
            Assert.Equal((3, 55), (table.GetGameTableData.AcitonId, table.GetGameTableData.remainedCount));
        }
    }
}

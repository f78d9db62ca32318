namespace Game.Tests
{
    // Rules the jobs rest on.
    [Collection("Program")]
    public class RuleTests
    {
        // With no table to return to (the loc answer -1), a player under 2000 chips is quick-started
        // even when the chosen room's limits would let him in.
        [Fact]
        public void NoTableToReturnToQuickStartsAPlayerUnder2000Chips()
        {
            var facade = ApplicationFacade.Instance;
            facade.RetrieveProxyAndRegister<RoomProxy>();
            facade.RetrieveProxyAndRegister<RoleProxy>().GetData.chip = 1999;
            var seen = new Heard("QuickStartCliSend");
            try
            {
                var room = new EnterTableManager.SelectRoomData { selectRoomId = 2012000001, modeName = "xueliu", minCoin = 1000, maxCoin = 100000 };
                EnterTableManager.Instance.RequestEnterTable(room, null);
                EnterTableManager.Instance.EnterTableByRoomId(-1);
                Assert.Equal(new[] { "QuickStartCliSend" }, seen.Notes.Select(n => n.Name));
            }
            finally
            {
                facade.RemoveMediator(seen.MediatorName);
            }
        }

        // Room ids name their game mode through Config/RoomTypeIDConfig; ids starting 207 or 216 carry one digit more.
        [Fact]
        public void RoomIdsNameTheirGameMode()
        {
            Assert.Equal("xueliu", RoomData.GetRoomNameById(2012000001));
            Assert.Equal("xueliuhongzhong", RoomData.GetRoomNameById(2160012345));
            Assert.Equal("", RoomData.GetRoomNameById(9990000001));
        }
    }
}

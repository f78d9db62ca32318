namespace Game.Tests
{
    // The device's login callback through the project's command chain to the game socket,
    // and the session opened on it.
    [Collection("Program")]
    public class LoginTests
    {
        [Fact]
        public void StartShowsTheLoginScreenWithItsButtons()
        {
            Assert.True(Booted.LoginButtonShown);
        }

        [Fact]
        public void GuestLoginReplyFillsTheAccountAndConnectsToItsServer()
        {
            // The real-name gate stays on: the device's survey answer lets LoginSucCmd connect.
            using var server = new ServerSide();
            server.Login();
            AccountData account = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
            Assert.Equal((10001, "code1", "Guest10001"), (account.userId, account.authorCode, account.UserName));
            // Kept for reconnects.
            Assert.Equal(server.Port, ReconnectHelper.Instance.endPointData.port);
        }

        [Fact]
        public void SessionBindsFirstThenUserInfoFillsTheRole()
        {
            using var server = new ServerSide();
            server.Login();
            server.SendSeed();
            Thread.Sleep(100);
            // Sent before bind_user5: JsonRequest drops it.
            ApplicationFacade.Instance.SendNotification("SendHeartBeatCmd");
            var bind = server.Next();
            Assert.Equal(("bind_user5", 10001, "code1"), (bind["cmd"].ToString(), bind["params"]["userId"].ToInt32(), bind["params"]["authorCode"].ToString()));
            Assert.Equal("hall_activity", server.Next()["cmd"].ToString());

            server.Send("""{"cmd":"user_info5","result":{"udata":{"sex":1,"chip":50000,"diamond":20,"purl":""},"offline_notice":[]}}""");
            RoleData role = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>().GetData;
            Booted.Frames(() => role.chip == 50000);
            Assert.Equal(20, role.diamond);
        }
    }
}

/*
 * Tests of start and login: the login screen's buttons, the remote resource config accepted only
 * with a valid sign, a guest login reply filling the account and reconnect endpoint, and the order
 * of the first session requests. ServerSide plays the game server and Booted drives the program's
 * frames, so each check waits on frames rather than on calls returning.
 */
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
        public void StartUsesTheRemoteResourceConfigOnlyWhenItsSignMatches()
        {
            // The start loads it from ResVersion's CDNBeginUrl, a local port: served here.
            string configUrl = JsonMapper.ToObject(Resources.Load<TextAsset>("Config/ResVersion").text)["CDNBeginUrl"].ToString();
            // Keeps the URL up to its last slash, so "a/b/config.json" gives "a/b/", the form
            // HttpListener needs for a prefix.
            string cdn = configUrl.Substring(0, configUrl.LastIndexOf('/') + 1);
            using var http = new HttpListener();
            http.Prefixes.Add(cdn);
            http.Start();
            bool complete = false;
            // Started before any load, so the config request is caught when it arrives.
            var get = http.GetContextAsync();
            // Serves the config with this sign; the request that follows it, or null when the load completes without one.
            HttpListenerContext Serve(string sign)
            {
                // Cleared so each load shows whether it stored a file list name.
                PlayerPrefs.SetString("LastLocalConfigFileListName", "");
                complete = false;
                CdnDownLoadManager.Instance.LoadResConfig(() => complete = true);
                Booted.Frames(() => get.IsCompleted);
                Assert.Equal(configUrl, get.Result.Request.Url.ToString());
                // The four-dollar raw string interpolates only four-brace holes, leaving single
                // braces as JSON; PathA points the file list back at this listener.
                get.Result.Response.OutputStream.Write(Encoding.UTF8.GetBytes($$$$"""{"Sign":"{{{{sign}}}}","VerificationCode":"code1","android":{"common":{"Version":2,"PathA":"{{{{cdn}}}}","TestPath":"PathB","ConfigFileListName":"FileList.csv"}}}"""));
                get.Result.Response.Close();
                // A fresh pending request catches a file list fetch; waiting on either lets a
                // rejected config end the load with no request.
                get = http.GetContextAsync();
                Booted.Frames(() => complete || get.IsCompleted);
                return get.IsCompleted ? get.Result : null;
            }

            // With a wrong sign, no file list is asked for and nothing is stored.
            Assert.Null(Serve("forged")?.Request.Url);
            Assert.Equal("", PlayerPrefs.GetString("LastLocalConfigFileListName"));

            HttpListenerContext fileList = Serve(CdnDownLoadManager.Sign("code1"));
            Assert.Equal(cdn + "FileList.csv", fileList?.Request.Url.ToString());
            Assert.Equal("LocalFileList.csv", PlayerPrefs.GetString("LastLocalConfigFileListName"));
            // Answering the file list with 404 lets the load finish, so the wait on complete ends.
            fileList.Response.StatusCode = 404;
            fileList.Response.Close();
            Booted.Frames(() => complete);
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
            // hall_activity directly follows the bind, so the heartbeat sent earlier never reached
            // the server.
            Assert.Equal("hall_activity", server.Next()["cmd"].ToString());

            server.Send("""{"cmd":"user_info5","result":{"udata":{"sex":1,"chip":50000,"diamond":20,"purl":""},"offline_notice":[]}}""");
            RoleData role = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>().GetData;
            // The reply is handled on a later frame, so the wait ends once chip is set.
            Booted.Frames(() => role.chip == 50000);
            Assert.Equal(20, role.diamond);
        }
    }
}

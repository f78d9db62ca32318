/*
 * Drives the login routes that go through the device SDK or HTTP. Device answers come from
 * replies.json. DeviceAnswers swaps one sdk entry and installs the changed copy, and each test
 * that uses it reinstalls the file in finally. Login-success replies point tcpsrv at the test's
 * ServerSide port, so the test can Accept the client and check the account or the bind request.
 * LoginByToken instead points the game domain at a local HttpListener and hands the received
 * request to the test's answer.
 */
using System.Text.Json.Nodes;

namespace Game.Tests
{
    // The other ways in (WeChat, saved token over HTTP, SMS) and the real-name gate.
    [Collection("Program")]
    public class LoginVariantTests
    {
        static readonly string Replies = Path.Combine(AppContext.BaseDirectory, "replies.json");

        // The device SDK of the example reply file, with the given answers replaced.
        static void DeviceAnswers(string cmd, JsonNode answer)
        {
            // The whole file is read and only sdk[cmd] is replaced. The copy is installed from a
            // temp file that is deleted once Install returns.
            JsonNode file = JsonNode.Parse(File.ReadAllText(Replies));
            file["sdk"][cmd] = answer;
            string path = Path.GetTempFileName();
            File.WriteAllText(path, file.ToJsonString());
            StandIn.DeviceSdk.Install(path);
            File.Delete(path);
        }

        /// <summary>
        /// responseData is a JSON string, not an object. With $$$, single and double braces stay
        /// literal and triple braces interpolate, so more must bring its own leading comma.
        /// </summary>
        static JsonObject LoginSuccess(int port, string more = "") => new JsonObject
        {
            ["cmd"] = "native_login_success",
            ["responseData"] = $$$"""{"userId":10002,"authorCode":"code2","userName":"U10002"{{{more}}},"tcpsrv":{"ip":"127.0.0.1","port":{{{port}}},"wsport":0}}""",
        };

        static AccountData Account => ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;

        [Fact]
        public void WechatLoginBindsTheSessionAsWechat()
        {
            using var server = new ServerSide();
            // The WeChat SDK call is answered with a success whose tcpsrv port is this
            // ServerSide's.
            DeviceAnswers("loginByType", LoginSuccess(server.Port));
            try
            {
                ApplicationFacade.Instance.SendNotification("LoginCommand", null, "weixin");
                server.Accept();
                // After the seed, the client's first request is bind_user5 with fromInfo.wx_login
                // set to 1.
                server.SendSeed();
                var bind = server.Next();
                Assert.Equal(("bind_user5", 1), (bind["cmd"].ToString(), bind["params"]["fromInfo"]["wx_login"].ToInt32()));
            }
            finally { StandIn.DeviceSdk.Install(Replies); }
        }

        [Fact]
        public void SavedTokenLogsInOverHttpAndKeepsTheNewToken()
        {
            using var server = new ServerSide();
            LoginByToken("saved-token", ctx =>
            {
                // These checks run once the HTTP request has arrived: first the path, then the
                // token in the request body.
                Assert.Equal("/open/v4/user/loginByToken", ctx.Request.Url.AbsolutePath);
                Assert.Contains("token=saved-token", new StreamReader(ctx.Request.InputStream).ReadToEnd());
                // With $$$$, braces up to three deep stay literal and the four-brace hole
                // interpolates the port.
                byte[] reply = Encoding.UTF8.GetBytes($$$$"""{"result":{"token":"new-token","userId":10003,"authorCode":"code3","userName":"U10003","tcpsrv":{"ip":"127.0.0.1","port":{{{{server.Port}}}},"wsport":0}}}""");
                ctx.Response.OutputStream.Write(reply);
                ctx.Response.Close();

                // Accept returns once the client connects to the port named in the reply. The
                // account then has the reply's userId and authorCode, and the new token has
                // replaced the saved one.
                server.Accept();
                Assert.Equal((10003, "code3"), (Account.userId, Account.authorCode));
                Assert.Equal("new-token", PlayerPrefs.GetString("loginByToken"));
            });
        }

        [Fact]
        public void SavedTokenRefusedByTheServerEndsTheLoadingTip()
        {
            LoginByToken("expired-token", ctx =>
            {
                ctx.Response.OutputStream.Write(Encoding.UTF8.GetBytes("""{"error":"token expired"}"""));
                ctx.Response.Close();

                // An error body with no result ends with the loading tip showing a failure text;
                // the null-conditional lets the wait poll before the panel exists.
                Booted.Frames(() => UIManager.GetUI<UITipsLoadingPanel>()?.GetComponentInChildren<UnityEngine.UI.Text>().text == "登录失败，请稍后重试。");
            });
        }

        // Logs in with the saved token against an HTTP listener on a free port, which `answer` serves.
        static void LoginByToken(string token, Action<HttpListenerContext> answer)
        {
            // A free port is found by binding port 0 and releasing it, then reused for the
            // HttpListener.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using var http = new HttpListener();
            http.Prefixes.Add($"http://127.0.0.1:{port}/");
            http.Start();
            // The old domain is kept and restored in finally, so later tests use the usual
            // address.
            string domain = GameConnectDef.domainIp;
            GameConnectDef.domainIp = "http://127.0.0.1:" + port;
            PlayerPrefs.SetString("loginByToken", token);
            try
            {
                ApplicationFacade.Instance.SendNotification("LoginCommand", null, "Token");
                // The pending GetContextAsync is polled by pumping frames, so the client's login
                // code keeps running until the request arrives.
                var get = http.GetContextAsync();
                Booted.Frames(() => get.IsCompleted);
                // answer gets the context on the test thread and must close the response itself.
                answer(get.Result);
            }
            finally { GameConnectDef.domainIp = domain; }
        }

        [Fact]
        public void SmsLoginFromTheVerifyPanelConnectsWithTheNumber()
        {
            using var server = new ServerSide();
            // The mobile field in this success reply is where the bound number checked below comes
            // from.
            DeviceAnswers("mobileLogin", LoginSuccess(server.Port, ",\"mobile\":\"13900000000\""));
            try
            {
                // As the debug panel opens it on the login scene.
                ApplicationFacade.Instance.CreateUIHandle(UIMobileVerifyPanel.Name, TalnotiaSDK.SmsCodeType.LOGIN, UIManager.UIOpenAction.DestorySameLayer);
                Booted.Frames(() => UIManager.GetUI<UIMobileVerifyPanel>() != null);
                var panel = UIManager.GetUI<UIMobileVerifyPanel>();
                panel.mobileNumberInput.Text = "13900000000";
                // The handlers are called directly rather than through a click, so their arguments
                // are null.
                panel.OnBtnSendSms(null, null, null);
                Assert.False(panel.sendBtn.gameObject.activeSelf);
                panel.smsCodeInput.Text = "123456";
                // Confirming with the typed code triggers the device's mobileLogin, which is
                // answered above with a success.
                panel.OnBtnConfirm(null, null, null);

                server.Accept();
                Assert.Equal(("MobileLogin", "13900000000"), (Account.loginType, Account.bindMobileNumber));
                // The verify panel is closed after the successful login.
                Assert.Null(UIManager.GetUI<UIMobileVerifyPanel>());
            }
            finally { StandIn.DeviceSdk.Install(Replies); }
        }

        [Fact]
        public void LimitedSurveyAnswerKeepsTheSocketClosedAndAsksToQuit()
        {
            // After login the device is asked for the real-name status; a minor at night is refused.
            using var server = new ServerSide();
            // The survey answer comes back as a native callback whose responseMsg is itself a JSON
            // string.
            DeviceAnswers("setSurvey", new JsonObject { ["cmd"] = "native_survey_info_update", ["responseMsg"] = """{"is_limited":true,"login_limited_code":30004}""" });
            try
            {
                // The success is fed straight into the SDK callback, as the device would call it.
                // No Accept follows, because the socket is expected to stay unopened.
                TalnotiaSDK.Instance.onCallScriptFunction(LoginSuccess(server.Port).ToJsonString());
                Booted.Frames(() => UIManager.GetUI<UITipsSystemPanel>() != null);
                Assert.Equal("[登录限制]未成年禁止在22-8点游戏", UIManager.GetUI<UITipsSystemPanel>().txTips.Text);
                Assert.True(Account.surveyData.is_limited);
                // Neither connected nor connecting: the limited answer stops the login before any
                // socket to tcpsrv is opened.
                Assert.False(SocketGate.Instance.IsConnected || SocketGate.Instance.IsConnecting);
                UIManager.DestroyUI(UITipsSystemPanel.Name);
            }
            finally { StandIn.DeviceSdk.Install(Replies); }
        }
    }
}

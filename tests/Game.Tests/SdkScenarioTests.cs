using System.Text.Json.Nodes;
using UnityEngine.UI;

namespace Game.Tests
{
    // The real-name entry at the limited gate, an incoming 2v2 invitation and the bonus centre's ad reward.
    [Collection("Program")]
    public class SdkScenarioTests : IDisposable
    {
        static readonly string Replies = Path.Combine(AppContext.BaseDirectory, "replies.json");

        // A test that entered the hall logs out and in again: the login scene with a session, where the other tests start.
        public void Dispose()
        {
            if (SceneMgr.Instance.CurrentSceneName != SceneName.Login)
            {
                Booted.QuitToLogin();
                ServerSide.LoggedIn().Dispose();
            }
        }

        // A login that must give its real name first; once the typed name and ID are verified the game session opens.
        [Fact]
        public void RealNameEntryAtTheLimitedGateOpensTheGameSession()
        {
            if (SceneMgr.Instance.CurrentSceneName != SceneName.Login)
            {
                Booted.QuitToLogin();
            }
            ServerSide.Closed();
            using var server = new ServerSide();
            JsonNode file = JsonNode.Parse(File.ReadAllText(Replies));
            file["sdk"]["setSurvey"] = JsonNode.Parse("""{"cmd":"native_survey_info_update","responseMsg":"{\"verified\":false,\"is_limited\":true,\"login_limited_code\":30003}"}""");
            file["sdk"]["survey"] = JsonNode.Parse("""[{"cmd":"native_survey_success"},{"cmd":"native_survey_info_update","responseMsg":"{\"verified\":true,\"is_limited\":false}"}]""");
            string path = Path.GetTempFileName();
            File.WriteAllText(path, file.ToJsonString());
            StandIn.DeviceSdk.Install(path);
            File.Delete(path);
            try
            {
                TalnotiaSDK.Instance.onCallScriptFunction(
                    $$$"""{"cmd":"native_login_success","responseData":"{\"userId\":10001,\"authorCode\":\"code1\",\"userName\":\"Guest10001\",\"token\":\"tok\",\"tcpsrv\":{\"ip\":\"127.0.0.1\",\"port\":{{{server.Port}}},\"wsport\":0}}"}""");
                Booted.Frames(() => UIManager.GetUI<UISurveyAwardPanel>() != null);
                var panel = UIManager.GetUI<UISurveyAwardPanel>();
                panel.nameInput.Text = "张三";
                panel.shenfenzhengIdInput.Text = "110101199001011234";
                panel.OnBtnConfirm(null, null, null);

                server.Accept();
                server.SendSeed();
                Assert.Equal("bind_user5", server.Next()["cmd"].ToString());
                Assert.Null(UIManager.GetUI<UISurveyAwardPanel>());
            }
            finally { StandIn.DeviceSdk.Install(Replies); }
        }

        static UIBonus OpenBonusCentre()
        {
            // Registered on entering the hall.
            ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
            ApplicationFacade.Instance.RetrieveProxyAndRegister<LotteryProxy>();
            ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>();
            ApplicationFacade.Instance.CreateUIHandle(UIBonus.Name);
            Booted.Frames(() => UIManager.GetInAcitveUIList(UIBonus.Name) != null);
            return (UIBonus)UIManager.GetInAcitveUIList(UIBonus.Name);
        }

        // The bonus centre's ad, played to its end, claims the ad task of the config and shows its prize.
        [Fact]
        public void BonusAdPlayedToTheEndClaimsTheAdTaskAndShowsItsPrize()
        {
            using var server = ServerSide.LoggedIn();
            OpenBonusCentre().OnBtnAdGetClickCall();
            var claim = server.NextOf("happybag5", "readaddsreward");
            Assert.Equal(103001, claim["itemId"].ToInt32());

            server.Send("""{"cmd":"happybag5","result":{"action":"readaddsreward","taskId":4,"kindId":103001,"todotasks":{"action":"show_rewards","params":{"rewards":[{"itemId":"user:chip","count":3000}]}}}}""");
            Booted.Frames(() => UIManager.GetUI<UITipsPrizePanel>() != null);
            Assert.Contains("3000金币", UIManager.GetUI<UITipsPrizePanel>().GetComponentsInChildren<Text>(true).Select(t => t.text));
            UIManager.DestroyUI(UITipsPrizePanel.Name);
        }

        // An ad that the device fails to show takes its loading screen (which blocks input) away again.
        [Fact]
        public void BonusAdThatFailsToShowTakesItsLoadingAway()
        {
            using var server = ServerSide.LoggedIn();
            UIBonus bonus = OpenBonusCentre();
            var device = AndroidJavaObject.OnCall;
            AndroidJavaObject.OnCall = (className, member, args) =>
            {
                if (member != "OpenRewardVideo") return device(className, member, args);
                Host.Post(() => GameObject.Find("AdboxManager").SendMessage("OnRewardedVideoShowFailed", "show failed"));
                return null;
            };
            try
            {
                bonus.OnBtnAdGetClickCall();
                Assert.NotNull(UIManager.GetUI<UITipsLoadingPanel>());
                Booted.Frames(() => UIManager.GetUI<UITipsLoadingPanel>() == null);
            }
            finally { AndroidJavaObject.OnCall = device; }
        }

        // A friend's invitation pushed in the hall pops up; accepting it enters the friend's 2v2 group.
        [Fact]
        public void AcceptedInvitationEntersTheInvitersGroup()
        {
            using var server = ServerSide.LoggedIn();
            server.SendNewPlayerGameData();
            Booted.Loaded(SceneName.Hall);
            // Registered in the hall by its first hall_friend reply.
            ApplicationFacade.Instance.RetrieveProxyAndRegister<FriendSystemProxy>();
            server.Send("""{"cmd":"notice5","result":{"action":"personal_msg","msgInfo":{"userId":20001,"nick":"Friend20001","purl":"","sex":1,"content":"来打2v2","extInfo":{"groupId":"300001","roomType":"2v2_room","gameMode":"xueliu"}}}}""");
            Booted.Frames(() => UIManager.GetUI<UIFriendInvitePanel>() != null);
            UIManager.GetUI<UIFriendInvitePanel>().OnBtnConfirmClick(null, null, null);
            Assert.Equal("300001", server.NextOf("hall_room", "enter")["groupId"].ToString());

            server.Send("""{"cmd":"hall_room","result":{"action":"enter","errCode":0}}""");
            Booted.Frames(() => UIManager.GetUI<Room2v2UI>() != null);
            UIManager.DestroyUI(Room2v2UI.Name);
        }
    }
}

using UnityEngine.UI;

namespace Game.Tests
{
    // Come-back event, treasure bowl, shake award and the 2v2 activity, through their commands and SvrCmds.
    [Collection("Program")]
    public class ActivityMoreTests
    {
        [Fact]
        public void ComeBackReplyGivesTheConfiguredDaysWithTodayClaimable()
        {
            using var server = ServerSide.LoggedIn();
            _ = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
            var heard = new Heard("RefreshComeBackLoginUI");
            try
            {
                server.Send("""
                    {"cmd":"olduser_task","result":{"action":"query","receiveCounts":2,"isTodayReward":0,"startTS":1767225600,"endTS":1798761599,
                     "olduserReward":[{"days":1},{"days":2},{"days":3}]}}
                    """);
                Booted.Frames(() => heard.Notes.Count > 0);
                var daily = (ComeBackDailyData)heard.Notes[0].Body;
                Assert.Equal((true, 2), (daily.isTodayReward, daily.receiveCounts));
                Assert.Equal(new[] { 5000, 10000, 15000 }, daily.comeBackDailyRewards.Select(d => d.comeBackDailyRewardsItems[0].count));
            }
            finally { ApplicationFacade.Instance.RemoveMediator(heard.MediatorName); }
        }

        [Fact]
        public void TreasureBowlQueryReplyFillsTheBowl()
        {
            using var server = ServerSide.LoggedIn();
            JuBaoPenData bowl = ApplicationFacade.Instance.RetrieveProxyAndRegister<JuBaoPenProxy>().GetData;
            ApplicationFacade.Instance.SendNotification("QueryJubaopenMessage", new QueryJubaopenParam { getNewbeeCard = true });
            Assert.True(server.NextOf("jubaopen", "query")["getNewbeeCard"].ToBool());
            server.Send("""
                {"cmd":"jubaopen","result":{"action":"query","isgetReward":1,"todayReceiveCoin":3500,"basinPeak":20000,"todaySavePercent":10,
                 "products":[["jbp_gift_1",1],["jbp_gift_2",0],["short"]]}}
                """);
            Booted.Frames(() => bowl.todayReceiveCoin == 3500);
            Assert.True(bowl.isgetReward);
            Assert.Equal(new[] { ("jbp_gift_1", true), ("jbp_gift_2", false) }, bowl.products.Select(p => (p.productsID, p.isCanGet)));
        }

        [Fact]
        public void ShakeAwardStatusReplyOpensTheClaim()
        {
            using var server = ServerSide.LoggedIn();
            GameData game = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>().GetData;
            game.canReceiveAward = false;
            server.Send("""{"cmd":"piecewise_reward","result":{"action":"get","showpanel":true,"canreceive":true,"times":"12:00:00-14:00:00;18:00:00-20:00:00"}}""");
            Booted.Frames(() => game.canReceiveAward);
            Assert.Equal((true, "12:00:00-14:00:00;18:00:00-20:00:00"), (game.showPanel, game.saActivityTimes));
        }

        // The shake award panel opened after a status reply with these windows, the server's clock at noon local time.
        static UIShakeAwardPanel ShakeAwardPanelAtNoon(ServerSide server, string times)
        {
            GameData game = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>().GetData;
            // Server seconds that the panel, adding them to the epoch in local time, reads as noon.
            game.svrTime = (long)(new DateTime(2026, 1, 1, 12, 0, 0) - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds;
            server.Send($$$"""{"cmd":"piecewise_reward","result":{"action":"get","showpanel":true,"canreceive":true,"times":"{{{times}}}"}}""");
            Booted.Frames(() => game.saActivityTimes == times);
            ApplicationFacade.Instance.CreateUIHandle(nameof(UIShakeAwardPanel));
            Booted.Frames(() => UIManager.GetUI<UIShakeAwardPanel>() != null);
            return UIManager.GetUI<UIShakeAwardPanel>();
        }

        // At noon the morning window has expired and the evening one is not yet open.
        [Fact]
        public void ShakeAwardBetweenWindowsReadsTheFirstExpiredAndTheSecondNotYetOpen()
        {
            using var server = ServerSide.LoggedIn();
            UIShakeAwardPanel panel = ShakeAwardPanelAtNoon(server, "08:00:00-10:00:00;18:00:00-20:00:00");
            var labels = (panel.txTime1.Text, panel.txTime2.Text);
            UIManager.DestroyUI(UIShakeAwardPanel.Name, true);
            Assert.Equal(("08:00-10:00 已过期", "18:00-20:00 未开启"), labels);
        }

        // A single configured window is labelled, and the panel opens its claim (the button live, not greyed).
        [Fact]
        public void ShakeAwardOfOneWindowLabelsItAndOpensTheClaim()
        {
            using var server = ServerSide.LoggedIn();
            UIShakeAwardPanel panel = ShakeAwardPanelAtNoon(server, "11:00:00-13:00:00");
            bool Shown(string name) => panel.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject.activeSelf;
            var opened = (panel.txTime1.Text, Shown("btn"), Shown("btn_gray"));
            UIManager.DestroyUI(UIShakeAwardPanel.Name, true);
            Assert.Equal(("11:00-13:00 开启中", true, false), opened);
        }

        // A small award fills the pot by time alone and ends in its reward.
        [Fact]
        public void ShakeAwardOfFewCoinsFillsByTimeAndShowsTheReward()
        {
            using var server = ServerSide.LoggedIn();
            _ = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
            // A reward pop-up still open from earlier would be reused as it is.
            while (UIManager.GetUI<UITipsPrizePanel>() != null) UIManager.DestroyUI(UITipsPrizePanel.Name);
            ApplicationFacade.Instance.CreateUIHandle(nameof(UIShakeAwardPanel));
            Booted.Frames(() => UIManager.GetUI<UIShakeAwardPanel>() != null);
            server.Send("""{"cmd":"piecewise_reward","result":{"action":"receive","chip":100}}""");
            Booted.Frames(() => UIManager.GetUI<UITipsPrizePanel>()?.GetComponentsInChildren<Text>(true).Any(t => t.text == "100金币") == true);
            UIManager.DestroyUI(UITipsPrizePanel.Name);
            UIManager.DestroyUI(UIShakeAwardPanel.Name, true);
        }

        [Fact]
        public void TaskListHandsThe2v2TaskToTheActivity()
        {
            using var server = ServerSide.LoggedIn();
            var heard = new Heard("UI2v2ActivityRefreshTask");
            try
            {
                server.Send("""{"cmd":"happybag5","result":{"action":"list","tasks":[[7,101167,1,1,0]]}}""");
                Booted.Frames(() => heard.Notes.Count > 0);
                var task = ((List<RefreshTaskData>)heard.Notes[0].Body).Single().taskCompleteDetail;
                Assert.Equal((7, 101167, 1), (task.taskId, task.kindId, task.status));
            }
            finally { ApplicationFacade.Instance.RemoveMediator(heard.MediatorName); }
        }
    }
}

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
            // The listener is removed in finally, so a failed assert does not leave it hearing
            // later tests.
            try
            {
                server.Send("""
                    {"cmd":"olduser_task","result":{"action":"query","receiveCounts":2,"isTodayReward":0,"startTS":1767225600,"endTS":1798761599,
                     "olduserReward":[{"days":1},{"days":2},{"days":3}]}}
                    """);
                Booted.Frames(() => heard.Notes.Count > 0);
                var daily = (ComeBackDailyData)heard.Notes[0].Body;
                // isTodayReward 0 in the reply comes out as true, meaning today's reward can still
                // be taken.
                Assert.Equal((true, 2), (daily.isTodayReward, daily.receiveCounts));
                // The reply lists only days. The counts 5000, 10000 and 15000 come from what the
                // client holds for days 1 to 3.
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
            // The flag given with the notification is carried into the outgoing query.
            Assert.True(server.NextOf("jubaopen", "query")["getNewbeeCard"].ToBool());
            server.Send("""
                {"cmd":"jubaopen","result":{"action":"query","isgetReward":1,"todayReceiveCoin":3500,"basinPeak":20000,"todaySavePercent":10,
                 "products":[["jbp_gift_1",1],["jbp_gift_2",0],["short"]]}}
                """);
            Booted.Frames(() => bowl.todayReceiveCoin == 3500);
            Assert.True(bowl.isgetReward);
            // The one-element product entry is dropped, and the second entry (1 or 0) is read as
            // isCanGet.
            Assert.Equal(new[] { ("jbp_gift_1", true), ("jbp_gift_2", false) }, bowl.products.Select(p => (p.productsID, p.isCanGet)));
        }

        [Fact]
        public void ShakeAwardStatusReplyOpensTheClaim()
        {
            using var server = ServerSide.LoggedIn();
            GameData game = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>().GetData;
            // Starting from false lets the wait below see the reply's effect rather than an
            // earlier state.
            game.canReceiveAward = false;
            server.Send("""{"cmd":"piecewise_reward","result":{"action":"get","showpanel":true,"canreceive":true,"times":"12:00:00-14:00:00;18:00:00-20:00:00"}}""");
            Booted.Frames(() => game.canReceiveAward);
            Assert.Equal((true, "12:00:00-14:00:00;18:00:00-20:00:00"), (game.showPanel, game.saActivityTimes));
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
            // The reply's chip of 100 shows up as the reward text once the pot has filled.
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
                // Single also checks that the one task in the list is the only one handed on.
                var task = ((List<RefreshTaskData>)heard.Notes[0].Body).Single().taskCompleteDetail;
                Assert.Equal((7, 101167, 1), (task.taskId, task.kindId, task.status));
            }
            finally { ApplicationFacade.Instance.RemoveMediator(heard.MediatorName); }
        }
    }
}

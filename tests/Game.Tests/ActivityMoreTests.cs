using System.Collections.Generic;
using System.Linq;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using Xunit;

namespace Game.Tests
{
    // Jobs 54-57: come-back event, treasure bowl, shake award and the 2v2 activity, through their commands and SvrCmds.
    [Collection("Program")]
    public class ActivityMoreTests
    {
        static ServerSide Session()
        {
            MonoSingleton<ReconnectHelper>.Instance.Dispose();
            Booted.Frames(() => !SocketGate.Instance.IsConnecting && !SocketGate.Instance.IsConnected);
            var server = new ServerSide();
            TalnotiaSDK.Instance.onCallScriptFunction(
                $$$"""{"cmd":"native_login_success","responseData":"{\"userId\":10001,\"authorCode\":\"code1\",\"userName\":\"Guest10001\",\"token\":\"tok\",\"tcpsrv\":{\"ip\":\"127.0.0.1\",\"port\":{{{server.Port}}},\"wsport\":0}}"}""");
            server.Accept();
            server.SendSeed();
            Assert.Equal("bind_user5", server.Next()["cmd"].ToString());
            return server;
        }

        static JsonData NextOf(ServerSide server, string cmd, string action)
        {
            for (JsonData r = server.Next(); ; r = server.Next())
                if (r["cmd"].ToString() == cmd && r["params"]["action"]?.ToString() == action) return r["params"];
        }

        // The bodies of one notification, as a screen's mediator would get them.
        class Heard : Mediator
        {
            readonly string name;
            public readonly List<object> Bodies = new List<object>();
            public Heard(string name) : base("ActivityMoreTests.Heard") { this.name = name; ApplicationFacade.Instance.RegisterMediator(this); }
            public override string[] ListNotificationInterests() => new[] { name };
            public override void HandleNotification(INotification n) => Bodies.Add(n.Body);
        }

        [Fact]
        public void ComeBackReplyGivesTheConfiguredDaysWithTodayClaimable()
        {
            using var server = Session();
            _ = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
            var heard = new Heard("RefreshComeBackLoginUI");
            try
            {
                server.Send("""
                    {"cmd":"olduser_task","result":{"action":"query","receiveCounts":2,"isTodayReward":0,"startTS":1767225600,"endTS":1798761599,
                     "olduserReward":[{"days":1},{"days":2},{"days":3}]}}
                    """);
                Booted.Frames(() => heard.Bodies.Count > 0);
                var daily = (ComeBackDailyData)heard.Bodies[0];
                Assert.Equal((true, 2), (daily.isTodayReward, daily.receiveCounts));
                Assert.Equal(new[] { 5000, 10000, 15000 }, daily.comeBackDailyRewards.Select(d => d.comeBackDailyRewardsItems[0].count));
            }
            finally { ApplicationFacade.Instance.RemoveMediator(heard.MediatorName); }
        }

        [Fact]
        public void TreasureBowlQueryReplyFillsTheBowl()
        {
            using var server = Session();
            JuBaoPenData bowl = ApplicationFacade.Instance.RetrieveProxyAndRegister<JuBaoPenProxy>().GetData;
            ApplicationFacade.Instance.SendNotification("QueryJubaopenMessage", new QueryJubaopenParam { getNewbeeCard = true });
            Assert.True(NextOf(server, "jubaopen", "query")["getNewbeeCard"].ToBool());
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
            using var server = Session();
            GameData game = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>().GetData;
            game.canReceiveAward = false;
            server.Send("""{"cmd":"piecewise_reward","result":{"action":"get","showpanel":true,"canreceive":true,"times":"12:00:00-14:00:00;18:00:00-20:00:00"}}""");
            Booted.Frames(() => game.canReceiveAward);
            Assert.Equal((true, "12:00:00-14:00:00;18:00:00-20:00:00"), (game.showPanel, game.saActivityTimes));
        }

        [Fact]
        public void TaskListHandsThe2v2TaskToTheActivity()
        {
            using var server = Session();
            var heard = new Heard("UI2v2ActivityRefreshTask");
            try
            {
                server.Send("""{"cmd":"happybag5","result":{"action":"list","tasks":[[7,101167,1,1,0]]}}""");
                Booted.Frames(() => heard.Bodies.Count > 0);
                var task = ((List<RefreshTaskData>)heard.Bodies[0]).Single().taskCompleteDetail;
                Assert.Equal((7, 101167, 1), (task.taskId, task.kindId, task.status));
            }
            finally { ApplicationFacade.Instance.RemoveMediator(heard.MediatorName); }
        }
    }
}

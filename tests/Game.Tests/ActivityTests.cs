namespace Game.Tests
{
    // Sign-in, bonus centre, tasks and the activity centre, through their commands and SvrCmds.
    [Collection("Program")]
    public class ActivityTests
    {
        static GameData Game => ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>().GetData;

        [Fact]
        public void DailyLoginReplyMarksTheDaysNotYetClaimed()
        {
            using var server = ServerSide.LoggedIn();
            _ = Game;
            DailyLoginData daily = ApplicationFacade.Instance.RetrieveProxyAndRegister<DailyLoginProxy>().GetData;
            server.Send("""{"cmd":"daily_login","result":{"action":"query","accumulateDays":3,"lastReceiveDays":1}}""");
            Booted.Frames(() => daily.accumulateDays == 3);
            // With 3 days accumulated and 1 already claimed, days 2 and 3 are the ones left to
            // claim.
            Assert.Equal(new[] { 2, 3 }, daily.dailyLoginRewards.Where(r => r.status).Select(r => r.days));
        }

        [Fact]
        public void ReliefFundClaimUpdatesTheChips()
        {
            using var server = ServerSide.LoggedIn();
            RoleData role = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>().GetData;
            ApplicationFacade.Instance.SendNotification("GetDailyGive", "recieve");
            server.NextOf("daily_free_give", "recieve");
            server.Send("""{"cmd":"daily_free_give","result":{"action":"recieve","ok":1,"deltaChip":2000,"finalChip":52000}}""");
            // The chips end at the reply's finalChip, 52000.
            Booted.Frames(() => role.chip == 52000);
        }

        [Fact]
        public void TaskClaimSendsTheTaskAndKind()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.SendNotification("happyBag", new TaskGetRewardData { action = "getreward", taskId = 2, kindId = 101002 });
            var claim = server.NextOf("happybag5", "getreward");
            // The kind goes out as itemId, and double is sent as 0 when not asked for.
            Assert.Equal((2, 101002, 0), (claim["taskId"].ToInt32(), claim["itemId"].ToInt32(), claim["double"].ToInt32()));
        }

        // The hall's tasks count as all finished once each of them is claimed (status 2), and not before.
        [Fact]
        public void TaskListReportsAllTasksFinishedOnlyWhenEachIsClaimed()
        {
            TaskData tasks = ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>().GetData;
            // The command runs directly on the reply with no server or frames, so its effect can
            // be checked at once.
            new happyBagSvrCmd().Execute(Booted.Reply("""{"cmd":"happybag5","result":{"action":"list","tasks":[[1,101001,3,2,1],[2,101002,20,2,1],[3,101003,10,2,1]]}}"""));
            Assert.True(tasks.IsNormalTaskAllFinish);
            new happyBagSvrCmd().Execute(Booted.Reply("""{"cmd":"happybag5","result":{"action":"list","tasks":[[1,101001,1,0,0],[2,101002,20,1,0],[3,101003,0,0,0]]}}"""));
            // Task 2 is only claimable (status 1) and the others are not done (status 0), so the
            // set is not finished.
            Assert.False(tasks.IsNormalTaskAllFinish);
        }

        [Fact]
        public void TaskCheckReplyListsTheTargetActivityWithItsConfiguredTasks()
        {
            using var server = ServerSide.LoggedIn();
            // Clearing the list lets the wait below tell when the new reply has been handled.
            Game.activityDatas = null;
            server.Send("""
                {"cmd":"happybag5","result":{"action":"task_check","activitys":[{"name":"对局达人","desc":"d","activityType":2,"IsNew":1,"IsHot":0,
                 "startTime":"2026-01-01 00:00:00","endTime":"2026-12-31 23:59:59","taskList":[[11,108001,3,1,0],[12,108002,3,0,0]]}]}}
                """);
            Booted.Frames(() => Game.activityDatas != null);
            ActivityData target = Game.activityDatas.Single();
            // The reply gives only the kind ids. Each description comes from what the client holds
            // for that kind.
            Assert.Equal(new[] { "完成3局游戏", "完成10局游戏" }, target.subTask.Select(t => t.kindIdData.desc));
            // Task 11 is claimable and task 12 not done, so nothing is claimed and the activities
            // are not all finished.
            Assert.False(Game.isAllActivityFinish);
        }
    }
}

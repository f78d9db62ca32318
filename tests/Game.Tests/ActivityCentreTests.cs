using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Game.Tests
{
    // The activity centre's other kinds, the pushed relief offer, task rewards and the come-back tab dots.
    [Collection("Program")]
    public class ActivityCentreTests
    {
        static GameData Game => ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>().GetData;

        [Fact]
        public void FragmentsEncouragementAndRedressActivitiesShowWithTheirPieces()
        {
            using var server = ServerSide.LoggedIn();
            var panel = OpenActivityPanel(server);
            server.Send("""
                {"cmd":"happybag5","result":{"action":"task_check","activitys":[
                 {"name":"累积对局","desc":"d","activityType":0,"IsNew":1,"IsHot":0,"startTime":"2026-01-01 00:00:00","endTime":"2026-12-31 23:59:59","taskList":[[21,109001,4,2,0],[22,109002,4,0,0],[23,109003,4,0,0]]},
                 {"name":"对局补偿","desc":"d","activityType":1,"IsNew":0,"IsHot":0,"startTime":"2026-01-01 00:00:00","endTime":"2026-12-31 23:59:59","taskList":[[31,110001,5,1,0]]},
                 {"name":"碎片兑换","desc":"d","activityType":9,"IsNew":1,"IsHot":0,"startTime":"2026-01-01 00:00:00","endTime":"2026-12-31 23:59:59","taskList":[]}]}}
                """);
            server.Send("""
                {"cmd":"hall_activity","result":{"action":"query_piece","pieceCnt":12,"consumeList":[
                 {"Id":111001,"piece_count":10,"exchangeStatus":0,"items":[{"itemId":"item:4513","count":1}]},
                 {"Id":111002,"piece_count":30,"exchangeStatus":-1,"items":[{"itemId":"item:4515","count":1}]}]}}
                """);
            Transform Page(int i) => panel.GetComponentsInChildren<LGui.LGuiRootMgr>(true).FirstOrDefault(m => m.name == "M_Activity_Shuipian_Page_2_" + i)?.transform;
            Booted.Frames(() => Page(1)?.Find("ShuipianIconContent/Shuipian_Icon/Shuipian_num_01").GetComponent<Text>().text == "12");
            Assert.Equal((true, false), (Page(0).Find("btn_get").gameObject.activeSelf, Page(1).Find("btn_get").gameObject.activeSelf));
            var names = panel.GetComponentsInChildren<LGui.LGuiRootMgr>(true).Select(m => m.name).ToList();
            Assert.Contains("M_Activity_Encourage_0", names);
            Assert.Contains("M_Activity_Redress_1", names);
            // The claimable redress task lights its own tab.
            var redressTab = panel.GetComponentsInChildren<LGui.LGuiRootMgr>(true).First(m => m.name == "Activity_Common_1").transform;
            Booted.Frames(() => redressTab.Find("Content/KeLingIcon")?.gameObject.activeSelf == true);
            UIManager.DestroyUI(UIActivityPanel.Name);
        }

        // The activity panel opened, its first task_check and query_piece requests read.
        static UIActivityPanel OpenActivityPanel(ServerSide server)
        {
            _ = Game;
            ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>();
            ApplicationFacade.Instance.CreateUIHandle(UIActivityPanel.Name);
            server.NextOf("hall_activity", "query_piece");
            return UIManager.GetUI<UIActivityPanel>();
        }

        // A task_check reply listing these activities, run until the program has taken it.
        static void SendActivities(ServerSide server, params string[] activities)
        {
            var before = Game.activityDatas;
            server.Send("""{"cmd":"happybag5","result":{"action":"task_check","activitys":[""" + string.Join(",", activities) + "]}}");
            Booted.Frames(() => Game.activityDatas != before);
        }

        static string Activity(string name, int type, string tasks) =>
            $$"""{"name":"{{name}}","desc":"d","activityType":{{type}},"IsNew":0,"IsHot":0,"startTime":"2026-01-01 00:00:00","endTime":"2026-12-31 23:59:59","taskList":[{{tasks}}]}""";

        [Fact]
        public void ActivityLeftOutOfARefreshLosesItsTabAndPanel()
        {
            using var server = ServerSide.LoggedIn();
            var panel = OpenActivityPanel(server);
            var encourage = Activity("累积对局", 0, "[21,109001,4,2,0],[22,109002,4,0,0],[23,109003,4,0,0]");
            SendActivities(server, encourage, Activity("对局补偿", 1, "[31,110001,5,1,0]"));
            SendActivities(server, encourage);
            var names = panel.GetComponentsInChildren<Transform>(true).Select(t => t.name).ToList();
            Assert.DoesNotContain("Activity_Common_1", names);
            Assert.DoesNotContain("M_Activity_Redress_1", names);
            UIManager.DestroyUI(UIActivityPanel.Name);
        }

        [Fact]
        public void TabOfAnActivityAddedAfterAnotherWentShowsItsOwnPanel()
        {
            using var server = ServerSide.LoggedIn();
            var panel = OpenActivityPanel(server);
            var redress = Activity("对局补偿", 1, "[31,110001,5,1,0]");
            var target = Activity("对局达人", 2, "[11,108001,3,2,0],[12,108002,3,0,0]");
            // The first activity goes; a New Year activity, not shown in this panel, takes its place in the list.
            var festival = Activity("快乐2v2", 8, "[81,108031,0,0,0]");
            SendActivities(server, Activity("累积对局", 0, "[21,109001,4,2,0],[22,109002,4,0,0],[23,109003,4,0,0]"), redress, target);
            SendActivities(server, festival, redress, target);
            SendActivities(server, festival, redress, target, Activity("周末对局", 0, "[24,109001,1,0,0],[25,109002,1,0,0],[26,109003,1,0,0]"));
            var roots = panel.GetComponentsInChildren<LGui.LGuiRootMgr>(true);
            var newTab = roots.First(m => m.name.StartsWith("Activity_Common_") && ((LGui.LGuiText)m.Get("Tx_Activity")).Text == "周末对局");
            Booted.Click(newTab.Get("btn_Common").transform);
            bool Shown(string panelName) => roots.First(m => m.name == panelName).gameObject.activeSelf;
            Assert.Equal((true, false, false), (Shown("M_Activity_Encourage_2"), Shown("M_Activity_Redress_1"), Shown("M_Activity_Target_2")));
            UIManager.DestroyUI(UIActivityPanel.Name);
        }

        [Fact]
        public void EncouragementGiftBadgesFollowTheirOwnTasksAfterATwoTaskRedress()
        {
            using var server = ServerSide.LoggedIn();
            _ = Game;
            ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>();
            // The badge systems start before the replies come, as the hall starts them.
            var badges = Singleton<RedPointManager>.instance.GetRedPoinSystemByName(RedPointActivitySystem.Name);
            // The redress's two tasks share the one redress kind in the task config.
            SendActivities(server,
                Activity("对局补偿", 1, "[31,110001,5,0,0],[32,110001,5,0,0]"),
                Activity("累积对局", 0, "[21,109001,20,2,0],[22,109002,20,2,0],[23,109003,20,1,0]"));
            Assert.Equal(new[] { false, false, true }, new[] { 1, 2, 3 }.Select(n => badges.GetNodeState("M_Activity_Encourage_1/gift" + n)));
        }

        [Fact]
        public void PushedReliefOfferShowsItsAmountAndClaimingSendsIt()
        {
            using var server = ServerSide.LoggedIn();
            server.Send("""{"cmd":"todo_tasks","result":{"tasks":[{"action":"daily_free_give","params":{"dailyFreeGiveMaxCount":2,"dailyFreeGiveCountLeft":2,"dailyFreeGiveAmount":2000}}]}}""");
            Booted.Frames(() => UIManager.GetUI<UIDailyGivePanel>() != null);
            var panel = UIManager.GetUI<UIDailyGivePanel>();
            Assert.Equal("x2000", panel.txMoneyNum.Text);
            panel.btnYes.OnPointerClick(new PointerEventData(EventSystem.current));
            server.NextOf("daily_free_give", "recieve");
            UIManager.DestroyUI(UIDailyGivePanel.Name);
        }

        [Fact]
        public void TaskRewardShowsItsAmount()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>();
            server.Send("""{"cmd":"happybag5","result":{"action":"getreward","taskId":1,"kindId":101001}}""");
            Booted.Frames(() => UIManager.GetUI<UITipsPrizePanel>() != null);
            Assert.Contains("2000金币", UIManager.GetUI<UITipsPrizePanel>().GetComponentsInChildren<Text>(true).Select(t => t.text));
            UIManager.DestroyUI(UITipsPrizePanel.Name);
        }

        [Fact]
        public void ComeBackSignInTabShowsItsDotWhenTodayIsClaimable()
        {
            using var server = ServerSide.LoggedIn();
            _ = Game;
            ApplicationFacade.Instance.CreateUIHandle(UIComeBack.Name);
            Booted.Frames(() => UIManager.GetUI<UIComeBack>() != null);
            server.Send("""
                {"cmd":"olduser_task","result":{"action":"query","receiveCounts":2,"isTodayReward":0,"startTS":1767225600,"endTS":1798761599,
                 "olduserReward":[{"days":1},{"days":2},{"days":3}]}}
                """);
            var tab = UIManager.GetUI<UIComeBack>().GetComponentsInChildren<LGui.LGuiRootMgr>(true).First(m => m.name == "M_huigui_btn_0").transform;
            Booted.Frames(() => tab.Find("Content/KeLingIcon")?.gameObject.activeSelf == true);
            UIManager.DestroyUI(UIComeBack.Name);
        }
    }
}

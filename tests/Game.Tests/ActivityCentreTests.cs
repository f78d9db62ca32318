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
            // Touching Game registers its proxy, so it exists when the replies below are handled.
            _ = Game;
            ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>();
            ApplicationFacade.Instance.CreateUIHandle(UIActivityPanel.Name);
            // Opening the panel asks for the piece count. The replies are sent only after that
            // request has been seen.
            server.NextOf("hall_activity", "query_piece");
            // In each task entry the fourth number is the status (1 claimable, 2 claimed), as
            // these tests read it.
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
            var panel = UIManager.GetUI<UIActivityPanel>();
            // The page may not be built yet, so a missing one gives null rather than throwing.
            Transform Page(int i) => panel.GetComponentsInChildren<LGui.LGuiRootMgr>(true).FirstOrDefault(m => m.name == "M_Activity_Shuipian_Page_2_" + i)?.transform;
            // The label reads pieceCnt (12) only once both replies have been handled and the pages
            // built.
            Booted.Frames(() => Page(1)?.Find("ShuipianIconContent/Shuipian_Icon/Shuipian_num_01").GetComponent<Text>().text == "12");
            // Page 0 needs 10 pieces with exchangeStatus 0, and page 1 needs 30 with
            // exchangeStatus -1. With 12 pieces, only page 0's button shows.
            Assert.Equal((true, false), (Page(0).Find("btn_get").gameObject.activeSelf, Page(1).Find("btn_get").gameObject.activeSelf));
            var names = panel.GetComponentsInChildren<LGui.LGuiRootMgr>(true).Select(m => m.name).ToList();
            // Names end in the activity's index in the reply: type 0 comes first and type 1
            // second.
            Assert.Contains("M_Activity_Encourage_0", names);
            Assert.Contains("M_Activity_Redress_1", names);
            // The claimable redress task lights its own tab.
            var redressTab = panel.GetComponentsInChildren<LGui.LGuiRootMgr>(true).First(m => m.name == "Activity_Common_1").transform;
            // The icon may not exist yet, so a missing one counts as not shown.
            Booted.Frames(() => redressTab.Find("Content/KeLingIcon")?.gameObject.activeSelf == true);
            // The tests share one program, so the panel is removed before the next test runs.
            UIManager.DestroyUI(UIActivityPanel.Name);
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
            // The reply carries no amount, so the 2000 shown comes from what the client holds for
            // kind 101001.
            Assert.Contains("2000金币", UIManager.GetUI<UITipsPrizePanel>().GetComponentsInChildren<Text>(true).Select(t => t.text));
            UIManager.DestroyUI(UITipsPrizePanel.Name);
        }

        [Fact]
        public void ComeBackSignInTabShowsItsDotWhenTodayIsClaimable()
        {
            using var server = ServerSide.LoggedIn();
            _ = Game;
            // The panel must be open before the reply arrives so that the reply refreshes it.
            ApplicationFacade.Instance.CreateUIHandle(UIComeBack.Name);
            Booted.Frames(() => UIManager.GetUI<UIComeBack>() != null);
            server.Send("""
                {"cmd":"olduser_task","result":{"action":"query","receiveCounts":2,"isTodayReward":0,"startTS":1767225600,"endTS":1798761599,
                 "olduserReward":[{"days":1},{"days":2},{"days":3}]}}
                """);
            var tab = UIManager.GetUI<UIComeBack>().GetComponentsInChildren<LGui.LGuiRootMgr>(true).First(m => m.name == "M_huigui_btn_0").transform;
            // With receiveCounts 2 and isTodayReward 0, today's reward is still to take, so the
            // first tab shows its dot.
            Booted.Frames(() => tab.Find("Content/KeLingIcon")?.gameObject.activeSelf == true);
            UIManager.DestroyUI(UIComeBack.Name);
        }
    }
}

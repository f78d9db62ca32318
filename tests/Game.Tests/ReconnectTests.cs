/*
 * Two scenario tests drive the running client against a scripted server. The first drops the
 * logged-in connection, accepts the client's reconnect, checks that it binds again with its author
 * code and restarts its heartbeat, then ends the reconnect with goto_table5. The second types
 * developer text into the feedback panel to open the debug panel and checks the request sent by
 * its robot button.
 */
using LitJson;
using Xunit;

namespace Game.Tests
{
    // The connection dropped under the client, its reconnect to the same endpoint, the re-bind,
    // the heartbeat it restarts, and goto_table5 ending the reconnect. Also the developer panel.
    [Collection("Program")]
    public class ReconnectTests
    {
        [Fact]
        public void DroppedConnectionReconnectsAndBindsAgain()
        {
            using var server = ServerSide.LoggedIn();
            server.Drop();
            server.Accept();
            // The seed goes out first; the client's next message is expected to be the bind.
            server.SendSeed();
            JsonData bind = server.Next();
            Assert.Equal(("bind_user5", "code1"), (bind["cmd"].ToString(), bind["params"]["authorCode"].ToString()));
            Assert.True(ReconnectHelper.Instance.IsReconnect && ReconnectHelper.Instance.IsConnectSuccess);
            server.NextOf("user5", "heartbeat");

            server.Send("""{"cmd":"goto_table5","result":{"locs":[]}}""");
            // Frames are pumped until the client clears its reconnect flag after goto_table5.
            Booted.Frames(() => !ReconnectHelper.Instance.IsReconnect);
            Assert.Equal("连接成功欢迎回来", UIManager.GetUI<UITipsLoadingPanel>().GetComponentInChildren<UnityEngine.UI.Text>().text);
        }

        [Fact]
        public void DeveloperTextOpensTheDebugPanelWhoseRobotButtonAsksTheTable()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.CreateUIHandle("UIFeedbackPanel");
            Booted.Frames(() => UIManager.GetUI<UIFeedbackPanel>() != null);
            UIManager.GetUI<UIFeedbackPanel>().OnBtnSendCall("@melnerio123o");
            Booted.Frames(() => UIManager.GetUI<DebugUI>() != null);
            // The finally block closes both panels and turns logging off again even when the
            // assertion fails, so later tests in the collection start without them.
            try
            {
                UIManager.GetUI<DebugUI>().OnBtnAddRobotCall();
                Assert.Equal(10001, server.NextOf("table_call", "add_robot")["userId"].ToInt32());
            }
            finally
            {
                UIManager.DestroyUI(UIFeedbackPanel.Name);
                UIManager.DestroyUI(DebugUI.Name);
                HiLog.SetOn(false);
            }
        }
    }
}

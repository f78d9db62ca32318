namespace Game.Tests
{
    // The newcomer's hall guide and account deletion.
    [Collection("Program")]
    public class TeachGuideTests
    {
        [Fact]
        public void NewPlayersHallGuideStartsAndSavesItsStep()
        {
            using var server = ServerSide.LoggedIn();
            // The guide as a logout leaves it for the next player.
            ApplicationFacade.Instance.RetrieveProxyAndRegister<TeachGuideProxy>().Reset();
            // A new player with the new-user reward (newuser.json's game data).
            server.SendNewPlayerGameData(""","new_user_reward5":{"chip":3000,"nday":1,"data":[["user:chip",3000],["item:4513",1]],"rewardHistory":[]}""");

            try
            {
                // A player with no saved steps starts the hall guide at its reward page; the claim shows the player's coins in
                // the top-right bar, and the step reached is saved: the hall (view 0) at Choose, whose tip the hall then shows.
                Transform claim = null;
                Booted.Frames(() => (claim = UIManager.GetUI<TeachGuideUI>()?.transform.Find("canvasRoot_Top/Root/M_xinshoulingqu/btn_Get")) != null);
                Booted.Click(claim);
                Booted.Frames(() => UIManager.GetUI<FixTopRightUI>().Tx_jinbi.Text == "5万");
                JsonData save = server.NextOf("client", "save_data");
                Assert.Equal("TeachGuide", save["save_type"].ToString());
                var views = Enumerable.Range(0, save["datas"]["viewId"].Count).Select(i => save["datas"]["viewId"][i].ToInt32()).ToList();
                Assert.Equal((int)MainStep.Choose, save["datas"]["processId"][views.IndexOf((int)TeachGuideViewType.MainUI)].ToInt32());
                Booted.Frames(() => UIManager.GetUI<TeachGuideUI>()?.GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.text == "选一个玩法吧！") == true);
            }
            finally
            {
                // Out of the hall and logged in again at the login screen, where the tests after this one start.
                Booted.Loaded(SceneName.Hall);
                Booted.QuitToLogin();
                ServerSide.LoggedIn().Dispose();
            }
        }

        [Fact]
        public void AccountDeletionAsksForItsSignAndOpensThePageWithIt()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.CreateUIHandle(UISettingPanel.Name);
            Booted.Frames(() => UIManager.GetUI<UISettingPanel>() != null);
            try
            {
                UIManager.GetUI<UISettingPanel>().OnBtnUserLogoutClickCall();
                Assert.Contains("uid=10001", server.NextOf("user5", "app_account_cancellation")["raw_str"].ToString());
                server.Send("""{"cmd":"user5","params":{"action":"app_account_cancellation"},"result":{"sign_str":"sign1"}}""");
                var account = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
                Booted.Frames(() => account.UserLogoutURL.EndsWith("%26sign%3Dsign1"));
            }
            finally
            {
                UIManager.DestroyUI(UISettingPanel.Name);
            }
        }
    }
}

namespace Game.Tests
{
    // Table skins and backgrounds: one owned in the bag opened in StoreTableUI and worn, the choice kept by the server.
    [Collection("Program")]
    public class StoreTableTests
    {
        [Fact]
        public void BackgroundFromTheBagIsWornThroughTheServer()
        {
            using var server = ServerSide.LoggedIn();
            server.Send("""{"cmd":"store5","result":{"action":"ui","tabs":[{"name":"backGround","items":["TY9999D0006075"]}]}}""");
            RoleData role = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>().GetData;
            ApplicationFacade.Instance.CreateUIHandle(UIBagPanel.Name);
            Booted.Frames(() => UIManager.GetUI<UIBagPanel>() != null);
            server.Send("""{"cmd":"item5","result":{"action":"list","items":[[101,5001,1,0],[104,4702,1,0]],"outDateItems":[]}}""");
            Booted.Frames(() => role.bagData?.details.Any(d => d.itemKindId == 4702) == true);

            // The bag's background cell shows it in StoreTableUI, not yet in use.
            var bagBG = (BagUIBGHandler)UIManager.GetUI<UIBagPanel>().handlerDic[UIBagPanel.BagHandleType.bg].uIHandlerBase;
            bagBG.OnBtnDetailCall(new BagUIBGHandler.BtnDetailArguments { itemKindId = 4702, itemId = 104 });
            Booted.Frames(() => UIManager.GetUI<StoreTableUI>() != null);
            var view = UIManager.GetUI<StoreTableUI>();
            Assert.True(view.rootMgr.Get("btn_use").gameObject.activeSelf);

            // Its use button asks the server to wear that bag item; the answer makes it the worn background.
            view.OnBtnEquipClickCall();
            Assert.Equal(104, (int)server.NextOf("item5", "wear")["itemId"]);
            server.Send("""{"cmd":"item5","result":{"action":"wear","itemData":[104,4702,1,0]}}""");
            Booted.Frames(() => role.wearingBGData.itemKindId == 4702);
            Assert.Equal("使用中", ((LGui.LGuiText)view.rootMgr.Get("Tx_other")).Text);
            UIManager.DestroyUI(StoreTableUI.Name);
            UIManager.DestroyUI(UIBagPanel.Name);
        }
    }
}

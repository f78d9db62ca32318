namespace Game.Tests
{
    // A real-money charge answered unpaid by the device, a diamond exchange delivered by the
    // server, and the VIP month card state.
    [Collection("Program")]
    public class ShopTests
    {
        static RoleChargeData Charge => ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleChargeDataProxy>().DataObject;

        [Fact]
        public void DiamondPackChargeAnsweredUnpaidEndsAsAFailedPayment()
        {
            using var server = ServerSide.LoggedIn();
            // As ShopZuanShiUIPanel's pack button asks for it.
            ChargeCmd.ChargeRequest(new ChargeRuestData { chargeType = ChargeRequestType.Charge, productId = "TY9999D0006001", displayName = "60钻石", price = 6 });
            Assert.Equal("TY9999D0006001", Charge.chargeRuestData.productId);
            // The device's native_pay_failed reaches native_pay_failSdkCmd: the pending charge is cleared, its message shown.
            Booted.Frames(() => Charge.chargeRuestData.productId == null);
            Assert.Equal("支付失败", UIManager.GetUI<UITipsSystemPanel>().txTips.Text);
            UIManager.DestroyUI(UITipsSystemPanel.Name);
        }

        [Fact]
        public void DiamondExchangeIsDeliveredAndTheStoreReloads()
        {
            using var server = ServerSide.LoggedIn();
            // Registered in the hall (user_info5, store5 and monthcard replies); the delivery reaches all three.
            RoleData role = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>().GetData;
            ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreProxy>();
            ApplicationFacade.Instance.RetrieveProxyAndRegister<VIPProxy>();
            // As ShopJinBiUIPanel's coin pack asks for it with enough diamonds.
            ChargeCmd.ChargeRequest(new ChargeRuestData { chargeType = ChargeRequestType.Change, productId = "TY9999D0006011", displayName = "1万金币" });
            Assert.Equal("TY9999D0006011", server.NextOf("store5", "in_app_diamond_buy")["prodId"].ToString());

            server.Send("""{"cmd":"update_notify5","result":{"changes":["item"],"changeDetails":{"item":{"user:chip":[10000,60000],"user:diamond":[-10,10]}}}}""");
            server.Send("""{"cmd":"prod_delivery5","result":{"prodId":"TY9999D0006011","assetItems":[["user:chip",10000]]}}""");
            server.NextOf("store5", "history");
            server.NextOf("store5", "ui");
            Assert.Equal((60000L, 10L), (role.chip, role.diamond));
            Assert.Null(Charge.chargeRuestData.productId);
            UIManager.DestroyUI(UITipsPrizePanel.Name);
        }

        [Fact]
        public void MonthCardPanelReplyFillsTheVipState()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>().GetData.svrTime = 1767225600;
            ApplicationFacade.Instance.SendNotification(VIPNotification.RequestState);
            server.NextOf("monthcard", "panel");
            server.Send("""{"cmd":"monthcard","params":{"action":"panel"},"result":{"vipinfo":{"curamount":12,"1":{"time":1769817600,"dailyvipreward":true},"privilegetag":{"1":{"time":1769817600}}}}}""");
            VIPData vip = ApplicationFacade.Instance.RetrieveProxyAndRegister<VIPProxy>().GetData;
            Booted.Frames(() => vip.curRechargeAmount == 12);
            Assert.Equal((1769817600L, true, false), (vip.vipLvDeadlineInSec[0], vip.canGetDailyAward[0], vip.canGetDailyAward[1]));
            // The privilege still runs, so its daily gift can be bought.
            Assert.True(vip.canBuyDailyGift[0]);
        }
    }
}

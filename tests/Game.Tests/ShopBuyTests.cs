using LGui;
using UnityEngine.EventSystems;

namespace Game.Tests
{
    // In the store: a suit bought by its product id, and the happy-bag tab's daily offer going to
    // payment, answered unpaid by the device.
    [Collection("Program")]
    public class ShopBuyTests
    {
        // The store opened once the server's store5 ui reply (as the hall asks for it) is read.
        static StoreUI OpenStore(ServerSide server, string tab, Func<StoreProxy, bool> read)
        {
            ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
            var proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreProxy>();
            server.Send("""{"cmd":"store5","result":{"action":"ui","tabs":[TAB]}}""".Replace("TAB", tab));
            Booted.Frames(() => read(proxy));
            ApplicationFacade.Instance.CreateUIHandle(StoreUI.Name);
            Booted.Frames(() => UIManager.GetUI<StoreUI>() != null);
            return UIManager.GetUI<StoreUI>();
        }

        // A tap on an LGui widget, as the event system delivers it.
        static void Tap(LGuiBase widget) => widget.OnPointerClick(new PointerEventData(EventSystem.current));

        [Fact]
        public void BuyingASuitSendsItsProductId()
        {
            using var server = ServerSide.LoggedIn();
            var store = OpenStore(server, """{"name":"suit","items":["TY9999D0006072"]}""", p => p.GetData.storeSuitDatas.ContainsKey("TY9999D0006072"));
            // The suit's buy button opens the buy box; its pay button buys the chosen option.
            Tap(store.handlerDic[StoreUI.StoreHandlerTpye.Suit].uIHandlerBase.GetComponentsInChildren<LGuiBase>(true).First(b => b.name == "btn_Assets_Shop"));
            Booted.Frames(() => UIManager.GetUI<StoreBuyUI>() != null);
            Tap(UIManager.GetUI<StoreBuyUI>().btn_get);
            Assert.Equal("TY9999D0006072", server.NextOf("store5", "in_app_diamond_buy")["prodId"]?.ToString());
            UIManager.DestroyUI(StoreBuyUI.Name);
            UIManager.DestroyUI(StoreUI.Name);
        }

        [Fact]
        public void HappyBagOfferGoesToPaymentAndIsAnsweredUnpaid()
        {
            using var server = ServerSide.LoggedIn();
            RoleData role = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>().GetData;
            long chip = role.chip;
            var store = OpenStore(server, """{"name":"dailyPreferential","dailyPreferentialInfo":["1","TY9999D0006076"]}""", p => p.CurDiscStoreGift != null);
            // The tab's featured offer, a cash product: its buy button goes to the device's payment.
            var offer = store.handlerDic[StoreUI.StoreHandlerTpye.HappyBag].uIHandlerBase.GetComponentsInChildren<LGuiRootMgr>(true).First(m => m.name == "Shop_Common_libaoNew");
            Tap(offer.Get("btn_Assets_Shop"));
            // The device's native_pay_failed shows its message; nothing is credited.
            Booted.Frames(() => UIManager.GetUI<UITipsSystemPanel>() != null);
            Assert.Equal("支付失败", UIManager.GetUI<UITipsSystemPanel>().txTips.Text);
            Assert.Equal(chip, role.chip);
            UIManager.DestroyUI(UITipsSystemPanel.Name);
            UIManager.DestroyUI(StoreUI.Name);
        }
    }
}

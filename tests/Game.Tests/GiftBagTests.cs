using UnityEngine.UI;

namespace Game.Tests
{
    // A coin offer pushed by the server in the hall and the monthly bag bought there, and the VIP card's
    // daily reward.
    [Collection("Program")]
    public class GiftBagTests
    {
        [Fact]
        public void CoinOfferInTheHallAsksToChargeWhenDiamondsAreShort()
        {
            using var server = ServerSide.LoggedIn();
            server.Send("""{"cmd":"game_data5","result":{"svrTime":1767225600,"clientDatas":{},"gdata":{"chip":500,"diamond":20,"coupon":0,"exp":0,"createTime":"2026-01-01 00:00:00","createTimeTS":1767225600,"vipInfo":{"level":0,"name":"VIP0","exp":0,"expCurrent":0,"expNext":100},"lvlId":1,"playGameCount":{"201":0,"202":0,"203":0,"207":0,"282":0,"7216":0,"7220":0},"firstPay":1,"groupId":"","avatar":[],"tableSkin":[],"backgroundSkin":[],"monthPayProductInfo":{"productId":"TY9999D0006041"}}}}""");
            Booted.Loaded(SceneName.Hall);
            // The server's answer to a room entry the coins don't cover: 60 diamonds' worth, 20 held.
            server.Send("""{"cmd":"coin_buy_info","result":{"buyType":"buycoin","diamondProduceId":"TY9999D0006021","buyCoin":80000,"needDiamond":60}}""");
            Booted.Frames(() => UIManager.GetUI<UINotEnoughPanel>() != null);
            var texts = UIManager.GetUI<UINotEnoughPanel>().GetComponentsInChildren<LGuiImageNum>(true).Select(n => n.Text).ToList();
            Assert.Contains("80000", texts);
            Assert.Contains("60充值", texts);
            UIManager.DestroyUI(UINotEnoughPanel.Name);

            // The monthly bag bought with coins, answered as giftbags.json answers it: its spinner closes and the goods are shown.
            // The store and VIP proxies the delivery updates, registered in the hall by its store5 and monthcard replies.
            ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreProxy>();
            ApplicationFacade.Instance.RetrieveProxyAndRegister<VIPProxy>();
            ApplicationFacade.Instance.CreateUIHandle(UIMonthlyBag.Name);
            Booted.Frames(() => UIManager.GetUI<UIMonthlyBag>() != null);
            Booted.Click(UIManager.GetUI<UIMonthlyBag>().transform.Find("canvasRoot_Top/Root/Shenmilibao/btn_get"));
            Assert.Equal("TY9999D0006041", server.NextOf("store5", "coinbuy")["prodId"].ToString());
            JsonData answer = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "giftbags.json")))["socket"]["store5/coinbuy"];
            for (int i = 0; i < answer.Count; i++) server.Send(answer[i].ToJson());
            Booted.Frames(() => UIManager.GetUI<UITipsPrizePanel>() != null);
            Assert.Null(UIManager.GetUI<UITipsLoadingPanel>());
            Assert.Contains("300000金币", UIManager.GetUI<UITipsPrizePanel>().GetComponentsInChildren<Text>(true).Select(t => t.text));
            UIManager.DestroyUI(UITipsPrizePanel.Name);
        }

        [Fact]
        public void DailyCardRewardIsClaimedFromTheVipPanel()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>().GetData.svrTime = 1767225600;
            // Registered in the hall by its first monthcard reply.
            VIPData vip = ApplicationFacade.Instance.RetrieveProxyAndRegister<VIPProxy>().GetData;
            ApplicationFacade.Instance.CreateUIHandle("UIVIPPanel");
            server.NextOf("monthcard", "panel");
            server.Send("""{"cmd":"monthcard","params":{"action":"panel"},"result":{"vipinfo":{"curamount":6,"1":{"time":1769817600,"dailyvipreward":true}}}}""");
            Booted.Frames(() => vip.canGetDailyAward[0]);
            ApplicationFacade.Instance.SendNotification(VIPNotification.RequestAward);
            server.NextOf("monthcard", "reward");
            server.Send("""{"cmd":"monthcard","params":{"action":"reward"},"result":{"success":true}}""");
            Booted.Frames(() => UIManager.GetUI<UITipsPrizePanel>() != null);
            // VIP1's daily gift from the VIP config.
            Assert.Contains("2000金币", UIManager.GetUI<UITipsPrizePanel>().GetComponentsInChildren<Text>(true).Select(t => t.text));
            UIManager.DestroyUI(UITipsPrizePanel.Name);
            UIManager.DestroyUI(UIVIPPanel.Name);
        }
    }
}

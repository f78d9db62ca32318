/*
 * Mediator for the festival gift-pack panel. The constructor hooks the panel's show callback to a
 * game-data request. It hooks the buy callback to either a cash payment through the SDK or a coin
 * purchase notification, each shown behind a loading tip. HandleNotification shows and refreshes
 * the panel from the game-data proxy's festival gift list. OnRegister must resolve the game-data
 * and account proxies before these paths run. CheckTime tests whether server time falls inside a
 * dotted date range.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using LGui;
using System.Collections.Generic;
using System;
public class UIDoubleEggActGiftMediator : Mediator
{
    private GameDataProxy gameDataProxy;
    private AccountProxy accountProxy;
    /// <summary>
    /// Callbacks are attached without a null check, so the view component must be a
    /// UIDoubleEggActGiftPanel.
    /// </summary>
    public UIDoubleEggActGiftMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        GetUIPanel.OnShowCall += () =>
        {
            SendNotification("game_dataCliCmd");
        };
        GetUIPanel.itemBuyCall += (price, proId, displayName, buyType) =>
        {
            // buyType is the gift's coinType; any value other than cash or coin does nothing.
            if (buyType == "cash")
            {
                ApplicationFacade.Instance.CreateUIHandle(nameof(UITipsLoadingPanel), new LoadingTipsData()
                {
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                    text = "正在为您购买，请稍候"
                }, UIManager.UIOpenAction.DestorySameLayer);
                // accountProxy is read at click time, so OnRegister must already have run.
                MonoSingleton<TalnotiaSDK>.Instance.payBy(price.ToString(), "1", proId, displayName, accountProxy.GetData.userId.ToString(), 9999.ToString(), "", "");

                List<string> datas = new List<string>();
                datas.Add(proId);
                // The product id is sent as a BI report after the payment call is issued.
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIKey.PROP_THROUGH_INTERFACE_PAY.ToString(), datas);
            }
            else if (buyType == "coin")
            {
                ApplicationFacade.Instance.CreateUIHandle(nameof(UITipsLoadingPanel), new LoadingTipsData()
                {
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                    text = "正在为您购买，请稍候"
                }, UIManager.UIOpenAction.DestorySameLayer);
                // Coin purchases go through the store notification for one unit of the product.
                SendNotification("store5CliCmd", new Store5CliData() { action = "coinbuy", prodId = proId, prodCount = 1 });
            }
        };
    }
    protected UIDoubleEggActGiftPanel GetUIPanel
    {
        get { return (ViewComponent as UIDoubleEggActGiftPanel); }
    }
    override public void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case Commands.ShowDoubleEggGiftsPanel:
                // Shows the panel first, then fills it with the current gift list.
                GetUIPanel.ShowPanel();
		        GetUIPanel.RefreshActGifts(gameDataProxy.GetData.FestivalGiftsInfoList);
                break;
            case Commands.RefreshDoubleEggGiftPanel:
		        GetUIPanel.RefreshActGifts(gameDataProxy.GetData.FestivalGiftsInfoList);
                break;
        }
    }
    override public string[] ListNotificationInterests()
    {
        List<string> s = new List<string>();
        s.Add(Commands.ShowDoubleEggGiftsPanel);
        s.Add(Commands.RefreshDoubleEggGiftPanel);
        return s.ToArray();
    }

    override public void OnRegister()
    {
        base.OnRegister();
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            throw new System.Exception(GameDataProxy.NAME + "is null");
        }
        accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        if (accountProxy == null)
        {
            throw new System.Exception("accountProxy is null");
        }
    }
    /// <summary>
    /// Returns true when server time is strictly after midnight of the start date and before
    /// midnight of the day after the end date, so the end date counts as a full day. Both dates are
    /// parsed with the yyyy.MM.dd short-date pattern.
    /// </summary>
    private bool CheckTime(string startTime, string endTime)
    {
        int serverTime = (int)gameDataProxy.CurSvrTime();
        // The Unix epoch is converted to local time, so adding the server's seconds gives a local
        // clock time comparable with the parsed dates.
        System.DateTime startTime1 = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        System.DateTime nowTime = startTime1.AddSeconds(serverTime);
        System.Globalization.DateTimeFormatInfo format = new System.Globalization.DateTimeFormatInfo();
        format.ShortDatePattern = "yyyy.MM.dd";
        System.DateTime aTime = Convert.ToDateTime(startTime, format);
        // Adding one day makes the end day inclusive; equal start and end dates give a 24-hour
        // window.
        System.DateTime bTime = Convert.ToDateTime(endTime, format).AddDays(1);
        TimeSpan t1 = nowTime.Subtract(aTime);
        TimeSpan t2 = nowTime.Subtract(bTime);
        if (t1.TotalSeconds > 0 && t2.TotalSeconds < 0)
        {
            return true;
        }
        return false;
    }
    override public void OnRemove()
    {
        base.OnRemove();
    }
}

/*
 * Shows a gift pack of items taken from the GiftBagProxy config and starts a purchase when one is
 * bought. Callers pass a LaiziCardParam as the show argument; its callbacks run when the panel is
 * closed or when a purchase succeeds or fails. On Show, the mediator's OnShowCall fetches the
 * config and RefreshUI builds one item per entry. Each buy button carries its JSON entry, which
 * OnBtnBuy hands to the mediator, and the mediator sends a ChargeCommand built from it.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

/// <summary>
/// Callbacks a caller supplies through the show argument; any of them may be null, and each is
/// checked before it is called.
/// </summary>
public class LaiziCardParam
{
    public Action closeCall;
    public Action buySuccessCall;
    public Action buyFailCall;
}
/// <summary>
/// 赖子礼包购买成功界面
/// </summary>
public class UILaiziPanel : BaseUI
{
    public const string UILaiziPanelMediatorName = "UILaiziPanelMediatorName";
    public const string Name = "UILaiziPanel"; //UI的名字

    private LGui.LGuiRootMgr giftMgr;

    private LGui.LGuiBase Sousuo;

    private LGui.LGuiBase btnClose;
    public Action OnShowCall;
    public Action<LitJson.JsonData> OnBuyClickCall ;

    public LaiziCardParam startEndParam;
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        giftMgr = LGui.LGuiGlobal.Mgr.CreateModule(Root, "laizi_daojuUI", 0, SortingLayerName);

        Sousuo = giftMgr.Get("Sousuo").SetTweenType(LGui.TweenType.PopUp);
        // Stays null when the show argument is missing or of another type; the close and purchase
        // paths then skip the caller's callbacks.
        startEndParam = createUIMsg.showArg as LaiziCardParam;

        btnClose = giftMgr.Get("btn_Close");
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, LGui.ClickType.Open,SoundName.clickInterface);
      
       
    }

    /// <summary>
    /// Plays the pop-up tween, blocks input to the UI behind, and then lets the mediator load the
    /// config, so item modules are created during each Show.
    /// </summary>
    public override void Show()
    {
        base.Show();
        Sousuo.PlayTween();

        EventStop.gameObject.SetActive(true);
        StopEvent();
        OnShowCall?.Invoke();
    }

    /// <summary>
    /// Creates one M_libaodaoju module under HContent for each element of config["items"]. Every
    /// element is read for tag, BuyButton and content.items[0].count. The tip badge is active only
    /// when tag is non-empty, and Tx_1 shows the count of the first item in the element's content.
    /// </summary>
    public void RefreshUI(JsonData config)
    {
        //init card items
        for (int i = 0; i < config["items"].Count; i++)
        {
            var cardItemArr = config["items"][i];
            var mschouma = LGui.LGuiGlobal.Mgr.CreateModule(giftMgr.Get("HContent"), "M_libaodaoju", 0, "");
            // The whole item JSON is the click argument, so the buy handler knows which product
            // was pressed.
            mschouma.Get("btn_goumai").AddOnClick(OnBtnBuy, cardItemArr, BtnAnimType.All, LGui.ClickType.Open, SoundName.clickInterface);
            var tipspl = cardItemArr["tag"].ToString();
            mschouma.Get("daoju_tips").Activity = !string.IsNullOrEmpty(tipspl);
            (mschouma.Get("Tx_1") as LGui.LGuiText).Text = cardItemArr["content"]["items"][0]["count"].ToInt32() + "";
            (mschouma.Get("tips_tx") as LGui.LGuiText).Text = cardItemArr["tag"].ToString();
            (mschouma.Get("btn_tx") as LGui.LGuiText).Text = cardItemArr["BuyButton"].ToString();
        }

    }
    public override void BeforeDispose()
    {
       
        base.BeforeDispose();
    }
    public override void Hide()
    {
        base.Hide();
    }
    /// <summary>
    /// Forwards the clicked item's JSON to the mediator; the argument is cast directly, so it must
    /// be the JsonData attached in RefreshUI.
    /// </summary>
    public void OnBtnBuy(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBuyClickCall?.Invoke((JsonData)Arguments);
    }

    /// <summary>
    /// 购买成功后的刷新
    /// </summary>
    /// <param name="data"></param>
    public void ReFreshInfo(ShopItemConstData data)
    {
      
    }

    protected override void InitPanel()
    {
    }

    /// <summary>
    /// 关闭按钮回调
    /// </summary>
    public void OnBtnClose(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Destroys the panel first, then runs the caller's close callback when one was supplied.
        UIManager.DestroyUI(Name, true);
        if (startEndParam != null && startEndParam.closeCall != null)
        {
            startEndParam.closeCall();
        }
    }
    /// <summary>
    ///  设置Z轴层级
    /// </summary>
    /// <returns></returns>
    public override int TypeZ() { return 7000; }

    #region 逻辑不相干
    protected override void InitDataAndSetComponentState()
    {
       
    }

    protected override void RegisterComponent()
    {
     
    }
    #endregion

    #region 视图注册
    protected override void RegisterMediator()
    {
        base.AddMediator(new UILaiziPanelMediator(UILaiziPanelMediatorName, this));
    }
    #endregion
}

public class UILaiziPanelMediator : Mediator
{
    public static string UILaiziPanelMediatorName = "UILaiziPanelMediatorName";
    protected UILaiziPanel GetUILaiziPanel => ViewComponent as UILaiziPanel;

    private GiftBagProxy giftProxy;
    public UILaiziPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
           

            // Fetches the config through RetrieveProxyAndRegister on every show, so the item list
            // is rebuilt from the current proxy data.
            GetUILaiziPanel.OnShowCall = () =>
            {
                giftProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GiftBagProxy>();
                GetUILaiziPanel.RefreshUI(giftProxy.GetLaiZiGiftBagConfig());
            };

            // Builds a charge request from the item's productId, price and displayName and sends
            // it as a ChargeCommand notification; the outcome comes back through the success and
            // fail callbacks in the request.
            GetUILaiziPanel.OnBuyClickCall = (config) =>
            {
                Debug.LogError("OnBuyClickCall####" );
                //发送购买
                SendNotification("ChargeCommand",
                       new ChargeRuestData()
                           {
                               chargeType = ChargeRequestType.Charge,
                               chargeName = "ChargeWithCallBack",
                               productId = config["productId"].ToString(),
                               price = config["price"].ToFloat(),
                               displayName = config["displayName"].ToString(),
                               successCallBack =  (proId) =>
                               {
                
                                   // Runs the caller's success callback if given; the log compares
                                   // the product id reported by the charge with the one that was
                                   // bought.
                                   if (GetUILaiziPanel.startEndParam != null && GetUILaiziPanel.startEndParam.buySuccessCall != null)
                                   {
                                       GetUILaiziPanel.startEndParam.buySuccessCall();
                                   }
                                       Debug.LogError("charge success :" + (proId == config["productId"].ToString()));
                               },
                               failCallBack = (proId) =>
                               {
                                   // Runs the caller's failure callback if given, with the same
                                   // product id comparison in the log.
                                   if (GetUILaiziPanel.startEndParam != null && GetUILaiziPanel.startEndParam.buyFailCall != null)
                                   {
                                       GetUILaiziPanel.startEndParam.buyFailCall();
                                   }
                                   Debug.LogError("charge faile :" + (proId == config["productId"].ToString()));
                               }
                           },
                       "ChargeWithCallBack");  
            };

        }
      

    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            default:
                break;
        }
    }

    /// <summary>
    /// The mediator subscribes to no notifications; all its work is driven by the panel's
    /// callbacks.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> notices = new List<string>();
        return notices.ToArray();
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

}

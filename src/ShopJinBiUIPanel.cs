/*
 * Runs the gold-coin shop panel. OnCreate finds the widgets, wires the close and tab-switch
 * buttons and fills the chip and diamond balance texts. The mediator then calls Refresh, which
 * builds one purchase box per ShopItemConstData in a four-column grid. Show reopens the panel with
 * the caller's close callback, and UpdateMoney rewrites the two balance texts. Each box's price
 * button either offers a Charge-type exchange pack when diamonds are short or sends a Change-type
 * request behind a loading tip.
 */
using System.Collections.Generic;
using LGui;
using UnityEngine;

public class ShopJinBiUIPanel : ModuleUI
{
    public const string ShopJinBiUIPanelMediatorName = "ShopJinBiUIPanelMediatorName";
    public const string Name = "ShopJinBiUIPanel";

    private LGuiRootMgr parent;
    /// <summary>
    /// Invoked by the close button. It starts as Disable alone and is rebuilt on each Show.
    /// </summary>
    private System.Action closeCallBack;

    private LGuiText Tx_jinbi;
    private LGuiText Tx_zuanshi;
    private LGuiBase di_Shop_Jinbi;

    /// <summary>
    /// Grid origin and cell spacing for Refresh. Item i sits at column i % 4 and row i / 4, so item
    /// 5 lands at (260 + 272, 221 + 233) = (532, 454).
    /// </summary>
    private Vector2 listStartPosi = new Vector2(260f, 221);
    private float xOffset = 272f;
    private float yOffset = 233f;

    /// <summary>
    /// Boxes created by Refresh. Once this holds any entry, later Refresh calls return without
    /// building.
    /// </summary>
    private List<LGuiRootMgr> boxs = new List<LGuiRootMgr>();

    public override void OnCreate(object arg)
    {
        parent = arg as LGuiRootMgr;
        // Kept so Show can play the pop-up tween on it.
        di_Shop_Jinbi = parent.Get("di_Shop_Jinbi").SetTweenType(TweenType.PopUp);
        var btnClose = parent.Get("btn_Close");
        // Close runs Disable first, then the noCallBack of the latest Show.
        closeCallBack += Disable;
        btnClose.AddOnClick((a, b, c) =>
          {
              closeCallBack();
          },
          null, BtnAnimType.ColorBlack, ClickType.Close, SoundName.clickInterface);

        // Switches to the diamond shop: it hides this panel, opens ShopUI and sends ShowShop with
        // isClick true and an empty noCallBack.
        parent.Get("Pick_Off1").AddOnClick((a, b, c) =>
        {
            Disable();
            ApplicationFacade.Instance.CreateUIHandle("ShopUI", null, UIManager.UIOpenAction.DestorySameLayer, false);
            ApplicationFacade.Instance.SendNotification(StoreCmd.ShowShop, new ShopTypeData()
            {
                shopType = ShopType.ZuanShi,
                noCallBack = () => { },
                isClick = true
            });
        },
         null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        // Balances are read only once here. After that, the mediator's UpdateMoney keeps the two
        // texts current.
        var roleProxy = ApplicationFacade.Instance.RetrieveProxy(RoleProxy.NAME) as RoleProxy;
        Tx_jinbi = parent.Get("Tx_jinbi") as LGuiText;
        Tx_jinbi.Text = roleProxy.GetData.GetChipTx;
        Tx_zuanshi = parent.Get("Tx_zuanshi") as LGuiText;
        Tx_zuanshi.Text = roleProxy.GetData.GetDiamondTx;
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void Show(ShopTypeData shopTypeData)
    {
        // Assigning rather than adding drops the previous Show's callback, so repeated opens do
        // not stack callbacks.
        closeCallBack = Disable;
        closeCallBack += shopTypeData.noCallBack;

        parent.gameObject.SetActive(true);

        // Only opens with isClick false animate, so a tab switch appears without the pop-up.
        if (!shopTypeData.isClick)
        {
            di_Shop_Jinbi.PlayTween();
        }
    }

    public void Refresh(List<ShopItemConstData> list)
    {
        // A grid that was already built is kept as it is. An empty list leaves boxs empty, so a
        // later call can still build.
        if (boxs.Count > 0)
        {
            return;
        }
        var box_jinbi = parent.Get("Box_jinbi");
        for (int i = 0; i < list.Count; i++)
        {
            // Creates one box module per item under Box_jinbi and records it in boxs.
            var go = LGuiGlobal.Mgr.CreateModule(box_jinbi, "M_Box_jinbi");
            boxs.Add(go);
            var img = go.Get("icon_jinbi") as LGuiImage;
            img.ImageName = list[i].pic;
            var coinNum = go.Get("Num_jinbi") as LGuiImageNum;
            go.Get("btn_Price").AddOnClick((a, b, c) =>
            {
                // b is cast to the ShopItemConstData registered as this button's argument, so each
                // handler reads its own item rather than the loop index.
                var shopConstData = (ShopItemConstData)b;
                var roleProxy = ApplicationFacade.Instance.RetrieveProxy(RoleProxy.NAME) as RoleProxy;
                var zuanShiNum = roleProxy.GetData.diamond;
                // The test is strictly greater. With priceDiamond 100, a balance of 80 offers the
                // exchange pack, while a balance of exactly 100 goes on to the exchange request.
                if (shopConstData.priceDiamond > zuanShiNum)
                {
                    // Without content.show there is no exchange pack to offer, so log and stop.
                    if (shopConstData.content.show == null)
                    {
                        Debug.LogError("itemConstData.content.show  == null");
                        return;
                    }

                    // exchangeId selects another shopItem entry. Its productId, displayName and
                    // price feed a Charge request if the player confirms the tip.
                    var exchangeData = GameConstDataMgr.shopItem[shopConstData.content.show.exchangeId];
                    TwoBtnTipsData twoBtnTipsData = new TwoBtnTipsData()
                    {
                        text = exchangeData.desc,
                        yesCallBack = () =>
                        {
                            var chargeRuestData = new ChargeRuestData()
                            {
                                chargeType = ChargeRequestType.Charge,
                                productId = exchangeData.productId,
                                displayName = exchangeData.displayName,
                                price = exchangeData.price,
                            };
                            ChargeCmd.ChargeRequest(chargeRuestData);
                        },
                    };
                    ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", twoBtnTipsData, UIManager.UIOpenAction.DestorySameLayer, false);
                }
                else
                {
                    // The loading tip runs for 10 seconds. If its timer ends, a one-second
                    // rotating timeout tip replaces it.
                    LoadingTipsData tipsData = new LoadingTipsData()
                    {
                        isStopEvent = false,
                        timerOutCallBack = () =>
                        {
                            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                            {
                                loadingImageName = "Commond_UI1_113",
                                isStopEvent = false,
                                timer = 1f,
                                loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                                text = "网络超时，请检查网络设置...",
                            }, UIManager.UIOpenAction.DestorySameLayer, false);
                        },
                        timer = 10f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "正在为您兑换金币，请稍候",
                    };

                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", tipsData, UIManager.UIOpenAction.DestorySameLayer, false);
                    // This is a Change-type request for this item's own product, unlike the Charge
                    // request for the exchange pack in the other branch.
                    var chargeRuestData = new ChargeRuestData()
                    {
                        chargeType = ChargeRequestType.Change,
                        productId = shopConstData.productId,
                        displayName = shopConstData.displayName,
                        price = shopConstData.price,
                    };
                    ChargeCmd.ChargeRequest(chargeRuestData);
                }
                //BI
                var li = new List<string>();
                li.Add(shopConstData.productId);
                // Reported after either branch, but not when content.show is null, because that
                // path returns first.
                TalnotiaSDK.Instance.BIReport(22001.ToString(), li);
            }, list[i], BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            coinNum.Text = list[i].aDesc;
            var tx_price = go.Get("Tx_Price") as LGuiImageNum;
            // The box shows priceDiamond, which is also the value compared with the balance above.
            tx_price.Text = "" + list[i].priceDiamond;
            go.GetComponent<RectTransform>().anchoredPosition =
                listStartPosi + new Vector2((i % 4) * xOffset, (i / 4) * yOffset);
        }
    }

    public void UpdateMoney(string chipTxt, string diamondTxt)
    {
        // The mediator passes these texts already formatted from the role data.
        Tx_jinbi.Text = chipTxt;
        Tx_zuanshi.Text = diamondTxt;
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        //控制器
        AddMediator(new ShopJinBiUIPanelMediator(ShopJinBiUIPanelMediatorName, this));
    }
}

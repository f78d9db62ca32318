/*
 * Runs the diamond shop panel. OnCreate wires the close and tab-switch buttons and fills the
 * balance texts. The mediator's Refresh lays out one box per item in a four-column grid and shows
 * optional activity badges from the item data. Show reopens the panel with the caller's close
 * callback. Each box's price button sends a Charge request without a balance check, and OnReset
 * empties boxs so the next Refresh builds again.
 */
using System.Collections.Generic;
using LGui;
using UnityEngine;

public class ShopZuanShiUIPanel : ModuleUI
{
    public const string ShopZuanShiUIMediatorName = "ShopZuanShiUIMediatorName";
    public const string Name = "ShopZuanShiUIPanel";

    private LGuiRootMgr parent;
    /// <summary>
    /// Called by the close button. OnCreate sets it to Disable, and each Show resets it.
    /// </summary>
    private System.Action closeCallBack;

    private LGuiText Tx_jinbi;
    private LGuiText Tx_zuanshi;
    private LGuiBase di_Shop_Zuanshi;

    private Vector2 listStartPosi = new Vector2(260f, 221);
    private float xOffset = 272f;
    private float yOffset = 233f;

    private List<LGuiRootMgr> boxs = new List<LGuiRootMgr>();

    public override void OnCreate(object arg)
    {
        parent = arg as LGuiRootMgr;
        di_Shop_Zuanshi = parent.Get("di_Shop_Zuanshi").SetTweenType(TweenType.PopUp);
        var btnClose = parent.Get("btn_Close");
        // Close runs Disable, then whatever noCallBack the latest Show added.
        closeCallBack += Disable;
        btnClose.AddOnClick((a, b, c) =>
         {
             closeCallBack();
         },
          null, BtnAnimType.ColorBlack, ClickType.Close, SoundName.clickInterface);

        // Switches to the gold shop: it hides this panel, opens ShopUI and sends ShowShop with
        // isClick true and an empty noCallBack.
        parent.Get("Pick_Off2").AddOnClick((a, b, c) =>
        {
            Disable();
            ApplicationFacade.Instance.CreateUIHandle("ShopUI", null, UIManager.UIOpenAction.DestorySameLayer, false);
            ApplicationFacade.Instance.SendNotification(StoreCmd.ShowShop, new ShopTypeData()
            {
                shopType = ShopType.JinBi,
                noCallBack = () => { },
                isClick = true
            });
        },
         null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        var roleProxy = ApplicationFacade.Instance.RetrieveProxy(RoleProxy.NAME) as RoleProxy;
        Tx_jinbi = parent.Get("Tx_jinbi") as LGuiText;
        Tx_jinbi.Text = roleProxy.GetData.GetChipTx;
        Tx_zuanshi = parent.Get("Tx_zuanshi") as LGuiText;
        Tx_zuanshi.Text = roleProxy.GetData.GetDiamondTx;
    }

    public void Show(ShopTypeData shopTypeData)
    {
        // Resets to Disable alone. A null noCallBack leaves it that way.
        closeCallBack = Disable;
        if (shopTypeData.noCallBack != null)
        {
            closeCallBack += shopTypeData.noCallBack;
        }
        parent.gameObject.SetActive(true);

        // With isClick true, the panel appears without the pop-up tween.
        if (!shopTypeData.isClick)
        {
            di_Shop_Zuanshi.PlayTween();
        }
    }

    public void UpdateMoney(string chipTxt, string diamondTxt)
    {
        Tx_jinbi.Text = chipTxt;
        Tx_zuanshi.Text = diamondTxt;
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void Refresh(List<ShopItemConstData> list)
    {
        // A grid that was already built is kept until OnReset clears boxs.
        if (boxs.Count > 0)
        {
            return;
        }
        var box_Zuanshi = parent.Get("Box_Zuanshi");
        for (int i = 0; i < list.Count; i++)
        {
            var go = LGuiGlobal.Mgr.CreateModule(box_Zuanshi, "M_Box_Zuanshi");
            boxs.Add(go);
            var img = go.Get("icon_Zuanshi") as LGuiImage;
            img.ImageName = list[i].pic;
            var coinNum = go.Get("Num_Zuanshi") as LGuiImageNum;


            // Any label other than -1 shows the Activity2 badge; -1 hides it.
            if (list[i].label != -1)
            {
                go.Get("Activity2").gameObject.SetActive(true);
            }
            else
            {
                go.Get("Activity2").gameObject.SetActive(false);
            }

            // A null or empty bonus hides Activity3. Otherwise the badge shows the bonus text.
            if (!string.IsNullOrEmpty(list[i].bonus))
            {
                go.Get("Activity3").gameObject.SetActive(true);
                var Tx_Activity = go.Get("Tx_Activity") as LGuiText;
                Tx_Activity.Text = list[i].bonus;
            }
            else
            {
                go.Get("Activity3").gameObject.SetActive(false);
            }
            coinNum.Text = list[i].aDesc;
            var btn_Price = go.Get("btn_Price");

            btn_Price.AddOnClick((a, b, c) =>
            {
                // b is cast to the ShopItemConstData registered as this button's argument.
                var itemConstData = (ShopItemConstData)b;
                var chargeRuestData = new ChargeRuestData()
                {
                    chargeType = ChargeRequestType.Charge,
                    productId = itemConstData.productId,
                    displayName = itemConstData.displayName,
                    price = itemConstData.price,
                };
                // Every click sends a Charge request for this item's productId, displayName and
                // price.
                ChargeCmd.ChargeRequest(chargeRuestData);

                //BI
                var li = new List<string>();
                li.Add(itemConstData.productId);
                // Reported on each click, right after the request call.
                TalnotiaSDK.Instance.BIReport(22002.ToString(), li);
            }, list[i], BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            var tx_price = go.Get("Tx_Price") as LGuiImageNum;
            // This shows price with a currency sign, not priceDiamond.
            tx_price.Text = "¥" + list[i].price;
            // Uses the same grid as the gold panel: item 6 is column 2, row 1, so it lands at (260
            // + 2 * 272, 221 + 233) = (804, 454).
            go.GetComponent<RectTransform>().anchoredPosition = listStartPosi + new Vector2((i % 4) * xOffset, (i / 4) * yOffset);
        }
    }

    public override void OnReset()
    {
        base.OnReset();
        // Emptying boxs lets the next Refresh build the grid again.
        boxs.Clear();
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
        AddMediator(new ShopZuanShiUIPanelMediator(ShopZuanShiUIMediatorName, this));
    }
}

/*
 * Builds a gift-pack popup from the StoreGiftData passed in its create argument. OnCreate picks a
 * layout module, adds one icon tile per content item, sets the tag label, title, bonus amount and
 * buy button, and wires the buy and close buttons. Clicks don't act on their own: they call the
 * itemBuyCall, OnCloseBtnClickCall and OnDisposeCall delegates, which StoreCommonGiftUIMediator
 * (registered in RegisterMediator) fills in. showReason and chargeType are kept on the view so the
 * mediator can read them when a purchase starts or completes.
 */
using UnityEngine;
using LGui;
using System;



//StoreCommonGift弹出界面
public class StoreCommonGiftUI : BaseUI
{
    public const string Name = "StoreCommonGiftUI";

    public enum ShowReason
    {
        NULL, forShuangbei, forMainPei, AdWin, AdLose
    }

    /// <summary>
    /// Argument object expected in ShowUIArg.showArg. Any other type makes the as-casts yield null,
    /// and the field reads then throw.
    /// </summary>
    public class CreateArg
    {
        public ShowReason showReason;
        public StoreGiftData storeGiftData;
        public string chargeType;
    }

    public ShowReason showReason;
    /// <summary>
    /// Called with the clicked gift's price, product id, display name and coin type, in that order.
    /// </summary>
    public Action<int, string, string, string> itemBuyCall;
    public string chargeType = "";

    public LGuiBase CloseBtn;
    public Action OnCloseBtnClickCall;

    public Action OnDisposeCall;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        StoreGiftData data;
        // With no argument the method returns before building anything, leaving showReason at NULL
        // and chargeType empty.
        if (createUIMsg.showArg != null)
        {
            showReason = (createUIMsg.showArg as CreateArg).showReason;
            data = (createUIMsg.showArg as CreateArg).storeGiftData;
            chargeType = (createUIMsg.showArg as CreateArg).chargeType;
        }
        else
        {
            return;
        }

        LGuiRootMgr rootMgr;
         // A gift with an avatar uses the Jiesuan layout and others use the Shop layout. Both
         // modules must contain every child name looked up below.
         if (data.Avatar != null)
         {
             rootMgr =
                 LGuiGlobal.Mgr.CreateModule(Root, ModuleName.Jiesuan_Common_libao, 0,
                 SortingLayerName);
                 // The role image is swapped only for ids like "item:5001": the five-character
                 // prefix is cut, "5001" parses to 5001, and 5001 > 5000 passes. A suffix that
                 // isn't an integer makes int.Parse throw.
                 if (data.Avatar.itemId.StartsWith("item:", StringComparison.Ordinal) && 
                 int.Parse(data.Avatar.itemId.Substring(5)) > 5000)
                 {
                     ((LGuiImage) rootMgr.Get("Role_image")).ImageName = data.Avatar.picUrl;
                 }
             
         }
         else
         {
             rootMgr = LGuiGlobal.Mgr.CreateModule(Root, ModuleName.Shop_Common_libao02, 0, 
             SortingLayerName);
         }

        var iconParent = rootMgr.Get("icon_put_here");
        // One Shop_Libao_kuang tile is created under icon_put_here per content item, in list
        // order, showing its picture and description.
        foreach (StoreGiftContentItem ittem in data.storeGiftContent.storeGiftContentItems)
        {
            var item = LGuiGlobal.Mgr.CreateModule(iconParent, ModuleName.Shop_Libao_kuang, 0, 
            SortingLayerName);
            ((LGuiImage) item.Get("iconimage_1")).ImageName = ittem.picUrl;
            ((LGuiText) item.Get("tx_1")).Text = ittem.des;
        }
        // Only the two known tags change the labels. Any other tag leaves both labels in the
        // module's default state, while tx_youhui shows tagNum only for the first tag.
        if (data.tag == "优惠")
        {
            ((Component) rootMgr.Get("Lable_youhui")).gameObject.SetActive(true);
            ((Component) rootMgr.Get("Lable")).gameObject.SetActive(false);
            ((LGuiText) rootMgr.Get("tx_youhui")).Text = data.tagNum;
        }
        else if (data.tag == "推荐")
        {
            ((Component) rootMgr.Get("Lable_youhui")).gameObject.SetActive(false);
            ((Component) rootMgr.Get("Lable")).gameObject.SetActive(true);
            ((LGuiImage) rootMgr.Get("Lable")).ImageName = data.tagPicUrl;
        }
        ((LGuiText) rootMgr.Get("Title_Assets_Shop")).Text = data.title;
        ((LGuiImageNum) rootMgr.Get("Num_Money_Tx")).Text = data.bonusChip + "";
        ((Component) rootMgr.Get("Pitch_on")).gameObject.SetActive(false);
        // Only the active button gets a click handler, so a gift that can't be bought shows a gray
        // button that does nothing.
        if (data.canBuy)
        {
            ((Component) rootMgr.Get("btn_Assets_Shop")).gameObject.SetActive(true);
            ((Component) rootMgr.Get("btn_Assets_Shop_gray")).gameObject.SetActive(false);
            rootMgr.Get("btn_Assets_Shop").AddOnClick(OnBuyItemClick, data, BtnAnimType.Scale);
            ((LGuiImageNum) rootMgr.Get("Tx_Assets_Shop_goumai")).Text = data.BuyButton;
        }
        else
        {
            ((Component) rootMgr.Get("btn_Assets_Shop")).gameObject.SetActive(false);
            ((Component) rootMgr.Get("btn_Assets_Shop_gray")).gameObject.SetActive(true);
            ((LGuiImageNum) rootMgr.Get("Tx_Assets_Shop_goumai_gray")).Text = data.BuyButton;
        }

        CloseBtn = rootMgr.Get("btn");
        CloseBtn.AddOnClick(OnCloseClick, null, BtnAnimType.ColorBlack);
    }

    void OnBuyItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        StoreGiftData data = (StoreGiftData) Arguments;
        // The price is converted with an int cast before being handed on, and coinType arrives at
        // the mediator as its buy type.
        itemBuyCall?.Invoke((int) data.price, data.productId, data.displayName, data.coinType);
    }

    void OnCloseClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnCloseBtnClickCall?.Invoke();
    }

    public override void OnShow()
    {
        base.OnShow();
        // StopEvent is called after the base show has run.
        base.StopEvent();
    }

    public override void BeforeDispose()
    {
        // The dispose hook runs before the base disposal, letting the mediator clear its charge
        // state.
        OnDisposeCall?.Invoke();
        base.BeforeDispose();
    }

    public override int TypeZ()
    {
        return 7000;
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
        AddMediator(new StoreCommonGiftUIMediator(StoreCommonGiftUIMediator.NAME, this));
    }
}

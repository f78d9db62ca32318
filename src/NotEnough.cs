/*
 * Shows a panel that tells the player a balance is short, with a cancel button and a buy or
 * exchange button, built from a ChargeTipsData. OnCreate caches the module's labels, icons and
 * buttons. Show then copies the data's two callbacks, sets the button text and binds the buttons;
 * the cancel button carries the data's chargeWindow as its click argument. Each button runs the
 * data's callback first and then the panel action that the mediator supplies. The mediator's
 * cancel handler picks a follow-up step by that window name, then in every case clears the charge
 * state and destroys the panel. A DisableNotEnough notification also destroys the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenveZo.Scripts.Runtime;
using HotUpdateScripts.ConstDefine;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;
using UnityEngine.UI;

public class UINotEnoughPanel : TopPopUIBase
{
    public const string UINotEnoughPanelMediatorName = "UINotEnoughMediatorName";

    private LGuiRootMgr Tips_NotEnoughMgr;

    public const string Name = "UINotEnoughPanel";

    private LGuiBase btn_Cancel_NotEnough;

    private LGuiBase btn_Yes_NotEnough;

    private LGuiImageNum Num_Money_Tx;

    private LGuiImageNum Tx_yes_NotEnough;

    private LGuiImage Title;

    private Action noCallBack;

    private Action yesCallBack;
    private LGuiImage Icon_Money;

    public Action OnDisposeCall;

    public Action OnHideCall;

    public Action<ChargeRuestData> OnYesBtnClickCall;

    public Action<string> OnNoBtnClickCall;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        Tips_NotEnoughMgr = CreateBaseUIModule(Root, "M_Tips_NotEnough", 0, SortingLayerName);

        (Tips_NotEnoughMgr.Get("Tx_Cancel_NotEnough") as LGuiImageNum).Text = "放弃";
        Tx_yes_NotEnough = Tips_NotEnoughMgr.Get("Tx_yes_NotEnough") as LGuiImageNum;
        // This is only a starting label; Show always overwrites it with the required amount and
        // the button text.
        Tx_yes_NotEnough.Text = "800 充值";
        Icon_Money = Tips_NotEnoughMgr.Get("Icon_Money") as LGuiImage;
        Title = Tips_NotEnoughMgr.Get("Title_1") as LGuiImage;
        btn_Cancel_NotEnough = Tips_NotEnoughMgr.Get("btn_Cancel_NotEnough");
        btn_Yes_NotEnough = Tips_NotEnoughMgr.Get("btn_Yes_NotEnough");
        Num_Money_Tx = Tips_NotEnoughMgr.Get("Num_Money_Tx") as LGuiImageNum;

        Show(createUIMsg.showArg as ChargeTipsData);
    }

     /// <summary>
     /// Overrides the base choice of canvas with Common_GameLayerUp.
     /// </summary>
     public override BaseUI.CanvasType GetCanvasType()
    {
         return CanvasType.Common_GameLayerUp;
     }

    /// <summary>
    /// The callbacks are copied to fields so the click handlers can run them later; calling Show
    /// again replaces them.
    /// </summary>
    public void Show(ChargeTipsData showTipsData)
    {
        noCallBack = showTipsData.noCallBack;
        yesCallBack = showTipsData.yesCallBack;

        // Only the Change and Charge request types set the confirm text; any other type keeps the
        // sureBtnTxt that came with the data.
        if (showTipsData.chargeRequestType == ChargeRequestType.Change)
        {
            showTipsData.sureBtnTxt = "兑换";
        }
        else if (showTipsData.chargeRequestType == ChargeRequestType.Charge)
        {
            showTipsData.sureBtnTxt = "充值";
        }

        // With an empty icon name the icon keeps the image it already shows.
        if (!string.IsNullOrEmpty(showTipsData.iconMoney))
        {
            Icon_Money.ImageName = showTipsData.iconMoney;
        }

        Title.ImageName = showTipsData.HeadImg;
        Num_Money_Tx.Text =  showTipsData.chipNum.ToString();
        // The amount and the confirm text are joined with no separator, e.g. needDiamondNum 6 with
        // the Charge text gives "6" followed directly by that text.
        Tx_yes_NotEnough.Text = showTipsData.needDiamondNum.ToString() + showTipsData.sureBtnTxt;
        // The chargeWindow given here is what OnBtnNoClick receives as Arguments; it casts it to
        // string for the mediator's switch.
        btn_Cancel_NotEnough.AddOnClick(OnBtnNoClick, showTipsData.chargeWindow);
        btn_Yes_NotEnough.AddOnClick(OnBtnYestClick);

        // A BI event with the product id is reported each time Show runs with shop item data.
        if (showTipsData.shopItemData != null)
        {
            List<string> list = new List<string>();
            list.Add(showTipsData.shopItemData.productId);
            TalnotiaSDK.Instance.BIReport(((int)BIReportEvent.EVENT_NEWCHARGEJUMPTU).ToString(), list);
        }
    }

    /// <summary>
    /// OnDisposeCall runs before the base teardown.
    /// </summary>
    public override void BeforeDispose()
    {
        if (OnDisposeCall != null)
        {
            OnDisposeCall();
        }

        base.BeforeDispose();
    }

    /// <summary>
    /// The base OnHide runs first, then OnHideCall.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();
        if (OnHideCall != null)
        {
            OnHideCall();
        }
    }

    /// <summary>
    /// Runs the data's yes callback, then passes the click argument, cast to ChargeRuestData, to
    /// the panel action.
    /// </summary>
    private void OnBtnYestClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (yesCallBack != null)
        {
            yesCallBack();
        }

        if (OnYesBtnClickCall != null)
        {
            OnYesBtnClickCall((ChargeRuestData)Arguments);
        }
    }

    /// <summary>
    /// Runs the data's no callback, then passes the click argument to the mediator as a string;
    /// that argument is the chargeWindow bound in Show.
    /// </summary>
    private void OnBtnNoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (noCallBack != null)
        {
            noCallBack();
        }

        if (OnNoBtnClickCall != null)
        {
            OnNoBtnClickCall((string)Arguments);
        }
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
        AddMediator(new UINotEnoughPanelMediator(UINotEnoughPanelMediatorName, this));
    }
}

public class UINotEnoughPanelMediator : Mediator
{
    public static string UINotEnoughMediatorName = "UINotEnoughMediatorName";

    public UINotEnoughPanelMediator(string mediatorName, object viewComponent = null) : base(
        mediatorName, viewComponent)
    {
        // Without a view component nothing is wired, so both button actions stay null.
        if (viewComponent == null)
        {
            return;
        }

        GetUINotEnoughPanel.OnNoBtnClickCall += chargeWindow =>
        {
            RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;

            // Cases are matched on the chargeWindow string; a name that matches no case goes
            // straight to the cleanup below.
            switch (chargeWindow)
            {
                case WindowName.CommonCharge:
                case WindowName.EnterGameCharge:
                    // The flag on the 2v2 group data is cleared only when the room proxy and that
                    // data both exist.
                    if (roomProxy != null && roomProxy.GetData.room2v2GroupData != null)
                    {
                        roomProxy.GetData.room2v2GroupData.isEnterGameCharge = false;
                    }

                    GameDataProxy gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                    var bounsRedState = Singleton<RedPointManager>.instance.GetRedPoinSystemByName("RedPointBonusSystem") as RedPointBonusSystem;
                    // The bonus UI opens only when the bonus red point node is on and
                    // freeGiveCanReceive is false.
                    if (bounsRedState != null && bounsRedState.GetBounsNodeState() && gameDataProxy.GetData.freeGiveCanReceive == false)
                    {
                        ApplicationFacade.Instance.CreateUIHandle(
                            "BonusUI", UIBonus.BonusType.adGiveModule, UIManager.UIOpenAction.DestorySameLayer, false);
                    }

                    break;
                case WindowName.ShowNoEnough:
                    GameTableData tableData = null;

                    // tableData stays null when the registered proxy is not a GameTableProxy, and
                    // then the transfer below is skipped.
                    if (ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) is GameTableProxy)
                        tableData = (ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy)
                            .Data as GameTableData;

                    // Only a table that has not started sends the TransferToHallRoom notification
                    // with RoomRight.
                    if (tableData != null && tableData.tableState == TableState.NotStart)
                    {
                        ApplicationFacade.Instance.SendNotification(
                            NotiConst.TransferToHallRoom,
                            RoomUI.RoomType.RoomRight);
                    }

                    break;
                case WindowName.ShowAddMoreCoin:
                    // Enters the room again, using the selectRoomId stored in the room proxy.
                    MonoSingleton<EnterTableManager>.Instance.EnterTableByRoomId(roomProxy.GetData.selectRoomId);
                    break;
            }

            // Runs for every window name, after any case-specific step: the charge state is
            // cleared, then the panel is destroyed.
            ChargeCmd.ClearChargeState();
            UIManager.DestroyUI(UINotEnoughPanel.Name);
        };

        // The yes action has an empty body, so confirming runs only the data's yes callback.
        GetUINotEnoughPanel.OnYesBtnClickCall += chargeRuestData =>
        {
        };
    }

    protected UINotEnoughPanel GetUINotEnoughPanel => ViewComponent as UINotEnoughPanel;

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(ViewNotificationConstant.DisableNotEnough);
        return list.ToArray();
    }

    /// <summary>
    /// Only DisableNotEnough is handled, and it destroys the panel.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        var name = notification.Name;
        if (name == ViewNotificationConstant.DisableNotEnough)
        {
            UIManager.DestroyUI(UINotEnoughPanel.Name);
        }
    }
}

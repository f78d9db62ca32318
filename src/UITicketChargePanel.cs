/*
 * Charge popup view. OnCreate looks up its controls by name in the given LGuiRootMgr, wires the
 * close and send buttons, and starts hidden. Show(TicketShopItem) fills in the gift picture and
 * name, then opens the panel; Show(false) hides it and clears the inputs. The send button only
 * forwards to OnBtnCommitCall, which is supplied by the mediator added in RegisterMediator.
 */
using System;
using LGui;
using UnityEngine;
using UnityEngine.UI;
public class UITicketChargePanel : ModuleUI
{
    public const string UITicketChargeMediatorName = "UITicketChargeMediatorName";
    private string tips = "请认真核对手机号码的准确性，提交后请稍等1-3个工作日，我们会有专门的客服人员与您联系。";
    private LGuiRootMgr mgr;
    private LGuiBase btnClose;
    private LGuiBase btnCommit;
    private LGuiImage giftImage;
    private LGuiText giftName;
    public LGuiInput nameInput;
    public LGuiInput phoneInput;
    public LGuiInput addressInput;
    public Action OnBtnCommitCall;
    public TicketShopItem m_ticketShopItem;

    /// <summary>
    /// arg must be an LGuiRootMgr; myGameObj is its gameObject, which Show toggles.
    /// </summary>
    public override void OnCreate(object arg)//加载 UI
    {
        mgr = arg as LGuiRootMgr;
        myGameObj = mgr.gameObject;
        btnClose = mgr.Get("btn_guanbi");
        btnClose.AddOnClick((LGuiBase ReceiveObj, object Arguments, object backArg) =>
        {
            Show(false);
        }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        (mgr.Get("Tx_notice") as LGuiText).Text = tips;
        nameInput = mgr.Get("Tx_input_name") as LGuiInput;
        phoneInput = mgr.Get("Tx_input_phone") as LGuiInput;
        addressInput = mgr.Get("Tx_input_address") as LGuiInput;
        btnCommit = mgr.Get("btn_Send");
        btnCommit.AddOnClick(OnBtnCommit, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        giftImage = mgr.Get("Gift") as LGuiImage;
        giftName = mgr.Get("Tx_Gift_name") as LGuiText;
        Show(false);
    }

    private void OnBtnCommit(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnBtnCommitCall != null)
        {
            OnBtnCommitCall();
        }
    }

    /// <summary>
    /// A null item still opens the panel, leaving the previous gift image and name on screen.
    /// </summary>
    public void Show(TicketShopItem data)
    {
        m_ticketShopItem = data;
        if (data != null)
        {
            giftImage.ImageName = data.pic;
            giftName.Text = data.displayName;
        }
        Show(true);
    }

    public void Show(bool isShow)
    {
        myGameObj.gameObject.SetActive(isShow);
        // Inputs are cleared on hide, not on show, so typed text survives only while the panel
        // stays open.
        if (!isShow)
        {
            nameInput.Text = "";
            phoneInput.Text = "";
            addressInput.Text = "";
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

    /// <summary>
    /// The mediator's constructor subscribes to OnBtnCommitCall, so the send button only does
    /// anything once this mediator is added.
    /// </summary>
    protected override void RegisterMediator()
    {
        AddMediator(new UITicketChargeMediator(UITicketChargeMediatorName, this));
    }
}

/*
 * Exchange record popup. OnCreate finds its content area and close button, adds an empty-state
 * view, and starts hidden. Show(true) fires OnShowCall, which the mediator uses to request
 * history. RefreshHistory then rebuilds one row per TicketHistory, filling in name and state text.
 * When the item id resolves in ticketShopConfig, it also fills in the icon and price.
 */
using System;
using System.Collections.Generic;
using LGui;
using UnityEngine;
public class UITicketRecordPanel : ModuleUI
{
    public const string UITicketRecordPanelMediatorName = "UITicketRecordPanelMediatorName";
    public Action OnShowCall;

    private LGuiRootMgr mNoDataView;
    private LGuiRootMgr mgr;
    private LGuiBase btnClose;
    private LGuiBase VContent;
    public override void OnCreate(object arg)//加载 UI
    {
        mgr = arg as LGuiRootMgr;
        myGameObj = mgr.gameObject;
        mNoDataView = LGuiGlobal.Mgr.CreateModule(mgr.Get("Box_Record"), "M_Nothing", 0, mgr.mSortingLayerName);
        if (mNoDataView != null)
        {
            (mNoDataView.Get("Tx_Nothing") as LGuiText).Text = "暂无兑换记录~";
            mNoDataView.gameObject.SetActive(false);
        }
        // The empty view starts visible, so the popup shows the no-records text until
        // RefreshHistory receives entries.
        mNoDataView.gameObject.SetActive(true);
        VContent = mgr.Get("VContent");
        btnClose = mgr.Get("btn_Close");
        btnClose.AddOnClick((LGuiBase ReceiveObj, object Arguments, object backArg) =>
        {
            Show(false);
        }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        Show(false);
    }

    public void RefreshHistory(List<TicketHistory> historys)
    {
        // Rows are cleared first; null and empty lists both fall back to the empty view.
        VContent.DestroyChildren();
        if (historys == null || historys.Count == 0)
        {
            mNoDataView.gameObject.SetActive(true);
            return;
        }
        else
        {
            mNoDataView.gameObject.SetActive(false);
        }
        // Content height is 125 per record with a width delta of 0. For example, 4 records give a
        // height of 500 for the scroll area.
        VContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 125 * historys.Count);
        for (int i = 0; i < historys.Count; i++)
        {
            CreateItem(historys[i]);
        }
    }

    /// <summary>
    /// Builds one M_Jianguan_Record row under VContent, using the sorting layer of this panel's
    /// root.
    /// </summary>
    private void CreateItem(TicketHistory history)
    {
        LGuiRootMgr _module = LGuiGlobal.Mgr.CreateModule(VContent, "M_Jianguan_Record", 0, mgr.mSortingLayerName);
        (_module.Get("Tx_Giftname") as LGuiText).Text = history.giftName;
        (_module.Get("Tx_Get") as LGuiText).Text = GetStringFromState(history.state);
        // itemId is split on ':' and its third part is the shop key, so "a:b:key" looks up "key".
        // A non-empty id therefore needs at least three parts.
        if (!string.IsNullOrEmpty(history.itemId))
        {
            string[] _arr = history.itemId.Split(':');
            string itemid = _arr[2];
            // Unknown keys leave the row's icon and cost as the prefab has them.
            if (GameConstDataMgr.ticketShopConfig.ContainsKey(itemid))
            {
                TicketShopItem _item = GameConstDataMgr.ticketShopConfig[itemid];
                (_module.Get("Gift_icon") as LGuiImage).ImageName = _item.pic;
                (_module.Get("Tx_Giftcost") as LGuiText).Text = _item.price.ToString();
            }
        }
        _module.Get("di_Gift_Record").AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
    }

    /// <summary>
    /// Casts the raw state to TicketChargeState; a value matching no case gives an empty string.
    /// Both reject states share one text, and both shipping-failure states share another.
    /// </summary>
    private string GetStringFromState(int state)
    {
        TicketChargeState _state = (TicketChargeState)state;
        string _result = "";
        switch (_state)
        {
            case TicketChargeState.STATE_NORMAL:
                _result = "正在审核";
                break;
            case TicketChargeState.STATE_GDSS_AUDIT:
                _result = "兑换请求成功";
                break;
            case TicketChargeState.STATE_GDSS_AUDIT_ERROR_FAIL:
                _result = "兑换请求失败";
                break;
            case TicketChargeState.STATE_GDSS_AUDIT_ACCEPT:
                _result = "审核通过";
                break;
            case TicketChargeState.STATE_GDSS_AUDIT_REJECT_FAIL:
                _result = "拒绝发货";
                break;
            case TicketChargeState.STATE_GDSS_AUDIT_REJECT_RETURN_FAIL:
                _result = "拒绝发货";
                break;
            case TicketChargeState.STATE_GDSS_SHIPPING_SUCC_FAIL:
                _result = "发货成功";
                break;
            case TicketChargeState.STATE_GDSS_SHIPPING_ERR_FAIL:
                _result = "发货失败";
                break;
            case TicketChargeState.STATE_GDSS_SHIPPING_ERR_FAIL_RETURN:
                _result = "发货失败";
                break;
            case TicketChargeState.STATE_CHIP_SHIPPING_SUCC_FAIL:
                _result = "兑换金币成功";
                break;
            case TicketChargeState.STATE_CHIP_SHIPPING_ERROR:
                _result = "兑换金币失败";
                break;
        }
        return _result;
    }

    /// <summary>
    /// Only showing fires OnShowCall, so each open requests history again through the mediator.
    /// Hiding does not clear the rows.
    /// </summary>
    public void Show(bool isShow)
    {
        myGameObj.gameObject.SetActive(isShow);
        if (isShow)
        {
            if (OnShowCall != null)
            {
                OnShowCall();
            }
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
        AddMediator(new UITicketRecordPanelMediator(UITicketRecordPanelMediatorName, this));
    }

}

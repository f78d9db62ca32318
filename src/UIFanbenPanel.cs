/*
 * Shows a popup offering two coin gift packs read from a NoLossTipsData, an anwei pack and a
 * noLoss pack, each with its own buy button, plus a Close button. Every button first lets the
 * mediator destroy the panel, then asks GameEndManager to show its panel, so the end screen
 * follows whichever choice was made. Buy clicks run the matching buy callback from the data once
 * and then drop the data. The mediator also answers ShowNoLossPanel by refilling the open panel
 * from the notification body, and HideNoLossPanel by destroying it.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class UIFanbenPanel : TopPopUIBase
{
    public const string UIFanbenPanelMediatorName = "UIFanbenPanelMediatorName";

    public const string Name = "UIFanbenPanel";

    public LGuiRootMgr mgr;
    public LGuiBase btnCancel;
    /// <summary>
    /// Held between OpenNoLoss and a click; buy clicks clear it, and HideNoLoss clears it after
    /// running noCallBack.
    /// </summary>
    public NoLossTipsData tempData;

    public System.Action OnShowJieSuanEndUICall;
    public System.Action OnBtnAnweiClickCall;
    public System.Action OnBtnNoLossClickCall;
    public System.Action OnBtnNoClickCall;
    public override void OnCreate(ShowUIArg showUIArg)
    {
        mgr = LGuiGlobal.Mgr.CreateModule(Root, LGuiResPath.Fanbenlibao);
        btnCancel = mgr.Get(LGuiName.btn_Close);
        OpenNoLoss(showUIArg.showArg as NoLossTipsData);
    }

    public void OpenNoLoss(NoLossTipsData showTipsData)
    {
        // Amounts are shown in units of ten thousand, so buyCoin 50000 with plusCoin 20000 reads
        // as 5 plus 2 of that unit, and prices are cast to int, dropping any fraction.
        // Libao_text_1 and Tx_btn_2 take noLoss values, while Tx_btn_1, Libao_text_2 and
        // Tx_neirong take anwei values.
        tempData = showTipsData;

        (mgr.Get("Libao_text_1") as LGuiImageNum).Text = (showTipsData.noLossGiftData.buyCoin / 10000).ToString() + "万" + "+" + (showTipsData.noLossGiftData.plusCoin / 10000) + "万";
        (mgr.Get("Tx_btn_1") as LGuiImageNum).Text = ((int)(showTipsData.anweiGiftData.price)).ToString() + "元购买";
        (mgr.Get("Tx_btn_2") as LGuiImageNum).Text = ((int)(showTipsData.noLossGiftData.price)).ToString() + "元购买";
        (mgr.Get("Libao_text_2") as LGuiImageNum).Text = (showTipsData.anweiGiftData.buyCoin / 10000).ToString() + "万" + "+" + (showTipsData.anweiGiftData.plusCoin / 10000) + "万";
        (mgr.Get("Tx_neirong") as LGuiText).Text = showTipsData.anweiGiftData.ts;
        
        // btn buys the anwei pack and btn2 buys the noLoss pack.
        LGuiBase anweiBtn = mgr.Get(LGuiName.btn);
        LGuiBase noLossBtn = mgr.Get(LGuiName.btn2);
        anweiBtn.AddOnClick(OnBtnAnweiClick);
        noLossBtn.AddOnClick(OnBtnNoLosssClick);

        btnCancel.AddOnClick(OnBtnNoClick, null, (BtnAnimType)5);
    }

    private void OnBtnAnweiClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The buy callback is nulled after running, so it fires at most once for this data.
        if (tempData.anweiBuyClick != null)
        {
            tempData.anweiBuyClick.Invoke();
            tempData.anweiBuyClick = null;
        }
        OnBtnAnweiClickCall?.Invoke();
        // Runs after the mediator's handler has requested destruction, so the end panel follows
        // the popup closing.
        OnShowJieSuanEndUICall?.Invoke();
        tempData = null;
    }

    private void OnBtnNoLosssClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (tempData.noLossBuyClick != null)
        {
            tempData.noLossBuyClick.Invoke();
            tempData.noLossBuyClick = null;
        }
        OnBtnNoLossClickCall?.Invoke();
        OnShowJieSuanEndUICall?.Invoke();
        tempData = null;
    }

    private void OnBtnNoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Close leaves tempData and its noCallBack untouched; only HideNoLoss runs noCallBack.
        OnBtnNoClickCall?.Invoke();
        OnShowJieSuanEndUICall?.Invoke();
    }
    /// <summary>
    /// Runs noCallBack at most once and then drops the data.
    /// </summary>
    public void HideNoLoss()
    {
        if (tempData != null)
        {
            if (tempData.noCallBack != null)
            {
                tempData.noCallBack.Invoke();
            }

            tempData = null;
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
		AddMediator(new UIFanbenPanelMediator(UIFanbenPanelMediatorName, this));
	}
}

public class UIFanbenPanelMediator : Mediator
{
    public static string UIFanbenPanelMediatorName = "UIFanbenPanelMediatorName";

    private GameTableProxy gameTableProxy;
    private RoleProxy roleProxy;
    private RoomProxy roomProxy;
    public UIFanbenPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIFanbenPanel.OnBtnAnweiClickCall += () =>
            {
                UIManager.DestroyUI(UIFanbenPanel.Name);
            };
            GetUIFanbenPanel.OnBtnNoLossClickCall += () =>
            {
                UIManager.DestroyUI(UIFanbenPanel.Name);
            };
            GetUIFanbenPanel.OnBtnNoClickCall += () =>
            {
                UIManager.DestroyUI(UIFanbenPanel.Name);
            };
            // Assigned with = rather than +=, so this replaces any handler already set on the
            // panel.
            GetUIFanbenPanel.OnShowJieSuanEndUICall = () =>
            {
                GameEndManager.ShowPanel();
            };
        }
    }

    protected UIFanbenPanel GetUIFanbenPanel
    {
        get { return ViewComponent as UIFanbenPanel; }
    }

    public override void OnRegister()
	{
		base.OnRegister();
        // The proxies are looked up when the mediator is registered, not in the constructor.
        roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
    }

	public override void OnRemove()
	{
		base.OnRemove();
    }

	public override string[] ListNotificationInterests()
	{
		List<string> lst = new List<string>();

		lst.Add(UIPopUpTipsNotification.ShowNoLossPanel);
		lst.Add(UIPopUpTipsNotification.HideNoLossPanel);
		return lst.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case UIPopUpTipsNotification.ShowNoLossPanel:
				{
					// Reuses the open panel: the new data replaces tempData and the texts, and
					// AddOnClick is called again on the same buttons.
					GetUIFanbenPanel.OpenNoLoss(notification.Body as NoLossTipsData);
					break;
				}
			case UIPopUpTipsNotification.HideNoLossPanel:
			{
				UIManager.DestroyUI(UIFanbenPanel.Name);
                break;
			}
		}
	}
}

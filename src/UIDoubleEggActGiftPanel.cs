
/*
 * Gift-pack panel of the festival activity. OnCreate builds the module, choosing one of two
 * layouts by GameLocalResConfig.IsAleadyDivideTime, and caches two gift slots. RefreshActGifts
 * pairs slot i with gift i and hides unused slots, while UpdateGiftData binds each slot's buy
 * button and rebuilds its item grid. A buy click becomes an itemBuyCall, and showing the panel
 * fires OnShowCall. The mediator added in RegisterMediator supplies both callbacks.
 */
using PureMVC.Interfaces;
using UnityEngine;
using System;
using System.Collections.Generic;
using LGui;

public class UIDoubleEggActGiftPanel : BaseUI
{
    public const string UIDoubleEggActGiftMediatorName = "UIDoubleEggActGiftMediatorName";
    public const string Name = "UIDoubleEggActGiftPanel";
    private LGuiRootMgr activityMgr;
    private LGuiBase btnClose;
    private LGuiBase commonParent;
    private LGuiText timeText;
    private LGuiBase Activity_Group;
    public Action OnShowCall;
    /// <summary>
    /// Arguments are the price as an int, the product id, the display name and the buy type, which
    /// is the gift's coinType.
    /// </summary>
    public Action<int,string,string,string> itemBuyCall;
    public List<StoreGiftData> giftData;
    /// <summary>
    /// Filled with two slots in OnCreate, in slot order; slot i displays giftData[i].
    /// </summary>
    public List<LGuiBase> giftObj = new List<LGuiBase>();
    /// <summary>
    /// Item grid layout: two columns 127 apart, with rows stepping down 139 from the first item's
    /// position.
    /// </summary>
    private Vector2 iconInitPoint = new Vector2(-187, 64);
    private float iconWidth = 127;
    private float iconHeight = -139;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // The same flag picks both the module and its root node name, so the two must stay in
        // step.
        string activityName = GameLocalResConfig.IsAleadyDivideTime ? "yuandanlibao" : "Shengdanlibao";
        string nodeName = GameLocalResConfig.IsAleadyDivideTime ? "di_yuandanlibao" : "di_Shengdanlibao";
        activityMgr = LGuiGlobal.Mgr.CreateModule(Root, activityName, 0, SortingLayerName);
        // The root node pops up through its tween, which Show plays.
        Activity_Group = activityMgr.Get(nodeName).SetTweenType(TweenType.PopUp);
        btnClose = activityMgr.Get("btn_Close");

        LoadFx("Avatar/Effects/Fx_Christmas_libao", Activity_Group.transform, true, 801);
        timeText = activityMgr.Get("Tx_time") as LGuiText;
        timeText.Text = GameLocalResConfig.doubleEggTime;
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open);
        // Cleared first so that re-creating the panel does not keep stale slots.
        giftObj.Clear();
        LGuiBase giftType1 = activityMgr.Get("Libo1");
        LGuiBase giftType2 = activityMgr.Get("Libo2");
        giftObj.Add(giftType1);
        giftObj.Add(giftType2);
    }
    public void RefreshActGifts(List<StoreGiftData> data)
    {
        giftData = data;
        // Null or empty data hides every slot; otherwise slots beyond the data count are hidden,
        // so one gift shows slot 1 and hides slot 2.
        if (giftData != null && giftData.Count > 0)
        {
            for (int i = 0; i < giftObj.Count; i++)
            {
                if (i < giftData.Count)
                {
                    giftObj[i].gameObject.SetActive(true);
                    UpdateGiftData(giftData[i], i);
                }
                else
                {
                    giftObj[i].gameObject.SetActive(false);
                }
            }
        }
        else {
            for (int i = 0; i < giftObj.Count; i++)
            {
                giftObj[i].gameObject.SetActive(false);
            }
        }
    }
    private void UpdateGiftData(StoreGiftData data, int index)
    {
        // Widgets are found by a one-based suffix, so slot index 0 uses btn_get_libao1, Tx_get1_1,
        // Gifts1 and so on.
        string num = (index + 1).ToString();
        var buyButton = activityMgr.Get("btn_get_libao" + num);
        // The gift itself is the click argument read back in OnBtnGoToBuy; the button is hidden
        // once hasBought is set.
        buyButton.AddOnClick(OnBtnGoToBuy, data, BtnAnimType.Scale, ClickType.Open);
        buyButton.gameObject.SetActive(!data.hasBought);
        var buyPrice = activityMgr.Get(string.Format("Tx_get{0}_1",num)) as LGuiText;
        buyPrice.Text = data.BuyButton;
        // The price label is moved to its parent's origin, and the second price text and the line
        // are hidden.
        buyPrice.transform.localPosition = Vector3.zero;
        (activityMgr.Get(string.Format("Tx_get{0}_2", num)) as LGuiText).gameObject.SetActive(false);
        activityMgr.Get("line" + num).gameObject.SetActive(false);
        var gifts = activityMgr.Get("Gifts"+num);
        gifts.DestroyChildren();
        for (int i = 0; i < data.storeGiftContent.storeGiftContentItems.Count; i++)
        {
            LGuiRootMgr _mgr = LGuiGlobal.Mgr.CreateModule(gifts, "M_Shengdan_Libao", 0);
            // Two items per row: i % 2 picks the column and i / 2 the row. For example, item 3 is
            // column 1, row 1, at (-187 + 127, 64 - 139) = (-60, -75).
            int row = i % 2;
            int lin = i / 2;
            _mgr.transform.GetComponent<RectTransform>().anchoredPosition = iconInitPoint + new Vector2(row * iconWidth, lin * iconHeight);
            var icon = _mgr.Get("Zuanshi_1") as LGuiImage;
            var name = _mgr.Get("Tx_day_1") as LGuiText;
            var content = _mgr.Get("Tx_neirong_1") as LGuiText;
            icon.ImageName = data.storeGiftContent.storeGiftContentItems[i].picUrl;
            name.Text = data.storeGiftContent.storeGiftContentItems[i].name;
            content.Text = data.storeGiftContent.storeGiftContentItems[i].des;
        }
    }
    private void OnBtnGoToBuy(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The direct cast requires the click argument to be a StoreGiftData; the price is cast to
        // int for the callback.
        StoreGiftData data = (StoreGiftData)Arguments;
        itemBuyCall?.Invoke((int)data.price, data.productId, data.displayName, data.coinType);
    }
    public override void OnShow()
    {
        base.OnShow();
        OnShowCall?.Invoke();
    }

    public override int TypeZ()
    {
        return 9000;
    }
    public override void Show()
    {
        base.Show();

        Activity_Group.PlayTween();

        EventStop.gameObject.SetActive(true);
        StopEvent();
    }
    public void ShowPanel()
    {
        UIManager.ShowUI(Name);
    }
    /// <summary>
    /// Hides the panel rather than destroying it, then reports the close to the popup manager by
    /// panel name.
    /// </summary>
    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        UIManager.HideUI(Name);
        MonoSingleton<PopupManager>.Instance.ClosePanelCall(Name);
    }
    /// <summary>
    /// Loads the effect outside the pool and instantiates a copy under parent with zero rotation,
    /// unit scale and the given local position. It then sets the copy's sort order to layer on this
    /// panel's sorting layer. A null load only logs an error.
    /// </summary>
    private void LoadFx(string FxName, Transform parent, bool isPreLoad = false, int layer = 801, Vector3 localPosi = default)
    {
        FXManager.LoadFXNotFromPool(FxName, (name, obj) =>
        {
            if (obj == null)
            {
                Debug.LogError(name + "obj =null");
                return;
            }
            GameObject go = UnityEngine.Object.Instantiate(obj as GameObject);

            go.transform.SetParent(parent);
            go.transform.localEulerAngles = new Vector3(0, 0, 0);
            go.transform.localPosition = localPosi;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            Singleton<UIManager>.instance.SetFxOrder(go, layer, SortingLayerName);
        });
    }
    /// <summary>
    /// giftData is the same list object that was passed to RefreshActGifts, so clearing it also
    /// empties the caller's list.
    /// </summary>
    public override void BeforeDispose()
    {
        if (giftData != null)
        {
            giftData.Clear();
        }

        giftObj.Clear();
        base.BeforeDispose();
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
    /// Registers the mediator that supplies OnShowCall and itemBuyCall.
    /// </summary>
    protected override void RegisterMediator()
    {
        AddMediator(new UIDoubleEggActGiftMediator(UIDoubleEggActGiftMediatorName, this));
    }
}

/*
 * Shows the purchase window for one shop item with up to three duration toggles. RefreshBuyWindow
 * fills the icon, tag, title and description, binds one toggle per ToggleDaysData option and then
 * displays the first option. RefreshToggleList sets the currency icons and the current and
 * original prices, marks the chosen toggle and binds the buy button to that option. Buy and close
 * clicks go out through OnItemBuyClickCall and OnBtnCloseClickCall. EventStop is active while the
 * window is shown.
 */
using System;
using System.Collections.Generic;
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class StoreBuyUI : BaseUI
{
    public const string Name = "StoreBuyUI";

    private LGuiRootMgr root;

    private string selectDays;

    public LGuiBase btn_get;
    public LGuiBase btn_Close;

    public Action<long, string, string, string, string> OnItemBuyClickCall;
    public Action OnBtnCloseClickCall;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        root = LGuiGlobal.Mgr.CreateModule(Root, "M_buy", 0, SortingLayerName);

        // Kept so that RefreshToggleList can rebind its click to the option currently shown.
        btn_get = root.Get("btn_get");

        root.Get("btn_Close").AddOnClick(OnBuyWindowCloseClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }

    public override void OnShow()
    {
        base.OnShow();
        // EventStop stays active from OnShow until OnHide turns it off.
        EventStop.gameObject.SetActive(true);
        StopEvent();
    }

    public override void OnHide()
    {
        base.OnHide();
        EventStop.gameObject.SetActive(false);
    }

    private List<ToggleData> toggleList = new List<ToggleData>();

    /// <summary>
    /// Pairs a tian toggle widget with the days label of the option bound to it.
    /// </summary>
    private class ToggleData
    {
        public LGuiBase toggle;
        public string days;
    }

    public class ToggleDaysData
    {
        /// <summary>
        /// presentPrice and originPrice at -1 hide their price rows in RefreshToggleList. buyPrice
        /// is passed on as it is.
        /// </summary>
        public long presentPrice = -1;
        public long buyPrice = -1;
        public string displayName = "";
        public long originPrice = -1;
        public string coinType;
        public string productId;
        public string itemId;
        public string SelectDay;
    }

    public class ToggleRefreshData
    {
        /// <summary>
        /// When false, all three toggles are hidden, but toggleDaysData still needs at least one
        /// entry for the first display.
        /// </summary>
        public bool isShow = true;
        public string pic;
        public string tagPicUrl;
        public string title;
        public string des;
        public List<ToggleDaysData> toggleDaysData;
    }

    public void RefreshToggleList(ToggleDaysData toggleDaysData)
    {
        long presentPrice = toggleDaysData.presentPrice;
        long originPrice = toggleDaysData.originPrice;

        string selectDay = toggleDaysData.SelectDay;

        // Only diamond and coin change the two currency icons. Any other coinType leaves the
        // images from the previous option.
        if (toggleDaysData.coinType == "diamond")
        {
            var diamondImg = root.Get("iconzuanshi_1") as LGuiImage;
            diamondImg.ImageName = "zuanshi";
            var diamondImg1 = root.Get("iconzuanshi_2") as LGuiImage;
            diamondImg1.ImageName = "zuanshi";
        }
        else if (toggleDaysData.coinType == "coin")
        {
            var diamondImg = root.Get("iconzuanshi_1") as LGuiImage;
            diamondImg.ImageName = "jinbi";
            var diamondImg1 = root.Get("iconzuanshi_2") as LGuiImage;
            diamondImg1.ImageName = "jinbi";
        }

        if (presentPrice == -1)
        {
            root.Get("xianjia").gameObject.SetActive(false);
        }
        else
        {
            root.Get("xianjia").gameObject.SetActive(true);
            var money_Num1 = root.Get("Money_Num_1") as LGuiText;
            money_Num1.Text = presentPrice.ToString();
        }

        if (originPrice == -1)
        {
            root.Get("yuanjia").gameObject.SetActive(false);
        }
        else
        {
            root.Get("yuanjia").gameObject.SetActive(true);
            var money_Num2 = root.Get("Money_Num_2") as LGuiText;
            money_Num2.Text = originPrice.ToString();
        }

        foreach (var toggle in toggleList)
        {
            toggle.toggle.gameObject.SetActive(true);
            // Child 1 is the selected mark. A null or empty SelectDay marks no toggle, even one
            // whose days is also empty.
            if (toggle.days == selectDay && !string.IsNullOrEmpty(selectDay))
            {
                toggle.toggle.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                toggle.toggle.transform.GetChild(1).gameObject.SetActive(false);
            }
        }

        // Binds the buy button to the option just shown, so paying uses the latest toggle clicked,
        // or the first option after RefreshBuyWindow.
        btn_get.AddOnClick(OnBtnPayClick, toggleDaysData, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
    }

    public void RefreshBuyWindow(ToggleRefreshData toggleRefreshData)
    {
        var IconImg = root.Get("Icon") as LGuiImage;
        IconImg.ImageName = toggleRefreshData.pic;
        var biaoqian = root.Get("biaoqian") as LGuiImage;
        biaoqian.ImageName = toggleRefreshData.tagPicUrl;
        var tex = root.Get("Tex1") as LGuiText;
        tex.Text = toggleRefreshData.title;
        var tex2 = root.Get("Tex2") as LGuiText;
        tex2.Text = toggleRefreshData.des;
        // Cleared on every refresh, so only this item's options can be marked.
        toggleList.Clear();
        if (toggleRefreshData.isShow)
        {
            for (int i = 0; i < toggleRefreshData.toggleDaysData.Count; i++)
            {
                // Toggle slots are named tian0, tian1 and tian2 and are taken in order for the
                // options.
                toggleList.Add(new ToggleData() { toggle = root.Get("tian" + i), days = toggleRefreshData.toggleDaysData[i].SelectDay });
            }

            // Hides the slots past the last option: with two options, tian2 is hidden while tian0
            // and tian1 stay bound.
            for (int i = toggleRefreshData.toggleDaysData.Count; i <= 2; i++)
            {
                root.Get("tian" + i).gameObject.SetActive(false);
            }

            for (int i = 0; i < toggleList.Count; i++)
            {
                toggleList[i].days = toggleRefreshData.toggleDaysData[i].SelectDay;
                // Child 0 holds the days label.
                toggleList[i].toggle.transform.GetChild(0).GetComponent<LGuiText>().Text = toggleList[i].days;
                toggleList[i].toggle.AddOnClick(OnBuyWindowToggleClick, toggleRefreshData.toggleDaysData[i], BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            }
        }
        else
        {
            for (int i = 0; i <= 2; i++)
            {
                root.Get("tian" + i).gameObject.SetActive(false);
            }
        }

        // Displays the first option by default, which needs at least one ToggleDaysData entry.
        RefreshToggleList(toggleRefreshData.toggleDaysData[0]);
    }

    private void OnBuyWindowToggleClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ToggleDaysData toggleDaysData = (ToggleDaysData)Arguments;
        selectDays = toggleDaysData.SelectDay;
        // Re-marks the toggles and rebinds the buy button to the clicked option.
        RefreshToggleList(toggleDaysData);
    }

    private void OnBtnPayClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ToggleDaysData toggleDaysData = (ToggleDaysData)Arguments;
        // buyPrice is passed on here, not the displayed presentPrice.
        OnItemBuyClickCall?.Invoke(toggleDaysData.buyPrice, 
            toggleDaysData.productId, toggleDaysData.displayName,
            toggleDaysData.coinType, toggleDaysData.itemId);
    }

    private void OnBuyWindowCloseClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseClickCall?.Invoke();
    }

    public override int TypeZ()
    {
        return 9000;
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
        AddMediator(new StoreBuyUIMediator(StoreBuyUIMediator.NAME, this));
    }
}

/*
 * Builds and drives the "get more" popup of the Jubaopen feature. OnCreate loads the layout
 * module, caches the tip text, the list container and the scroll view, and leaves the popup
 * hidden. RefreshUI clears the list, resizes the container and rebuilds it from a JuBaoPenData,
 * with at least two and at most four rows. Each row is a new instance of one row module made by
 * CreateItem. Button clicks only raise the public Action fields for subscribers to handle.
 * OnCreate must run before RefreshUI or Show, since both use fields it sets.
 */
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class UIJubaopenGetMorePanel : ModuleUI
{
	/// <summary>
	/// Name under which RegisterMediator adds this panel's mediator.
	/// </summary>
	public const string UIJubaopenGetMoreMediatorName = "UIJubaopenGetMoreMediatorName";
    public const string Name = "UIJubaopenGetMorePanel";

    public LGuiRootMgr parentMgr;
    public LGuiRootMgr rootMgr;

    LGuiBase VContent;

    public LGuiText proText;

    private LGuiScrollView mScrollview;

    /// <summary>
    /// Outgoing events, each invoked with ?. so an event with no subscriber does nothing; the gift
    /// event carries the row's title and product id.
    /// </summary>
    public System.Action OnBtnCloseCall;
    public System.Action<JubaopenGetMoreItemInfo> OnGiftBtnCall;
    public System.Action OnAddPeakBtnCall;
    public System.Action OnAddSaveBtnCall;

    string mSortingLayerName;
    /// <summary>
    /// Expects arg to be a BaseUI. The layout is created under its Root on its sorting layer, and
    /// that layer name is kept so rows created later render on the same layer.
    /// </summary>
    public override void OnCreate(object arg)
    {
        var baseUi = arg as BaseUI;
        rootMgr = LGuiGlobal.Mgr.CreateModule(baseUi.Root, "Jubaopen_shoujigengduo", 0, baseUi.SortingLayerName);
        myGameObj = rootMgr.Get("Jubaopen_shoujigengduo").gameObject;
        mSortingLayerName = baseUi.SortingLayerName;

        rootMgr.Get("btn_Close").AddOnClick(OnBtnClose);
        rootMgr.Get("BG").AddOnClick(OnBgClick);

        proText = rootMgr.Get("Tx_Tips2") as LGuiText;

        VContent = rootMgr.Get("VContent");
        mScrollview = rootMgr.Get("GridVScrollView") as LGuiScrollView;

        // The popup stays hidden until Show(true) is called.
        Show(false);
    }

    void OnBgClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
    }
    /// <summary>
    /// Only raises OnBtnCloseCall; hiding the popup is left to the subscriber.
    /// </summary>
    void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseCall?.Invoke();
    }

    public void RefreshUI(JuBaoPenData data)
    {
        // A percent of 35 shows as "35%".
        proText.Text = $"{ data.todaySavePercent }%";
        // Old rows are removed first so repeated refreshes don't stack duplicate rows.
        VContent.DestroyChildren();

        // Height covers the two fixed rows plus one per product at 152 each: with 2 products that
        // is 4 * 152 = 608, and the width is kept.
        var itemCount = 2 + data.products.Count;
        var itemHeight = 152;
        VContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(VContent.CachedRectTransform.sizeDelta.x, itemCount * itemHeight) ;

        // Gift rows are made only for products that exist, so an empty product list leaves just
        // the two fixed rows.
        if (data.products.Count > 0)
        {
            CreateBuyGiftOneItem(data.products[0]);
        } 
        if(data.products.Count > 1)
        {
            CreateBuyGiftTwoItem(data.products[1]);
        }
        CreateAddProportionItem(data);
        CreateAddMaxCoinItem(data);

        // Scrolls back to the top after the rebuild, where 1 is the top in normalized vertical
        // position.
        if (mScrollview != null)
        {
            mScrollview.VerticalNormalizedPosition = 1;
        }
    }

    LGuiRootMgr CreateItem()
    {
        // New row instance parented under VContent on the panel's sorting layer; each caller then
        // fills in its own row through name lookups.
        var rootMgr = LGuiGlobal.Mgr.CreateModule(VContent, "M_Shoujigengduo", 0, mSortingLayerName);
        rootMgr.Get("di_Task_Common").AddOnClick();
        return rootMgr;
    }

    /// <summary>
    /// 创建购买礼包1个item
    /// </summary>
    /// <param name="data"></param>
    public void CreateBuyGiftOneItem(JuBaoPenProduct data)
    {
        var rootMgr = CreateItem();
        var Tx_shouji_Title = rootMgr.Get("Tx_shouji_Title") as LGuiText;
        Tx_shouji_Title.Text = GameConstDataMgr.juBaoPenConfig.GetMoreGiftItem1;
        var icon_libao = rootMgr.Get("icon_libao");
        var btn_Get = rootMgr.Get("btn_Get");

        // Exactly one of the two buttons is visible: the active one when isCanGet is false, the
        // gray one when it is true.
        btn_Get.gameObject.SetActive(!data.isCanGet);
        // The closure captures this row's title text and product, so a click reports the row it
        // belongs to.
        btn_Get.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            JubaopenGetMoreItemInfo getMoreItemInfo = new JubaopenGetMoreItemInfo();
            getMoreItemInfo.content = Tx_shouji_Title.Text;
            getMoreItemInfo.productId = data.productsID;
            OnGiftBtnCall?.Invoke(getMoreItemInfo);
        }
        , BtnAnimType.ColorYellow);
        var btn_Get_Gray = rootMgr.Get("btn_Get_Gray");
        btn_Get_Gray.gameObject.SetActive(data.isCanGet);
    }
    /// <summary>
    /// 购买礼包2
    /// </summary>
    /// <param name="data"></param>
    public void CreateBuyGiftTwoItem(JuBaoPenProduct data)
    {
        var rootMgr = CreateItem();
        var Tx_shouji_Title = rootMgr.Get("Tx_shouji_Title") as LGuiText;
        Tx_shouji_Title.Text = GameConstDataMgr.juBaoPenConfig.GetMoreGiftItem2;
        var icon_libao = rootMgr.Get("icon_libao");
        var btn_Get = rootMgr.Get("btn_Get");

        // Same visibility rule as the first gift row: the active button when isCanGet is false,
        // the gray one otherwise.
        btn_Get.gameObject.SetActive(!data.isCanGet);
        btn_Get.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            JubaopenGetMoreItemInfo getMoreItemInfo = new JubaopenGetMoreItemInfo();
            getMoreItemInfo.content = Tx_shouji_Title.Text;
            getMoreItemInfo.productId = data.productsID;
            OnGiftBtnCall?.Invoke(getMoreItemInfo);
        }
        , BtnAnimType.ColorYellow);
        var btn_Get_Gray = rootMgr.Get("btn_Get_Gray");
        btn_Get_Gray.gameObject.SetActive(data.isCanGet);
    }

    /// <summary>
    /// 提高百分比
    /// </summary>
    /// <param name="data"></param>
    public void CreateAddProportionItem(JuBaoPenData data)
    {
        var rootMgr = CreateItem();
        var Tx_shouji_Title = rootMgr.Get("Tx_shouji_Title") as LGuiText;
        Tx_shouji_Title.Text = GameConstDataMgr.juBaoPenConfig.addPeakItem;
        var icon_libao = rootMgr.Get("icon_libao") as LGuiImage;
        icon_libao.ImageName = "Jubaopen15";
        var btn_Get = rootMgr.Get("btn_Get");

        // Active button while todayPeakVideoCnt is below todayPeakVideoLimiV; with 3 of 3 used,
        // only the gray button shows.
        btn_Get.gameObject.SetActive(data.todayPeakVideoCnt < data.todayPeakVideoLimiV);
        btn_Get.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            OnAddPeakBtnCall?.Invoke();
        }
        , BtnAnimType.ColorYellow);
        var btn_Get_Gray = rootMgr.Get("btn_Get_Gray");

        var Tx_Get = rootMgr.Get("Tx_Get") as LGuiImageNum;
        // The same count and limit text goes to both Tx_Get and imageText_2; a count of 1 with a
        // limit of 3 gives "加成1/3".
        var tempStr = string.Format("加成{0}/{1}", data.todayPeakVideoCnt.ToString(), data.todayPeakVideoLimiV.ToString());
        Tx_Get.Text = tempStr;
        btn_Get_Gray.gameObject.SetActive(data.todayPeakVideoCnt >= data.todayPeakVideoLimiV);
        var imageText_2 = rootMgr.Get("imageText_2") as LGuiImageNum;
        imageText_2.Text = tempStr;
    }

    /// <summary>
    /// 最大保险
    /// </summary>
    /// <param name="data"></param>
    public void CreateAddMaxCoinItem(JuBaoPenData data)
    {
        var rootMgr = CreateItem();
        var Tx_shouji_Title = rootMgr.Get("Tx_shouji_Title") as LGuiText;
        Tx_shouji_Title.Text = GameConstDataMgr.juBaoPenConfig.addSaveItem;
        var icon_libao = rootMgr.Get("icon_libao") as LGuiImage;
        icon_libao.ImageName = "Jubaopen15";
        var btn_Get = rootMgr.Get("btn_Get");

        // Active button while todaySaveVideoCnt is below todaySaveVideoLimit, otherwise the gray
        // one, the same rule as the peak row.
        btn_Get.gameObject.SetActive(data.todaySaveVideoCnt < data.todaySaveVideoLimit);
        btn_Get.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            OnAddSaveBtnCall?.Invoke();
        }
        , BtnAnimType.ColorYellow);

        var btn_Get_Gray = rootMgr.Get("btn_Get_Gray");

        var Tx_Get = rootMgr.Get("Tx_Get") as LGuiImageNum;
        var tempStr = string.Format("加成{0}/{1}", data.todaySaveVideoCnt.ToString(), data.todaySaveVideoLimit.ToString());
        Tx_Get.Text = tempStr;
        btn_Get_Gray.gameObject.SetActive(data.todaySaveVideoCnt >= data.todaySaveVideoLimit);
        var imageText_2 = rootMgr.Get("imageText_2") as LGuiImageNum;
        imageText_2.Text = tempStr;
    }

    protected override void InitPanel()
    {
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void RegisterComponent()
    {
    }
    protected override void RegisterMediator()
    {
        // The mediator gets this panel as its view component.
        AddMediator(new UIJubaopenGetMoreMediator(UIJubaopenGetMoreMediatorName, this));
    }

    /// <summary>
    /// The list scrolls back to the top every time the panel is shown.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        if (mScrollview != null)
        {
            mScrollview.VerticalNormalizedPosition = 1;
        }
    }
    public override void OnHide()
    {
        base.OnHide();
    }

    /// <summary>
    /// Toggles the root object created in OnCreate.
    /// </summary>
    public void Show(bool isShow)
    {
        myGameObj.gameObject.SetActive(isShow);
    }

}

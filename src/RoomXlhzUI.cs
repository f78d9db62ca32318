/*
 * Builds a room-selection screen with two room tabs, FourLaizi and SixLaizi, showing up to two
 * rooms per tab along with laizi, gift, quick-start and exit controls. InitUI, run from OnCreate,
 * looks up each widget by name inside one module and wires its clicks. Each click handler only
 * forwards to a public Action or Func field, so all behaviour comes from whoever assigns those
 * fields, which here is the mediator added in RegisterMediator. The view keeps only display state:
 * the selected tab, the current background object and widget references. OnInit raises
 * OnInitCallBack after the base init, and BeforeDispose raises OnDisposeCallBack before the base
 * disposal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class RoomXlhzUI : BaseUI
{
    public const string Name = "RoomXlhzUI";
    public LGuiRootMgr mgr;

    /************************底部中 start***************************/
    public LGuiBase BottomRight;
    /************************底部中 end***************************/

    /************************ 中 start***************************/
    public LGuiBase Center;
    /************************ 中 end***************************/

    //快速开始按钮
    public LGuiBase btn_fast;
    private LGuiText fast_text;
    //退出房间按钮
    private LGuiBase btn_out;
    //房间tab按钮选择
    private LGuiBase fourLaiziOffBtn;
    private LGuiBase fourLaiziOnBtn;
    private LGuiBase sixLaiziOffBtn;
    private LGuiBase sixLaiziOnBtn;
    public enum XlhzRoomType
    {
        FourLaizi,
        SixLaizi,
    }
    /// <summary>
    /// Starts on SixLaizi. The view never writes this itself: ChangeRoomTabClick only reports the
    /// other type, so the assigned OnSelectRoomTypeCall must store it back or the tabs stop
    /// toggling.
    /// </summary>
    public XlhzRoomType CurSelectRoomType = XlhzRoomType.SixLaizi;

    public override int TypeZ()
    {
        return 11000;
    }
    public override CanvasType GetCanvasType()
    {
        return CanvasType.all;
    }

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        InitUI();
    }

    public override void OnInit(object initData)
    {
        base.OnInit(initData);
        // Fires after base.OnInit, so the handler runs against an initialised view; the mediator
        // uses it to draw the tabs and request the room list.
        OnInitCallBack?.Invoke();
    }

    public LGui.LGuiBase laiziBtn;
    public LGuiBase LaiziTips;
    private LGuiBase laiziGiftBtn;
    public Action OnInitCallBack;
    public Action OnFastBtnClickCall;
    public Action OnBtnHelpClickCall;
    public Action<object> EnterRoomClickCall;
    public Action OnClickLaiziFuCall;
    public Action OnClickLaiziGiftCall;
    public Action<XlhzRoomType> OnSelectRoomTypeCall;
    public Action OnBtnOutClickCall;

    public Action OnShowCall;
    public Action OnDisposeCallBack;
    public Func<string, string> RefreshRoomMoreOnlineNumCall;
    private GameObject bg;

    public void ChangeBG(string bgName)
    {
        // The coroutine is started by name, so the string must keep matching the ChangeBGCourtine
        // method name.
        StartCoroutine("ChangeBGCourtine", bgName);
    }
    IEnumerator ChangeBGCourtine(string bgName)
    {
        var img = LGuiGlobal.Mgr.CreateImage(BGRoot.gameObject, "bg", bgName, true);
        // Scales the new image to the height of EventStop while keeping its aspect ratio; for
        // example, a 1000x500 image with EventStop 750 high becomes 1500x750.
        img.SizeDelta = new Vector2(img.SizeDelta.x * EventStop.SizeDelta.y / img.SizeDelta.y, EventStop.SizeDelta.y);
        // The old background is destroyed only after the frame that created the new one has
        // finished, so the two overlap for that frame instead of leaving an empty gap.
        yield return new WaitForEndOfFrame();
        if (bg != null)
        {
            DestroyImmediate(bg);
        }
        bg = img.gameObject;
    }
    /// <summary>
    /// Widgets are found by their names in the XueLiuHongZhong module, so these strings must match
    /// that layout. Only the "off" tab buttons get a click handler, because the "on" button of the
    /// selected tab is for display only.
    /// </summary>
    void InitUI()
    {
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "XueLiuHongZhong", 0, SortingLayerName);
        BottomRight = mgr.Get("BottomRight");
        Center = mgr.Get("Center");
        btn_out = mgr.Get("btn_out");
        btn_out.AddOnClick(BtnOutClick, null, BtnAnimType.Rotate, ClickType.Open, SoundName.clickInterface);
        btn_fast = mgr.Get("btn_fast");
        btn_fast.AddOnClick(BtnFastClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        fast_text = mgr.Get("fast_text") as LGuiText;
        fourLaiziOffBtn = mgr.Get("btn_4hongzhong_off");
        fourLaiziOffBtn.AddOnClick(ChangeRoomTabClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        fourLaiziOnBtn = mgr.Get("btn_4hongzhong_on");
        sixLaiziOffBtn = mgr.Get("btn_6hongzhong_off");
        sixLaiziOffBtn.AddOnClick(ChangeRoomTabClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        sixLaiziOnBtn = mgr.Get("btn_6hongzhong_on");
        laiziBtn = mgr.Get("laizi_bg");
        laiziBtn.AddOnClick(BtnLaiziClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        laiziGiftBtn = mgr.Get("laizi_libao");
        laiziGiftBtn.AddOnClick(BtnLaiziGiftClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        LaiziTips = mgr.Get("laizi_tips2");
    }

    /// <summary>
    /// Arguments is the RoomItem bound to the slot in UpdatePinminRoom or UpdatexiaoKangRoom, and
    /// it is handed on unchanged.
    /// </summary>
    private void EnterRoomClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        EnterRoomClickCall?.Invoke(Arguments);
    }
    void BtnOutClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnOutClickCall?.Invoke();
    }

    void BtnFastClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnFastBtnClickCall?.Invoke();
    }
    void BtnLaiziClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnClickLaiziFuCall?.Invoke();
    }
    void BtnLaiziGiftClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnClickLaiziGiftCall?.Invoke();
    }




    /// <summary>
    /// Keeps exactly one button of each on/off pair visible, so only the unselected tab shows a
    /// clickable "off" button.
    /// </summary>
    public void RefreshRoomTabBtn(XlhzRoomType selectRoomType)
    {
        fourLaiziOffBtn.gameObject.SetActive(selectRoomType != XlhzRoomType.FourLaizi);
        fourLaiziOnBtn.gameObject.SetActive(selectRoomType == XlhzRoomType.FourLaizi);
        sixLaiziOffBtn.gameObject.SetActive(selectRoomType != XlhzRoomType.SixLaizi);
        sixLaiziOnBtn.gameObject.SetActive(selectRoomType == XlhzRoomType.SixLaizi);
    }

    /// <summary>
    /// Ignores which button was clicked and asks for the type opposite to CurSelectRoomType. This
    /// is correct only because the sole clickable tab is the unselected one.
    /// </summary>
    void ChangeRoomTabClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (CurSelectRoomType == XlhzRoomType.SixLaizi)
        {
            OnSelectRoomTypeCall?.Invoke(XlhzRoomType.FourLaizi);
        }
        else if (CurSelectRoomType == XlhzRoomType.FourLaizi)
        {
            OnSelectRoomTypeCall?.Invoke(XlhzRoomType.SixLaizi);
        }
    }
    /// <summary>
    /// Sorts the caller's list in place by ascending baseChip, fills the first slot with the
    /// cheapest room and the second slot with the next one, and shows no further rooms. For
    /// example, baseChips 500, 100 and 1000 show 100 and 500. A null or empty list hides both
    /// slots.
    /// </summary>
    public void RefreshRooms(XlhzRoomType roomType, List<RoomItem> roomItems)
    {
        if (roomItems == null)
        {
            UpdatePinminRoom(null);
            UpdatexiaoKangRoom(null);
            return;
        }
        roomItems.Sort((a, b) =>
        {
            return a.baseChip.CompareTo(b.baseChip);
        });
        if (roomItems.Count > 0)
        {
            UpdatePinminRoom(roomItems[0]);
        }
        else
        {
            UpdatePinminRoom(null);
        }
        if (roomItems.Count > 1)
        {
            UpdatexiaoKangRoom(roomItems[1]);
        }
        else
        {
            UpdatexiaoKangRoom(null);
        }
    }
    private void UpdatePinminRoom(RoomItem data)
    {
        var parent = mgr.Get("pinminchang");
        // A null item hides the whole slot panel and leaves its texts as they were.
        if (data == null)
        {
            parent.gameObject.SetActive(false);
            return;
        }
        parent.gameObject.SetActive(true);
        var fengdingTxt = mgr.Get("pinmin_tx1_1") as LGuiText;
        var renshuTxt = mgr.Get("pinmin_tx2_1") as LGuiText;
        var limitTxt = mgr.Get("pinmin_tx3_1") as LGuiText;
        var diFen = mgr.Get("pinmin_Score") as LGuiImageNum;
        updateRoomDetailItem(data, fengdingTxt, renshuTxt, limitTxt, diFen);
        // Binds the current RoomItem as the click argument, so entering the room uses the data
        // from the latest refresh.
        mgr.Get("pinmin_di").AddOnClick(EnterRoomClick, data, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
    }
    private void UpdatexiaoKangRoom(RoomItem data)
    {
        var parent = mgr.Get("xiaokangchang");
        if (data == null)
        {
            parent.gameObject.SetActive(false);
            return;
        }
        parent.gameObject.SetActive(true);
        // The second slot uses the same text names as the first one, with the suffix _2 instead of
        // _1.
        var fengdingTxt = mgr.Get("pinmin_tx1_2") as LGuiText;
        var renshuTxt = mgr.Get("pinmin_tx2_2") as LGuiText;
        var limitTxt = mgr.Get("pinmin_tx3_2") as LGuiText;
        var diFen = mgr.Get("xiaokang_Score") as LGuiImageNum;
        updateRoomDetailItem(data, fengdingTxt, renshuTxt, limitTxt, diFen);
        mgr.Get("image_di_2").AddOnClick(EnterRoomClick, data, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
    }
    private void updateRoomDetailItem(RoomItem data, LGuiText fengdingTxt, LGuiText renshuTxt, LGuiText limitTxt, LGuiImageNum diFen)
    {
        fengdingTxt.Text = $"{data.max_fan}倍";
        renshuTxt.Text = $"{data.playerNum}人";

        // The minimum is shown in 万 from 10000 up and in 千 below that; the maximum is always shown
        // in 万, or as N when it is 0. For example, min 5000 and max 100000 give "5千-10万". A
        // negative max gives "min/10000万以上", so 5000 becomes "0.5万以上".
        float limit = data.minCoin >= 10000 ? data.minCoin / 10000f : data.minCoin / 1000f;
        string limit_dw = data.minCoin >= 10000 ? "万" : "千";
        float limitMax = data.maxCoin / 10000f;
        string limitMax_str = data.maxCoin > 0 ? $"{limitMax}" : "N";
        if (data.maxCoin < 0)
        {
            limit = data.minCoin / 10000f;
            limitTxt.Text = $"{limit}万以上";
        }
        else
        {
            limitTxt.Text = $"{limit}{limit_dw}-{limitMax_str}万";
        }

        diFen.Text = $"{data.baseChip}";
    }
    public void UpdateLaiziState(bool isActive, bool isSelect, int count)
    {
        mgr.Get("laizi_box").gameObject.SetActive(isActive);
        // When the box is hidden, the selection mark and the count keep their last values.
        if (!isActive)
        {
            return;
        }

        var laiziCountTxt = mgr.Get("lazi_tx_1") as LGuiText;

        mgr.Get("laizi_s").gameObject.SetActive(isSelect);

        laiziCountTxt.Text = count.ToString();
    }
    public void RefreshRecomRoomTxt(string value)
    {
        // A null or empty value keeps the previous quick-start text.
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        fast_text.Text = value;
    }

    /// <summary>
    /// Moves the control back under Center or BottomRight, keeping its world position because of
    /// the true argument. Any other step does nothing.
    /// </summary>
    public void RoomTeachReset(XueliuhongzhongStep roomStep)
    {
        switch (roomStep)
        {
            case XueliuhongzhongStep.ClickLaizi:
                mgr.Get("laizi_box").transform.SetParent(Center.transform, true);
                break;
            case XueliuhongzhongStep.QuickStart:
                btn_fast.transform.SetParent(BottomRight.transform, true);
                break;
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
        // The mediator receives this view, so its constructor wires every callback field above.
        AddMediator(new RoomXlhzUIMediator(RoomXlhzUIMediator.NAME, this));
    }

    public override void BeforeDispose()
    {
        // The callback runs before base disposal, while the mediator can still reach the view.
        OnDisposeCallBack?.Invoke();
        base.BeforeDispose();
    }
}

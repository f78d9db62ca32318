/*
 * Runs a four-page guide with back and forward buttons. InitModule caches the pages and buttons,
 * wires their clicks and returns to page one. UdatePage shows only the page that matches the index
 * and decides which buttons are visible. The close button hides the module and raises
 * TeachFinishCall. InitModule runs from both Create and Show, so each showing restarts at page
 * one.
 */
using System;
using LGui;
using UnityEngine;

public class RoomXlhzTeachGuideModule : TeachGuideModuleBase
{
    public const string Name = "RoomXlhzTeachGuideModule";

    private LGuiBase Page01;
    private LGuiBase Page02;
    private LGuiBase Page03;
    private LGuiBase Page04;

    private LGuiBase leftBtn;
    private LGuiBase rightBtn;
    private LGuiBase btn_close;

    /// <summary>
    /// Kept within 1..4 only through button visibility. The back button is hidden on page 1 and the
    /// forward button on page 4, so the arrows cannot step outside that range.
    /// </summary>
    public int currentPage = 1;
    public Action TeachFinishCall;

    public RoomXlhzTeachGuideModule(string moduleName, LGuiBase root) : base(
        moduleName, root)
    {
    }

    public override void Show(TeachData arg)
    {
        base.Show(arg);
        InitModule();
    }

    public override void Create()
    {
        base.Create();
        InitModule();
    }

    void InitModule()
    {
        Page01 = root.Get("Page01");
        Page02 = root.Get("Page02");
        Page03 = root.Get("Page03");
        Page04 = root.Get("Page04");
        btn_close = root.Get("btn_close");
        leftBtn = root.Get("leftBtn");
        rightBtn = root.Get("rightBtn");
        btn_close.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            Hide();
            if (TeachFinishCall != null)
                TeachFinishCall();
        }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        leftBtn.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            currentPage--;
            UdatePage(currentPage);
        }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        rightBtn.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            currentPage++;
            UdatePage(currentPage);
        }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        currentPage = 1;

        UdatePage(currentPage);
    }

    public Action<int> PageLeftClick;
    public Action<int> PageRightClick;

    /// <summary>
    /// Any index outside 1..4 hides every page. Example: index 4 shows Page04 with the back and
    /// close buttons and hides forward; index 2 shows Page02 with both arrows and no close button.
    /// </summary>
    public void UdatePage(int pageIndex)
    {
        Page01.gameObject.SetActive(pageIndex == 1);
        Page02.gameObject.SetActive(pageIndex == 2);
        Page03.gameObject.SetActive(pageIndex == 3);
        Page04.gameObject.SetActive(pageIndex == 4);
        leftBtn.gameObject.SetActive(pageIndex > 1);
        rightBtn.gameObject.SetActive(pageIndex < 4);
        btn_close.gameObject.SetActive(pageIndex >= 4);
    }
}

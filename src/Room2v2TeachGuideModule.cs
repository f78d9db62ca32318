/*
 * Runs a three-page guide driven by one continue button. InitModule resets to page one and points
 * the guide hand at the button. Each click advances a page, re-points the hand and registers the
 * handler for the next click on that same button. PageClick reports 1, 2 and 3 as the clicks
 * happen, and the third click hides the module and raises Room2v2TeachFinishCall. InitModule runs
 * from both Create and Show, so each showing starts again at page one.
 */
using System;
using LGui;
using UnityEngine;

public class Room2v2TeachGuideModule : TeachGuideModuleBase
{
    public const string Name = "Room2v2TeachGuideModule";

    private LGuiBase Page01;
    private LGuiBase Page02;
    private LGuiBase Page03;
    
    /// <summary>
    /// Raised after the final click has hidden the module; when it is null, nobody is notified.
    /// </summary>
    public Action Room2v2TeachFinishCall;
    /// <summary>
    /// Receives 1, 2 or 3 for the first, second and third click of the continue button.
    /// </summary>
    public Action<int> PageClick;

    public Room2v2TeachGuideModule(string moduleName, LGuiBase root) : base(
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
        var btn = root.Get("btn");
        var Tx_btn = root.Get("Tx_btn") as LGuiImageNum;
        Tx_btn.Text = "继 续"; 
        var Tx_page_01 = root.Get("Tx_page_01") as LGuiText;
        Tx_page_01.Text = "1";

        Page01 = root.Get("Page01");
        Page02 = root.Get("Page02");
        Page03 = root.Get("Page03");
        Page01.gameObject.SetActive(true);
        Page02.gameObject.SetActive(false);
        Page03.gameObject.SetActive(false);
        MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btn, "TeachGuide",
            UIHandManager.HandPriority.Center, 804);
        btn.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            Page01.gameObject.SetActive(false);
            Page02.gameObject.SetActive(true);
            if (PageClick != null)
            {
                PageClick(1);
            }

            // Tx_page_01 shows the number of the visible page: 2 here, and 3 after the next click.
            Tx_page_01.Text = "2";
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btn, "TeachGuide",
                UIHandManager.HandPriority.Center, 804);
            btn.AddOnClick((ReceiveObj1, Arguments1, backArg1) =>
                {
                    Page02.gameObject.SetActive(false);
                    Page03.gameObject.SetActive(true);
                    if (PageClick != null)
                    {
                        PageClick(2);
                    }

                    Tx_page_01.Text = "3";
                    Tx_btn.Text = "继 续"; 
                    MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btn, "TeachGuide",
                        UIHandManager.HandPriority.Center, 804);
                    // Handler for the third click. No further page is shown, so this click ends
                    // the guide.
                    btn.AddOnClick((ReceiveObj2, Arguments2, backArg2) =>
                    {
                        if (PageClick != null)
                        {
                            PageClick(3);
                        }

                        Hide();
                        if (Room2v2TeachFinishCall != null)
                        {
                            Room2v2TeachFinishCall();
                        }
                    });
                },
                null,
                BtnAnimType.None,
                ClickType.Open,SoundName.clickInterface);
        }, null,
            BtnAnimType.None,
            ClickType.Open,SoundName.clickInterface);
    }
}

/*
 * Runs a three-page tutorial. InitModule sets every label, shows page 1, loads the player's head
 * icon and chip text from RoleProxy, and chains click handlers on one button so successive clicks
 * go to page 2, page 3, then finish. InitModule runs from both Create and Show, so each Show
 * starts again on page 1 with a fresh first-click handler. Page changes and completion are
 * reported through the public callbacks, and the guide hand is moved on every step.
 */
using UnityEngine;

using UnityEngine.UI;

using LGui;
using System;

public class GameTeachGuideModule : TeachGuideModuleBase
{
    public const string Name = "GameTeachGuideModule";
    private TeachGuideViewType teachGuideViewType;

    /// <summary>
    /// Written only after a head icon has loaded and been applied.
    /// </summary>
    private string headUrl = "";

    private LGuiBase Page01;
    private LGuiBase Page02;
    private LGuiBase Page03;

    public Action GameTeachFinishCall;
    public Action EnterGameCall;
    public Action HandResetCallBack;
    public Action<int> PageClick;

    public GameTeachGuideModule(string moduleName, LGuiBase rootroot) : base(moduleName, rootroot) { }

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

    private void InitModule()
    {
        var btn = root.Get("btn");
        var Tx_btn = root.Get("Tx_btn") as LGuiText;
        Tx_btn.Text = "继 续";

        (root.Get("Tx_Exchange1_1") as LGuiText).Text = "第1步  选牌";
        (root.Get("Tx_Exchange2_1") as LGuiText).Text = "每人选3张同花色手牌";
        (root.Get("Tx_Exchange3_1") as LGuiText).Text = "不足3张的同花色牌不能换";
        (root.Get("Text_1") as LGuiText).Text = "筒子太少不能换，条子最合适";

        (root.Get("Tx_Exchange1_2") as LGuiText).Text = "第2步  换牌";
        (root.Get("Tx_Exchange2_2") as LGuiText).Text = "随机选择一个换牌顺序";
        (root.Get("Tx_Exchange3_2") as LGuiText).Text = "顺时针、逆时针或对家互换，比如顺时针时：";
        (root.Get("Text_2") as LGuiText).Text = "我的牌给你";

        (root.Get("Tx_Exchange1_3") as LGuiText).Text = "第3步  完成";
        var Tx_Exchange2_3 = root.Get("Tx_Exchange2_3") as LGuiText;
        Tx_Exchange2_3.Text = "随机选择一个换牌顺序";
        Tx_Exchange2_3.gameObject.SetActive(false);
        (root.Get("Tx_Exchange3_3") as LGuiText).Text = "如果幸运地拿到牌最多的那一门，恭喜你离胜利更近一步了！";

        var Tx_page_01 = root.Get("Tx_page_01") as LGuiText;
        Tx_page_01.Text = "1";
        (root.Get("Tx_page_02") as LGuiText).Text = "/3";

        Page01 = root.Get("Page01");
        Page02 = root.Get("Page02");
        Page03 = root.Get("Page03");

        Page01.gameObject.SetActive(true);
        Page02.gameObject.SetActive(false);
        Page03.gameObject.SetActive(false);

        var image_HeadIcon_1 = root.Get("image_HeadIcon_1") as LGuiImage;
        // RoleProxy is looked up by name and its GetData is read directly, so both must be present
        // before the guide is built.
        RoleProxy roleProvy = ApplicationFacade.Instance.RetrieveProxy("RoleProxy") as RoleProxy;
        // The icon loads only when a URL is set. The callback can run later, so it rechecks the
        // image and texture, logs on failure, and records headUrl only after the texture is
        // applied.
        if (roleProvy.GetData.purl != null)
        {
            Singleton<GameTableMgr>.instance.LoadIcon(roleProvy.GetData.purl, texture2D =>
            {
                if (image_HeadIcon_1 != null && roleProvy != null && texture2D != null)
                {
                    image_HeadIcon_1.Texture = texture2D;
                    // After the texture swap, an LGuiImageEx on the root of the image's hierarchy,
                    // if there is one, is told the image changed.
                    var lguiImage = image_HeadIcon_1.transform.root.GetComponent<LGuiImageEx>();
                    if (lguiImage != null)
                    {
                        lguiImage.OnImageChange();
                    }
                    headUrl = roleProvy.GetData.purl;
                }
                else
                {
                    UnityEngine.Debug.Log("set pic fail");
                }
            });
        }
        (root.Get("Tx_money_1") as LGuiText).Text = roleProvy.GetData.GetChipTx;

        // The hand sits at Center on pages 1 and 3 and at Bottom on page 2.
        MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btn, HandSortingOrder.TeachGuide, UIHandManager.HandPriority.Center, 804);

        // Each handler registers the next one on the same button, so the nesting gives the page
        // order: the first click shows page 2 and reports 1, the second shows page 3, reports 2
        // and relabels the button, and the third finishes.
        btn.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            Page01.gameObject.SetActive(false);
            Page02.gameObject.SetActive(true);
            PageClick?.Invoke(1);
            Tx_page_01.Text = "2";
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btn, HandSortingOrder.TeachGuide, UIHandManager.HandPriority.Bottom, 804);

            btn.AddOnClick((ReceiveObj1, Arguments1, backArg1) =>
            {
                Page02.gameObject.SetActive(false);
                Page03.gameObject.SetActive(true);
                PageClick?.Invoke(2);
                Tx_page_01.Text = "3";
                Tx_btn.Text = "我知道了";
                MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btn, HandSortingOrder.TeachGuide, UIHandManager.HandPriority.Center, 804);

                btn.AddOnClick((ReceiveObj2 ,Arguments2 ,backArg2)=>
                {
                    PageClick?.Invoke(3);
                    // Finishing order is PageClick(3), Hide, GameTeachFinishCall, then
                    // EnterGameCall.
                    Hide();
                    GameTeachFinishCall?.Invoke();
                    EnterGameCall?.Invoke();
                });
            });
        });
    }
}

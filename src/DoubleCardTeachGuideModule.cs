/*
 * Shows the tutorial popup for the double card. Create shows the double and reward panels, sets
 * the fixed labels and wires the claim button. Show points the guide hand at that button, fills
 * the two score labels from the teach data and wires the close button. Hide and destruction reset
 * the hand. Clicks go to the two public callbacks set by the owner.
 */
using LGui;
using System;
using UnityEngine;

public class DoubleCardTeachGuideModule : TeachGuideModuleBase
{
    public Action OnBtnClickCall;
    public Action OnCloseBtnClickCall;

    public DoubleCardTeachGuideModule(string moduleName, LGuiBase rootParent) : base(moduleName, rootParent) { }
    public override void Create()
    {
        base.Create();

        // Reverse of the toggles in AvoidCardTeachGuideModule.Create, which uses the same child
        // names.
        root.Get("Reward").gameObject.SetActive(true);
        root.Get("Shuangbei").gameObject.SetActive(true);
        root.Get("TeachMianPei").gameObject.SetActive(false);
        root.Get("Mianpei").gameObject.SetActive(false);
        (root.Get("wenzi") as LGuiText).Text = "本次对局赢取的金币大幅增加！";
        root.Get("wenzi").gameObject.SetActive(true);

        (root.Get("Tx_Get") as LGuiText).Text = "免费领取";
        root.Get("Tx_xiaohao").gameObject.SetActive(true);
        (root.Get("Tx_xiaohao") as LGuiText).Text = "消耗一张双倍卡";
        root.Get("btn_Get").AddOnClick(OnBtnClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        root.Get("btn_Get").SetTweenType(TweenType.ScaleLoop).PlayTween();
    }

    public override void Show(TeachData arg)
    {
        base.Show(arg);
        DoubleAvoidCardTeachData dd = (arg as DoubleAvoidCardTeachData);
        MonoSingleton<UIHandManager>.Instance.TweenHand2Target(root.Get("btn_Get"), HandSortingOrder.TeachGuide, UIHandManager.HandPriority.Bottom, 804);

        // Score_2 shows the score capped at 20000, while Score_1 always shows the raw score: 35000
        // shows 20000 and 35000, and 12000 shows 12000 in both.
        var doubleValue = (dd.score <= 20000) ? dd.score : 20000;
        (root.Get("Score_2") as LGuiImageNum).Text = doubleValue.ToString();
        (root.Get("Score_1") as LGuiImageNum).Text = dd.score.ToString();

        // Here the close button is wired in Show, whereas AvoidCardTeachGuideModule wires it in
        // Create.
        root.Get("btn_Close").AddOnClick(OnCloseBtnClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }

    public override void Hide()
    {
        base.Hide();
        // Clears the hand pointed at btn_Get in Show; BeforeDestory repeats this for destruction
        // without Hide.
        MonoSingleton<UIHandManager>.Instance.HandReset();
    }

    public override void BeforeDestory()
    {
        base.BeforeDestory();
        MonoSingleton<UIHandManager>.Instance.HandReset();
    }

    private void OnBtnClick(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        OnBtnClickCall?.Invoke();
    }

    private void OnCloseBtnClick(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        OnCloseBtnClickCall?.Invoke();
    }
}

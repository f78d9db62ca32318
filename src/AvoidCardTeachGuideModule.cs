/*
 * Shows the tutorial popup for the no-loss card. Create sets which shared panels are visible,
 * fills the fixed labels and wires both buttons. Show puts the score from the teach data into
 * lose_coin and points the guide hand at the claim button. Hide and destruction reset the hand.
 * Clicks are forwarded to the two public callbacks, which the owner assigns.
 */
using LGui;
using System;
using UnityEngine;

public class AvoidCardTeachGuideModule : TeachGuideModuleBase
{
    /// <summary>
    /// Both callbacks are invoked with ?. so an unassigned one is skipped.
    /// </summary>
    public Action OnBtnClickCall;
    public Action OnCloseBtnClickCall;
    public AvoidCardTeachGuideModule(string moduleName, LGuiBase rootParent) : base(moduleName, rootParent) { }
    public override void Create()
    {
        base.Create();

        // DoubleCardTeachGuideModule.Create toggles these same child names the other way round, so
        // each module shows only its own card's panels.
        root.Get("Shuangbei").gameObject.SetActive(false);
        root.Get("Reward").gameObject.SetActive(false);
        root.Get("Mianpei").gameObject.SetActive(true);
        root.Get("TeachMianPei").gameObject.SetActive(true);
        (root.Get("wenzi") as LGuiText).Text = "本次对局让您少输钱！";
        root.Get("wenzi").gameObject.SetActive(true);
        root.Get("quanbupeifu").gameObject.SetActive(false);

        (root.Get("Tx_Get") as LGuiText).Text = "免费领取";
        root.Get("Tx_xiaohao").gameObject.SetActive(true);
        (root.Get("Tx_xiaohao") as LGuiText).Text = "消耗一张免赔卡";

        root.Get("btn_Get").AddOnClick(OnBtnClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        root.Get("btn_Get").SetTweenType(TweenType.ScaleLoop).PlayTween();

        root.Get("btn_Close").AddOnClick(OnCloseBtnClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }

    public override void Show(TeachData arg)
    {
        base.Show(arg);

        // Show expects a DoubleAvoidCardTeachData; any other TeachData casts to null and reading
        // dd.score would then throw.
        DoubleAvoidCardTeachData dd = (arg as DoubleAvoidCardTeachData);
        MonoSingleton<UIHandManager>.Instance.TweenHand2Target(root.Get("btn_Get"), HandSortingOrder.TeachGuide, UIHandManager.HandPriority.Bottom, 804);
        var score = dd.score;
        (root.Get("lose_coin") as LGuiText).Text = score.ToString();
    }

    public override void Hide()
    {
        base.Hide();
        // Clears the hand started in Show; BeforeDestory does the same so destroying without
        // hiding also clears it.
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

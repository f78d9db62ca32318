/*
 * Panel for entering a name and ID number to claim a survey reward. OnCreate builds the SmrzUI
 * module, caches its inputs and buttons, and sends button clicks to public Action fields that a
 * mediator fills in. RegisterMediator picks UISurveyLoginMediator on the login scene and
 * UISurveyAwardMediator otherwise, so one panel serves both flows. RefreshAwardInfo rebuilds the
 * reward list, and OnShow and OnHide toggle EventStop and raise OnShowCall and OnHideCall.
 */
using LGui;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 问卷调查领取奖励界面
/// </summary>
public class UISurveyAwardPanel : BaseUI
{
    /// <summary>
    /// Same string as UISurveyAwardMediator.UISurveyAwardMediatorName; RegisterMediator uses this
    /// constant.
    /// </summary>
    public const string UISurveyAwardMediatorName = "UISurveyAwardMediatorName";
    public const string Name = "UISurveyAwardPanel";
    public LGuiRootMgr rootMgr;
    /// <summary>
    /// Pop-up container whose tween plays each time the panel is shown.
    /// </summary>
    LGuiBase di_Shimin;
    /// <summary>
    /// 事件代理
    /// </summary>
    public System.Action OnBtnCloseClickCallBack;
    public System.Action OnBtnConfirmCallback;

    public System.Action OnShowCall;
    public System.Action OnHideCall;

    public LGuiInput nameInput;
    public LGuiInput shenfenzhengIdInput;

    /// <summary>
    /// Public so the login mediator can hide the close button and Tx_renzheng text.
    /// </summary>
    public LGuiBase btnClose, Tx_renzheng;
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        rootMgr = LGuiGlobal.Mgr.CreateModule(Root, "SmrzUI", 0, SortingLayerName);
        di_Shimin = rootMgr.Get("di_smrz").SetTweenType(TweenType.PopUp);
        btnClose = rootMgr.Get("btn_x");
        Tx_renzheng = rootMgr.Get("Tx_renzheng");
        // Both buttons only forward to the Action fields, so a click does nothing until a mediator
        // assigns them.
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Close, SoundName.clickInterface);
        rootMgr.Get("btn_qianwang").AddOnClick(OnBtnConfirm, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        nameInput = rootMgr.Get("name_input") as LGuiInput;
        shenfenzhengIdInput = rootMgr.Get("ID_input") as LGuiInput;


    }
    public override void OnShow()
    {
        // EventStop is switched on before the base show, and OnShowCall runs before the pop-up
        // tween starts.
        EventStop.gameObject.SetActive(true);
        StopEvent();
        base.OnShow();
        OnShowCall?.Invoke();
        di_Shimin.PlayTween();
    }
    public override void OnHide()
    {
        // OnHideCall runs before the base hide.
        EventStop.gameObject.SetActive(false);
        OnHideCall?.Invoke();
        base.OnHide();
    }
    public void OnBtnClose(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        OnBtnCloseClickCallBack?.Invoke();
    }
    public void OnBtnConfirm(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        OnBtnConfirmCallback?.Invoke();
    }
    public void RefreshAwardInfo(List<RewardDetail> awardLists)
    {
        // Existing children of Prize are destroyed first, so repeated calls replace the list
        // instead of adding to it; a null list leaves it empty.
        LGuiBase di_juangyuanjiangli = rootMgr.Get("Prize");
        di_juangyuanjiangli.DestroyChildren();
        if (awardLists != null)
        {
            for (int i = 0; i < awardLists.Count; i++)
            {
                LGuiRootMgr enter = LGuiGlobal.Mgr.CreateModule(di_juangyuanjiangli, "Smrz_jiangpin", 0, SortingLayerName);
                if (enter != null)
                {
                    (enter.Get("image_icon") as LGuiImage).ImageName = awardLists[i].picUrl;
                    (enter.Get("text_jiangpin") as LGuiText).Text = string.IsNullOrEmpty(awardLists[i].desc) ? (awardLists[i].preDes + awardLists[i].count + awardLists[i].unit) : awardLists[i].desc;
                }
            }
        }
    }
    public override void OnReset()
    {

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
        // The login scene gets the login mediator, which requests no reward; every other scene
        // gets the award mediator.
        if (SceneMgr.Instance.CurrentSceneName == SceneName.Login)
        {
            AddMediator(new UISurveyLoginMediator(UISurveyLoginMediator.UISurveyLoginMediatorName, this));
        }
        else
        {
            AddMediator(new UISurveyAwardMediator(UISurveyAwardMediatorName, this));
        }
    }
    public override int TypeZ()
    {
        return (int)Z_TYPE.BG_SCREEN;
    }
}

/*
 * Mediator for UISurveyAwardPanel on the login scene. It wires confirm to check the name and ID
 * inputs and submit them through TalnotiaSDK.survey. It hides the close button and Tx_renzheng and
 * sets no close handler, so this mediator closes the panel only when the account's surveyData
 * reports verified after a success or update notification. Unlike the award mediator, it needs
 * only AccountProxy and requests no reward.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UISurveyLoginMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string UISurveyLoginMediatorName = "UISurveyLoginMediatorName";
    AccountProxy accoundProxy;
    public UISurveyLoginMediator(string mediatorName, System.Object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null) ///首次创建UI 会传component 过来
        {
            // An empty name or ID shows a 1.5-second tip and stops; only with both filled is the
            // survey submitted.
            GetUIPanel.OnBtnConfirmCallback += () =>
            {
                var name = GetUIPanel.nameInput.Text;
                var idNUmber = GetUIPanel.shenfenzhengIdInput.Text;
                if (string.IsNullOrEmpty(name))
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() { isStopEvent = false, timer = 1.5f, loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips, text = "姓名不能为空" }, UIManager.UIOpenAction.DestorySameLayer, false);
                    return;
                }
                if (string.IsNullOrEmpty(idNUmber))
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() { isStopEvent = false, timer = 1.5f, loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips, text = "身份证不能为空" }, UIManager.UIOpenAction.DestorySameLayer, false);
                    return;
                }
                MonoSingleton<TalnotiaSDK>.Instance.survey(idNUmber, name);
            };
            // The close button is hidden here and no close handler is assigned, so the panel
            // offers no way to dismiss it from its own controls.
            GetUIPanel.btnClose.Activity = false;
            GetUIPanel.Tx_renzheng.Activity = false;
            GetUIPanel.OnShowCall += () =>
            {

            };

            GetUIPanel.OnHideCall += () =>
            {

            };
        }
    }
    protected UISurveyAwardPanel GetUIPanel
    {
        get { return (ViewComponent as UISurveyAwardPanel); }
    }
    public override void OnRegister()
    {
        base.OnRegister();
        // Throws if AccountProxy is not registered; HandleNotification relies on this field.
        accoundProxy = Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
        if (accoundProxy == null)
        {
            throw new System.Exception(AccountProxy.NAME + "is null");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
    public override string[] ListNotificationInterests()
    {

        List<string> list = new List<string>();
        list.Add("RequestSurveySuccess");
        list.Add("RequestSurveyFailed");
        list.Add("SurveyInfoUpdate");

        return list.ToArray();

    }
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case "RequestSurveyFailed":
                {
                    // The body must be a SurveyFailInfo; a non-empty errorDesc replaces the
                    // default message, and the code is logged.
                    SurveyFailInfo failInfo = notification.Body as SurveyFailInfo;
                    string str = "验证失败，请重试";
                    if (!string.IsNullOrEmpty(failInfo.errorDesc))
                    {
                        str = failInfo.errorDesc;
                    }
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() { isStopEvent = false, timer = 1.5f, loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips, text = str }, UIManager.UIOpenAction.DestorySameLayer, false);
                    Debug.LogError("RequestSurveyFailed,code =" + failInfo.code);
                    break;
                }
            // Success and update share one check, and the panel stays open unless surveyData says
            // verified. surveyData is read without a null check, so it must be set by the time
            // these arrive.
            case "RequestSurveySuccess":
            case "SurveyInfoUpdate":
                {
                    if (accoundProxy.GetData.surveyData.verified)
                    {
                        UIManager.DestroyUI(UISurveyAwardPanel.Name, true);
                    }
                    break;
                }
            default:
                break;
        }
    }
}

/*
 * Mediates UISurveyAwardPanel outside the login scene. Built with the panel, it wires confirm to
 * check the name and ID inputs and submit them through TalnotiaSDK.survey, and wires close to
 * destroy the panel. OnRegister fetches three proxies, throwing if one is missing, and fills the
 * reward list from the first SurveyTask. If the account is already verified and the award is not
 * yet Finish or FinishAndGetReward, it requests the reward at once. Afterwards success closes the
 * panel and requests the reward, failure shows a tip, and SurveyInfoUpdate closes the panel once
 * the award state is finished.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

public class UISurveyAwardMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string UISurveyAwardMediatorName = "UISurveyAwardMediatorName";
    /// <summary>
    /// These three proxies are set in OnRegister and used by it and by SendGetSurveyAward.
    /// </summary>
    TaskProxy taskProxy;
    GameDataProxy gameDataProxy;
    AccountProxy accoundProxy;
    public class UISurveyAwardNotifitcation
    {
        /// <summary>
        /// Listed in ListNotificationInterests, but its case in HandleNotification does nothing.
        /// </summary>
        public const string UISurveyAwardRefreshTask = "UISurveyAwardRefreshTask";
    }
    public UISurveyAwardMediator(string mediatorName, System.Object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null) ///首次创建UI 会传component 过来
        {
            // An empty name or ID shows a 1.5-second tip and stops; the survey is submitted only
            // when both inputs are non-empty.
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

            // Plain assignment replaces any earlier close handler, unlike the += used for the
            // other panel events.
            GetUIPanel.OnBtnCloseClickCallBack = () =>
            {
                UIManager.DestroyUI(UISurveyAwardPanel.Name, true);
            };

            GetUIPanel.OnShowCall += () =>
            {

            };

            GetUIPanel.OnHideCall += () =>
            {

            };
        }
    }
    /// <summary>
    /// Null if the view component is not a UISurveyAwardPanel.
    /// </summary>
    protected UISurveyAwardPanel GetUIPanel
    {
        get { return (ViewComponent as UISurveyAwardPanel); }
    }
    public override void OnRegister()
    {
        base.OnRegister();
        // Each missing proxy throws here, so registration fails before the panel is filled.
        taskProxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        if (taskProxy == null)
        {
            throw new System.Exception(TaskProxy.NAME + "is null");
        }
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            throw new System.Exception(GameDataProxy.NAME + "is null");
        }
        accoundProxy = Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
        if (accoundProxy == null)
        {
            throw new System.Exception(AccountProxy.NAME + "is null");
        }
        // Only the first survey task is used; with none, the reward list is left as the panel
        // built it.
        var surveyTasks = taskProxy.GetKindDataListByType(TaskModuleType.SurveyTask.ToString());
        if (surveyTasks != null && surveyTasks.Count > 0)
        {
            var data = surveyTasks[0];
            GetUIPanel.RefreshAwardInfo(data.rewardContent);
        }
        // surveyData is null-checked before verified is read, so an account with no survey data
        // skips the automatic request.
        if (gameDataProxy != null
                    && gameDataProxy.GetData.surveyAwardState != TaskStatus.FinishAndGetReward
                    && gameDataProxy.GetData.surveyAwardState != TaskStatus.Finish
                    && accoundProxy.GetData.surveyData != null
                    && accoundProxy.GetData.surveyData.verified)
        { //已经验证过了，直接发放奖励
            SendGetSurveyAward();
        }

    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
    public override string[] ListNotificationInterests()
    {

        // A notification name not in this list never reaches HandleNotification.
        List<string> list = new List<string>();
        list.Add("RequestSurveySuccess");
        list.Add("RequestSurveyFailed");
        list.Add("SurveyInfoUpdate");
        list.Add(UISurveyAwardNotifitcation.UISurveyAwardRefreshTask);
        return list.ToArray();

    }
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case "RequestSurveySuccess":
                {
                    // The panel is destroyed before the reward request, so the request does not
                    // depend on the panel still existing.
                    UIManager.DestroyUI(UISurveyAwardPanel.Name, true);
                    SendGetSurveyAward();
                    break;
                }
            case "RequestSurveyFailed":
                {
                    // failInfo.errorDesc replaces the default message when non-empty, and the code
                    // is logged. The body must be a SurveyFailInfo, or reading failInfo throws.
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
            case "SurveyInfoUpdate":
                {
                    // Fetched again into a local variable that shadows the field; the panel closes
                    // only for the two finished states.
                    GameDataProxy gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                    if (gameDataProxy != null)
                    {
                        if (gameDataProxy.GetData.surveyAwardState == TaskStatus.FinishAndGetReward
                          || gameDataProxy.GetData.surveyAwardState == TaskStatus.Finish)
                        {
                            UIManager.DestroyUI(UISurveyAwardPanel.Name, true);
                        }
                    }
                    break;
                }
            case UISurveyAwardNotifitcation.UISurveyAwardRefreshTask:
                {
                    break;
                }
            default:
                break;
        }
    }
    /// <summary>
    /// Sends nothing when there is no survey task. Otherwise it sends "happyBag" with the first
    /// task's ids and the readaddsreward action.
    /// </summary>
    private void SendGetSurveyAward()
    {
        var surveyTasks = taskProxy.GetKindDataListByType(TaskModuleType.SurveyTask.ToString());
        if (surveyTasks != null && surveyTasks.Count > 0)
        {
            TaskGetRewardData data = new TaskGetRewardData();
            data.taskId = surveyTasks[0].taskId;
            data.kindId = surveyTasks[0].kindId;
            data.action = "readaddsreward";
            ApplicationFacade.Instance.SendNotification("happyBag", data, null);
        }
    }
}

/*
 * Routes game-phase notifications to the playing style panel, which shows and removes status
 * effects for each seat. Each Show and Hide notification maps to one panel method. The bei and
 * dapiaozhong pairs also acknowledge their notification to TransMgr once the panel has updated.
 * RoundResult resets the panel, and the mediator holds no state of its own.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIPlayingStyleMediator : Mediator
{
    public static string NAME = "UIPlayingStyleMediator";
    /// <summary>
    /// Does no setup; the panel is reached only through the view component.
    /// </summary>
    public UIPlayingStyleMediator(string mediatorName, object viewComponent = null)
               : base(mediatorName, viewComponent)
    {

    }

    protected UIPlayingStylePanel GetUIPlayingStylePanel { get { return ViewComponent as UIPlayingStylePanel; } }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }


    #region event
    public override string[] ListNotificationInterests()
    {
        List<string> tempList = new List<string>();
        tempList.Add("ShowUserChoice");
        tempList.Add("UserChoiceComplete");
        tempList.Add("ShowDingQue");
        tempList.Add("DingQueComplete");
        tempList.Add("RoundResult");
        tempList.Add("EndTableGame");

        tempList.Add("ShowUserChoiceBei");
        tempList.Add("HideUserChoiceBei");
        tempList.Add("ShowUserDaPiaoZhong");
        tempList.Add("HideUserDaPiaoZhong");
        return tempList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string str = notification.Name;
        switch (str)
        {
            case "ShowUserChoice":
                GetUIPlayingStylePanel.ShowHuanPai();
                break;
            case "UserChoiceComplete":
                GetUIPlayingStylePanel.HideHuanPai();
                break;
            case "ShowDingQue":
                GetUIPlayingStylePanel.ShowDingQue();
                break;
            case "DingQueComplete":
                // The body is passed on with as, so it is null unless it is a DingQueData;
                // HideDingQue reads its color.
                GetUIPlayingStylePanel.HideDingQue(notification.Body as DingQueData);
                break;
            // Clears the huanpai, dingque and bei effects at the end of a round.
            case "RoundResult":
                GetUIPlayingStylePanel.OnReset();
                break;
            // These four cases acknowledge the transaction only after the panel has changed, using
            // the same name as the notification.
            case "ShowUserChoiceBei":
                GetUIPlayingStylePanel.ShowChoiceBei();
                TransMgr.Instance.TransCompleted("ShowUserChoiceBei");
                break;
            case "HideUserChoiceBei":
                GetUIPlayingStylePanel.HideChoiceBei();
                TransMgr.Instance.TransCompleted("HideUserChoiceBei");
                break;
            case "ShowUserDaPiaoZhong":
                GetUIPlayingStylePanel.ShowDaPiaoZhong();
                TransMgr.Instance.TransCompleted("ShowUserDaPiaoZhong");
                break;
            case "HideUserDaPiaoZhong":
                GetUIPlayingStylePanel.HideDaPiaoZhong();
                TransMgr.Instance.TransCompleted("HideUserDaPiaoZhong");
                break;
        }
    }
    #endregion
}

/*
 * Connects the piao choice panel to notifications. A score chosen on the panel is sent as
 * SendPiaoScore and the panel hides. Incoming notifications show or hide the panel or bind its
 * score buttons, and each is acknowledged to TransMgr under its own name.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPiaoChooseMediator : Mediator
{
    #region init
    public UIPiaoChooseMediator(string mediatorName, object viewComponent = null)
               : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Subscribes only when a panel is given, and hides the panel once the score has been
            // sent.
            GetUIPiaoChoosePanel.BtnChooseClickCall += (int score) =>
            {
                SendNotification("SendPiaoScore", score);
                GetUIPiaoChoosePanel.Hide();
            };
        }
    }

    protected UIPiaoChoosePanel GetUIPiaoChoosePanel { get { return ViewComponent as UIPiaoChoosePanel; } }

    public override void OnRegister()
    {
        base.OnRegister();

    }
    #endregion
    #region event
    public override string[] ListNotificationInterests()
    {
        List<string> tempList = new List<string>();
        tempList.Add("ShowPiaoChoosePanel");
        tempList.Add("HidePiaoChoosePanel");
        tempList.Add("SetPiaoScoreConfig");
        return tempList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string str = notification.Name;
        if (str == "ShowPiaoChoosePanel")
        {
            GetUIPiaoChoosePanel.Show();
            // Showing the choice panel also sends HideInfo.
            ApplicationFacade.Instance.SendNotification("HideInfo");
            TransMgr.Instance.TransCompleted("ShowPiaoChoosePanel");
        }
        else if (str == "HidePiaoChoosePanel")
        {
            GetUIPiaoChoosePanel.Hide();
            TransMgr.Instance.TransCompleted("HidePiaoChoosePanel");
        }
        else if (str == "SetPiaoScoreConfig")
        {
            // The body must be a List<int>; anything else arrives as null, and the panel rejects
            // it with an error log.
            GetUIPiaoChoosePanel.RefreshPiaoBtnClick(notification.Body as List<int>);
            TransMgr.Instance.TransCompleted("SetPiaoScoreConfig");
        }
    }
    #endregion
}

/*
 * Connects the new-year activity panel to the PureMVC notification flow. When the panel opens, it
 * requests task status and sign-in data through happyBag. It also forwards task refreshes,
 * activity creation, share success and reconnect notices to the panel or its sub-handlers.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
public class UINewYearActivityMediator : PureMVC.Patterns.Mediator.Mediator
{

    public UINewYearActivityMediator(string mediatorName, object viewComponent = null)
       : base(mediatorName, viewComponent)
    {
        // OnCloseCall is assigned, replacing any earlier handler, while OnShowCall below is added
        // with +=, so each mediator built on the same panel adds another pair of requests on show.
        GetUINewYearActivityPanel.OnCloseCall = () =>
        {
            MonoSingleton<PopupManager>.Instance.ClosePanelCall(UIManager.UIName.UINewYearActivityPanel);
            UIManager.DestroyUI(UIManager.UIName.UINewYearActivityPanel);
        };

        GetUINewYearActivityPanel.OnShowCall += () =>
        {
            //开启界面请求一些初始化数据
            var action1 = new TaskGetRewardData();
            action1.action = "task_check";
            ApplicationFacade.Instance.SendNotification(ApplicationFacade.happyBag, action1);

            var action2 = new TaskGetRewardData();
            action2.action = "sign";
            SendNotification(ApplicationFacade.happyBag, action2);
        };
    }

    protected UINewYearActivityPanel GetUINewYearActivityPanel { get { return ViewComponent as UINewYearActivityPanel; } }


    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case ApplicationFacade.RefreshActivityPanel:
                // The body is cast with as, so a body of another type reaches the panel as null.
                GetUINewYearActivityPanel.RefreshTaskState(notification.Body as List<TaskCompleteDetail>);
                break;
            case ApplicationFacade.CreateActivityPanel:
                GetUINewYearActivityPanel.CreateActivity(notification.Body as List<ActivityData>);
                break;
            case NotificationDef.ResetWaitForResult:
                GetUINewYearActivityPanel.happy2v2Handler.ResetWaitForResult();
                break;
            case NotificationDef.native_share_success:
                // The invite handler may not exist, so share success and reconnect notices are
                // ignored when it is absent.
                if(GetUINewYearActivityPanel.inviteHandler != null)
                {
                    GetUINewYearActivityPanel.inviteHandler.ShareSuccess();
                }
                break;
            case NotificationDef.ReconnectSuccess:
                if(GetUINewYearActivityPanel.inviteHandler != null)
                {
                    GetUINewYearActivityPanel.inviteHandler.HoldOnTask();
                }
                break;
        }
    }

    /// <summary>
    /// PureMVC delivers to HandleNotification only the names returned here.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(ApplicationFacade.RefreshActivityPanel);
        list.Add(ApplicationFacade.CreateActivityPanel);
        list.Add(NotificationDef.native_share_success);
        list.Add(NotificationDef.ReconnectSuccess);
        return list.ToArray();
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }
}

/*
 * Feeds the 2v2 recent-match panel: it shows or hides the panel on notification and passes
 * incoming match records, together with the local user's id, to the panel for display.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;

public class UIRoom2v2LiuShuiMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static new string NAME = "UIRoom2v2LiuShuiMediator";
    private AccountProxy accountProxy;
    private RoleProxy roleProxy;

    public UIRoom2v2LiuShuiMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {

    }

    protected UIRoom2v2LiuShuiPanel GetUILiuShuiPanel { get { return ViewComponent as UIRoom2v2LiuShuiPanel; } }

    /// <summary>
    /// Both proxies must already be registered; a missing one throws here, so the mediator fails at
    /// registration rather than on the first record refresh. The role data handed to the panel
    /// supplies the player's own avatar URL.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        if (accountProxy == null)
        {
            throw new Exception("accountProxy is null");
        }
        roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            throw new Exception("roleProxy is null");
        }
        GetUILiuShuiPanel.roleData = roleProxy.GetData;
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(ApplicationFacade.ShowDuiJuPanel);
        list.Add(ApplicationFacade.HideDuiJuPanel);
        //战绩数据
        list.Add(ApplicationFacade.RefreshUserRecord);
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case ApplicationFacade.ShowDuiJuPanel:
                GetUILiuShuiPanel.Show(true);
                break;
            case ApplicationFacade.HideDuiJuPanel:
                GetUILiuShuiPanel.Show(false);
                break;
            //战绩
            case ApplicationFacade.RefreshUserRecord:
                // The body is cast with as, so a body that is not a record reaches the panel as
                // null and brings up the empty-state view.
                GetUILiuShuiPanel.RefreshLiuShui(notification.Body as Room2v2RecordData, accountProxy.GetData.userId);
                break;
            default: break;
        }
    }
}

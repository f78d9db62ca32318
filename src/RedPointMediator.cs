/*
 * Receives every notification named in RedPointManager's notificationList and forwards it to each
 * system whose observeEventList holds that name, with one call per matching entry.
 */
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class RedPointMediator : Mediator
{
    /// <summary>
    /// Hides the base NAME; RedPointManager passes it as the registered mediator name.
    /// </summary>
    public new static string NAME = "RedPointMediator";

    public RedPointMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
    }


    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        // Read when PureMVC registers the mediator, so names added to the list afterwards are not
        // observed.
        return RedPointManager.instance.notificationList.ToArray();
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        foreach (var item in RedPointManager.instance.redPointSystemDic)
        {
            foreach (var kv in item.Value.observeEventList)
            {
                if (kv.Equals(notification.Name))
                {
                    item.Value.ReceiveSeverMsg(notification);
                }
            }
        }
    }
}

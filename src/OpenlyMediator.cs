/*
 * Connects the openly discarded tile panel to PureMVC notifications. ListNotificationInterests
 * subscribes to the discard, delete, reset, arrow, focus and chicken messages. HandleNotification
 * casts each body to its expected type and forwards it to the matching OpenlyPanel method. The
 * mediator keeps no state of its own beyond the view component it wraps.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;

public class OpenlyMediator : Mediator 
{
    /// <summary>
    /// The same string as OpenlyPanel.OpenlyPanelMediatorName, which is the name the panel
    /// registers this mediator under.
    /// </summary>
    public static string NAME = "OpenlyPanelMediator";

    public OpenlyMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {

    }

    protected OpenlyPanel GetOpenlyPanel
    {
        // The as cast yields null if the view component is not an OpenlyPanel, and the handlers
        // below call it without a null check.
        get { return ViewComponent as OpenlyPanel; }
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
        List<string> notificationList = new List<string>();
        notificationList.Add(NotificationName.DisCardsOpenly);
        notificationList.Add(NotificationName.DeleteMJOpenly);
        notificationList.Add(NotificationName.EndTableGame);
        notificationList.Add(NotificationName.HideAllArrow);
        notificationList.Add(NotificationName.HuPos);
        notificationList.Add(NotificationName.PlayHandChupai);
        notificationList.Add(NotificationName.ReFreshFocusState);
        notificationList.Add(NotificationName.ResetOpenlyMj);
        notificationList.Add(NotificationName.PutChickenFactorTiles);
        notificationList.Add(NotificationName.RefreshOpenlyChickenTile);
        notificationList.Add(NotificationName.RefreshAllChickenMjs);
        return notificationList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        // Bodies are cast with as, so a body of the wrong type reaches the panel as null.
        switch (notification.Name)
        {
            case NotificationName.ResetOpenlyMj:
                {
                    GetOpenlyPanel.OnReset();
                    break;
                }
            // Ending the table game and an explicit hide request both just hide every seat's
            // arrow.
            case NotificationName.EndTableGame:
            case NotificationName.HideAllArrow:
                {
                    GetOpenlyPanel.HideAllArrow();
                    break;
                }
            case NotificationName.DisCardsOpenly:
                {
                    GetOpenlyPanel.DisCardsOpenly(notification.Body as DisCardsOpenly);
                    break;
                }
            case NotificationName.DeleteMJOpenly:
                {
                    GetOpenlyPanel.DeleteMJOpenly(notification.Body as HandMJData);
                    // The arrow was placed over the newest tile, which DeleteMJOpenly removes, so
                    // all arrows are hidden afterwards.
                    GetOpenlyPanel.HideMjArrow();
                    break;
                }
            case NotificationName.HuPos:
                {
                    // A HuPos notification only hides the arrows; its body is not read.
                    GetOpenlyPanel.HideMjArrow();
                    break;
                }
            case NotificationName.PlayHandChupai:
                {
                    GetOpenlyPanel.PlayHand(notification.Body as HandGesData);
                    break;
                }
            case NotificationName.ReFreshFocusState:
                {
                    GetOpenlyPanel.ReFreshFocusState(notification.Body as ReFreshMJState);
                    break;
                }
            case NotificationName.PutChickenFactorTiles:
                {
                    // Chicken factor tiles take the gold-marking discard path instead of the plain
                    // DisCardsOpenly.
                    GetOpenlyPanel.DisCardsChickenOpenly(notification.Body as DisCardsOpenly);
                    break;
                }
            case NotificationName.RefreshOpenlyChickenTile:
                {
                    GetOpenlyPanel.RefreshOpenlyChickenTile(notification.Body as ChickenAnimData);
                    break;
                }
            case NotificationName.RefreshAllChickenMjs:
                {
                    GetOpenlyPanel.RefreshAllChickenMjs(notification.Body as List<int>);
                    break;
                }
        }

    }
}

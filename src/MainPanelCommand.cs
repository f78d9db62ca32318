/*
 * Command whose Execute only runs the base SimpleCommand behaviour.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class MainPanelCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
    }
}

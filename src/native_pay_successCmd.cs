/*
 * Handles a native payment success notification by running the base command and writing one debug
 * log line.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;

public class native_pay_successCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        Debug.Log("native_pay_successCmd#############################");
    }
}

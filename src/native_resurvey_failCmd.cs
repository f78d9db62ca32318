/*
 * Handles the native resurvey failure notification, and its Execute body is empty.
 */
using PureMVC.Patterns.Command;

public class native_resurvey_failCmd : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {

    }
}

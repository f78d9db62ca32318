/*
 * Connect command that only runs the base SimpleCommand behavior.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class socketConnectCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
    }
}

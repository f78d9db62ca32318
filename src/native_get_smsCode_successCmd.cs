/*
 * Handles the native SMS-code success notification, and its Execute body is empty.
 */
using PureMVC.Patterns.Command;

public class native_get_smsCode_successCmd : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {

    }
}

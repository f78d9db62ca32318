/*
 * Shows the notification body's text as a tip, plus a dialog whose confirm button sends QuitGame.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;

public class LoginFailSerCmd : LoginFailCmd
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        var result = notification.Body.ToString();
        ShowTips(result, true);
    }
}

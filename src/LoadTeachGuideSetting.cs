/*
 * Casts the notification body to a TeachGuideViewType and switches on it, but every case, default
 * included, is empty, so nothing runs beyond the base Execute.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

public class LoadTeachGuideSetting : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // The body must be a boxed TeachGuideViewType: another type throws InvalidCastException,
        // and null throws NullReferenceException.
        TeachGuideViewType teachGuideViewType = (TeachGuideViewType)notification.Body;

        switch (teachGuideViewType)
        {
            case TeachGuideViewType.MainUI:
                break;
            case TeachGuideViewType.RoomUI:
                break;
            case TeachGuideViewType.GameUI:
                break;
            default:
                break;
        }
    }
}

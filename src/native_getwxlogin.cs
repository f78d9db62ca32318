/*
 * Stores resObj from the native reply in TalnotiaSDK.IsWxInstall, then sends IOSShowWxLoginBtn
 * when it is true or IOSHideWxLoginBtn when it is false.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class native_getwxlogin : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        bool resObj = ((JsonData)notification.Body)["resObj"].ToBool();
        MonoSingleton<TalnotiaSDK>.Instance.IsWxInstall = resObj;
        
        if (!resObj)
        {
            SendNotification("IOSHideWxLoginBtn");
            return;
        }

        SendNotification("IOSShowWxLoginBtn");
    }
}

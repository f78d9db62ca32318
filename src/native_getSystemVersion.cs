/*
 * Reads the OS version from resObj and stores only its major number in DeviceInfoManager.appleVer.
 * For example, "13.4.1" splits to "13" and stores 13, and since 13 is at least 13 it sends
 * IOSShowAppleLoginBtn.
 */
using PureMVC.Patterns.Command;
using LitJson;


using PureMVC.Interfaces;


public class native_getSystemVersion : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        JsonData body = (JsonData)notification.Body;

        string str = body["resObj"].ToString();
        string[] version = str.Split('.');
        int IosVersion = 0;

        // A non-numeric first part, for example from "", leaves appleVer unchanged and sends
        // nothing.
        if (int.TryParse(version[0], out IosVersion))
        {
            MonoSingleton<DeviceInfoManager>.Instance.appleVer = IosVersion;

            // "12.5" stores 12 but does not send the notification.
            if (IosVersion>= 13)
            {
                SendNotification("IOSShowAppleLoginBtn");
            }
        }

       
    }
}

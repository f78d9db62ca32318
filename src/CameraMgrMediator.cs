/*
 * Relays camera notifications from the PureMVC facade to the CameraMgrPanel held as view
 * component. ListNotificationInterests declares five names and HandleNotification acts on three of
 * them. A ResetOwnCamera notification first broadcasts KaiJuEffectEnd and then resets the panel
 * cameras.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
public class CameraMgrMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string NAME= "CameraMgrPanelMediator";
    public CameraMgrMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
    }
    protected CameraMgrPanel GetCameraMgrPanel
    {
        get
        {
            // The as-cast yields null when the view component is not a CameraMgrPanel.
            return ViewComponent as CameraMgrPanel;
        }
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
        List<string> list = new List<string>();
        list.Add("HuOwnCamera");
        list.Add("KaiJuEffectEnd");
        list.Add("KaiJuEffectStart");
        list.Add("ResetOwnCamera");
        list.Add("ChangeToNearCamera");
        return list.ToArray();
    }
    
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "KaiJuEffectStart":
                {
                    break;
                }
            case "HuOwnCamera":
                {
                    GetCameraMgrPanel.HuOwnCamera();
                    break;
                }
            case "ResetOwnCamera":
                {
                    SendNotification("KaiJuEffectEnd");
                    GetCameraMgrPanel.ResetOwnCamera();
                    break;
                }
            case "ChangeToNearCamera":

                // A body that is not a WallMJ arrives as null. The panel then logs and skips the
                // repositioning, but it still switches to the near camera.
                GetCameraMgrPanel.ChangeToNearCamera(notification.Body as WallMJ);
                break;
            default:
                break;
        }
    }
}

/*
 * Opens a two-button tip saying the requested permission is required. Confirm calls
 * TalnotiaSDK.RequestToSystemSeting to go to system settings, while the exit button's callback
 * here does nothing.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

public class permissionRejectAnyTimeCmd:SimpleCommand
{
    public override void Execute(INotification notification)
    {
        ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", new TwoBtnTipsData()
        {
            text = "所申请权限是必须的，否则玩不了游戏，请跳转到系统设置里进行权限设置",
            sureBtnTxt = "确定",
            cancelBtnTxt = "退出",
            yesCallBack = () => { MonoSingleton<TalnotiaSDK>.Instance.RequestToSystemSeting(); },
            noCallBack = () => { }
        }, UIManager.UIOpenAction.DestorySameLayer);
    }
}

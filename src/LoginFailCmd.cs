/*
 * Serves as the base for login-failure commands. ShowTips hides the tips loader and the loading
 * screen, then shows the text in a rotating tips panel for 1.5 seconds. When asked, it also opens
 * a system dialog whose confirm button sends QuitGame.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

public class LoginFailCmd : SimpleCommand
{
    public void ShowTips(string text, bool isNeedBack2Login = false)
    {
        SendNotification("HideTipsLoading");
        // "LoadingDestroy" is the value of LoadingNotification.LoadingHide.
        SendNotification("LoadingDestroy");
        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
        {
            isStopEvent = false,
            timer = 1.5f,
            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
            text = text
        }, UIManager.UIOpenAction.DestorySameLayer);
        if (isNeedBack2Login)
        {
            ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel", new ShowTipsData()
            {
                text = text,
                yesCallBack = Back2Login
            }, UIManager.UIOpenAction.DestorySameLayer);
        }
    }
    public void Back2Login()
    {
        SendNotification("QuitGame");
    }

}

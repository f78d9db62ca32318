/*
 * Handles a logout message from the server. A SYS_LOGOUT_TIME_OUT reason leads to no action. Any
 * other reason disables reconnection and shows a system tips panel carrying the server's error
 * info, or a default message when there is no error object. Confirming the panel sends QuitGame.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

public class logout5SvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonResponse resp = (JsonResponse)notification.Body;
        var result = resp.data["result"];
        var error = resp.data["error"];
        // reason is read without a null check, so every logout message must carry it.
        string reason = resp.data["reason"].ToString();

        if (reason == "SYS_LOGOUT_TIME_OUT")
        {
        }
        else
        {
            // Reconnection is switched off before the prompt is shown.
            MonoSingleton<ReconnectHelper>.Instance.IsCanReconnect = false;
            string content = "服务器开小差，请重新登录！";
            if(error != null)
            {
                content = error["info"].ToString();
            }


            Logout(content);
        }
    }


    public void Logout(string error)
    {
        ShowTipsData data = new ShowTipsData();
        data.text = error;
        data.yesCallBack = delegate () { SendNotification(NotifyName.QuitGame); };
        // The panel is opened through the application facade. Its yes callback sends QuitGame.
        ApplicationFacade.Instance.CreateUIHandle(UIName.UITipsSystemPanel, data, UIManager.UIOpenAction.DestorySameLayer, false);
    }
}

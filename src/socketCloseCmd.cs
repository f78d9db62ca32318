/*
 * Handles a socket close according to the ENetError name in the result. Any error other than
 * ClientClose or ServerClose triggers a reconnect. ServerClose on the login scene logs out,
 * disposes the reconnect helper, closes the socket and reports LoginSerFail; on other scenes it
 * reconnects. ClientClose clears IsFirstCmdSend and, on the login scene, hides the loading UI.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class socketCloseCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        LitJson.JsonData results = (notification.Body as JsonResponse).data;
        // The error is compared by the string form of the enum names.
        if (results["result"]["ENetError"].ToString() != LNet.ENetError.ClientClose.ToString() && results["result"]["ENetError"].ToString() != LNet.ENetError.ServerClose.ToString())
        {
            ReconnectHelper.Instance.TriggerReconnect();
        }
        else if (results["result"]["ENetError"].ToString() == LNet.ENetError.ServerClose.ToString())
        {
            if (SceneMgr.Instance.CurrentSceneName == SceneName.Login)
            {
                TalnotiaSDK.Instance.logout();
                ReconnectHelper.Instance.Dispose();
                SocketGate.Instance.Close();
                JsonRequest.IsFirstCmdSend = false;
                string notiTips = "服务器开小差，请重新登录！";
                ApplicationFacade.Instance.SendNotification("LoginSerFail", notiTips);
            }
            else
            {
                ReconnectHelper.Instance.TriggerReconnect();
            }
        }
        else if (results["result"]["ENetError"].ToString() == LNet.ENetError.ClientClose.ToString())
        {
            JsonRequest.IsFirstCmdSend = false;
            if (SceneMgr.Instance.CurrentSceneName == SceneName.Login)
            {
                SendNotification("HideTipsLoading", null, null);
                SendNotification("LoadingDestroy", null, null);
            }
            Debug.Log("ClientClose");
        }

        // On the game scene, every kind of close also shows a rotating loading panel with
        // isStopEvent false, replacing panels on the same layer.
        if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
        {
            LoadingTipsData loadingTips = new LoadingTipsData();
            loadingTips.loadingImageName = "Commond_UI1_53";
            loadingTips.isStopEvent = false;
            loadingTips.loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate;
            loadingTips.text = "网络不稳定，正在努力重连......";

            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", loadingTips, UIManager.UIOpenAction.DestorySameLayer, false);
        }
    }
}

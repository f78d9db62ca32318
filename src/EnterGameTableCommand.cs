/*
 * Moves the client from the lobby into a game table: it hides the role's avatar, closes the
 * playing and prize tips, destroys every UI in the "UI" and "ShopUI" sorting layers, disposes
 * TransMgr, and then opens the game panel and the game pop panel.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class EnterGameTableCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        //点击进入对局
        var roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        roleProxy.GetData.HideAvatar();
        SendNotification("HideTipsPlaying");
        SendNotification("HidePrizeTips");
        UIManager.DestroyAllUIInSortingLayer("UI");
        UIManager.DestroyAllUIInSortingLayer("ShopUI");
        TransMgr.Instance.Dispose();
        ApplicationFacade.Instance.CreateUIHandle("GameUIPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
        ApplicationFacade.Instance.CreateUIHandle("UIGamePopPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
    }
}

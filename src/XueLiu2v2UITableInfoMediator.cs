 /*
  * Handles the leave button of the two-versus-two table panel. The constructor subscribes to the
  * panel's OnBtnOutClickCall. OnRegister then fetches GameTableProxy and RoomProxy and throws if
  * either is missing, so the click handler relies on registration having happened first. A click
  * during play or after the game ends asks for confirmation through QuitTableCheck; in any other
  * state it goes straight back to the 2v2 room.
  */
 using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
public class XueLiu2v2UITableInfoMediator : Mediator
{
    public static string NAME = "XueLiu2v2UITableInfoMediatorName";
    private GameTableProxy gameTableProxy;
    private RoomProxy roomProxy;
    public XueLiu2v2UITableInfoMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        // Without a view there is no panel to subscribe to, so no click handler is attached.
        if (viewComponent != null)
        {
            GetXueLiu2v2UITableInfoPanel.OnBtnOutClickCall += () => 
            {
                TalnotiaSDK.Instance.BIReport(21014.ToString());

                // Only the End and Playing states need confirmation. Any other state leaves
                // immediately through ReturnToRoom2v2UI.
                if (gameTableProxy.GetGameTableData.tableState == TableState.End || gameTableProxy.GetGameTableData.tableState == TableState.Playing)
                {
                    SendNotification("QuitTableCheck", new QuitTableCheckData()
                    {
                        yesCallBack = () =>
                        {
                            // The state is checked again because it can change while the dialog is
                            // open. If it is no longer End or Playing, the player returns to the
                            // 2v2 room instead of HappyRoomUI.
                            if (gameTableProxy.GetGameTableData.tableState == TableState.End || gameTableProxy.GetGameTableData.tableState == TableState.Playing)
                            {
                                GameTableMgr.Instance.RemoveOtherIcons();
                                SceneMgr.Instance.TransferToScene(SceneName.Hall, "HappyRoomUI");
                                var proxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
                                proxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
                                TalnotiaSDK.Instance.BIReport(21024.ToString());
                            }
                            else
                            {
                                ReturnToRoom2v2UI();
                            }
                        },
                        noCallBack = () => 
                        {
                            TalnotiaSDK.Instance.BIReport(21025.ToString());
                        }
                    });
                }
                else {
                    ReturnToRoom2v2UI();
                }
            };
        }
    }

    protected XueLiu2v2UITableInfoPanel GetXueLiu2v2UITableInfoPanel
    {
        get { return ViewComponent as XueLiu2v2UITableInfoPanel; }
    }
    
    public override void OnRegister()
    {
        base.OnRegister();
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        // Fails fast when the proxy is not registered, since the click handler dereferences it.
        if (gameTableProxy == null)
        {
            throw new Exception(GameTableProxy.NAME + "is null,please check it!");
        }

        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null,please check it!");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add("EndTableGame");
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        { 
          
        }
    }


    /// <summary>
    /// Sends EndGameUIDestory before the scene change, then clears the other icons, moves to the
    /// hall's Room2v2UI and sets the avatar's animation type for the return.
    /// </summary>
    private void ReturnToRoom2v2UI()
    {
        ApplicationFacade.Instance.SendNotification("EndGameUIDestory");
        GameTableMgr.Instance.RemoveOtherIcons();
        SceneMgr.Instance.TransferToScene(SceneName.Hall, "Room2v2UI");
        var proxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        proxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
        TalnotiaSDK.Instance.BIReport(21024.ToString());
    }
}

/*
 * Handles the back action on a friend room's end-of-round UI. While the round state is PLAYING, it
 * asks for confirmation in a two-button tips panel. On confirm it requests dissolution, tears down
 * the end UI and the other icons, sends the next-game and end-game notifications, shows the game
 * panel again and asks for a quick start. Otherwise it only returns to the main UI and sends no
 * leave request.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System;

public class FriendRoomEndUIBackCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null,please check it!");
        }

        // A null friendRoomData counts as not playing and goes straight to the main UI.
        if (roomProxy.GetData.friendRoomData != null && roomProxy.GetData.friendRoomData.roundState == FriendRoomrRoundState.PLAYING)
        {
            var param = new TwoBtnTipsData()
            {
                text = "现在退出会发起房间解散",
                sureBtnTxt = "确定",
                cancelBtnTxt = "取消",
                yesCallBack = delegate
                {
                    DissolutionReqData dissolutionReqData = new DissolutionReqData();
                    dissolutionReqData.action = "create_table_dissolution";
                    ApplicationFacade.Instance.SendNotification("DissolutionTable", dissolutionReqData);
                    ApplicationFacade.Instance.SendNotification("EndGameUIDestory");

                    Singleton<GameTableMgr>.instance.RemoveOtherIcons();

                    SendNotification("NextGame");
                    SendNotification("EndTableGame");
                    SendNotification("ShowGameUIPanel");

                    UIManager.DestroyUI("UIGameEndUI", true);

                    // Quick start is sent last, after the end UI has been destroyed and the game
                    // panel shown again.
                    SendNotification("QuickStartCliSend");
                }
            };
            ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", param, UIManager.UIOpenAction.DestorySameLayer, false);
        }
        else
        {
            SendNotification("OutToMainUI");
        }
    }
}

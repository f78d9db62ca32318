/*
 * Handles going back from a friend room. While the room's round state is PLAYING, it opens a
 * two-button tips panel whose confirm callback sends "DissolutionTable" with action
 * "create_table_dissolution"; no cancel callback is set. Otherwise it sends
 * "create_table_user_leave" and returns to the main UI straight away.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System;

public class FriendRoomBackCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        // Throws instead of going on, because every branch below reads roomProxy.GetData.
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null,please check it!");
        }

        // A null friendRoomData counts as not playing, so it takes the plain leave path.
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
                }
            };
            ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", param, UIManager.UIOpenAction.DestorySameLayer, false);
        }
        else
        {
            DissolutionReqData dissolutionReqData = new DissolutionReqData();
            dissolutionReqData.action = "create_table_user_leave";
            ApplicationFacade.Instance.SendNotification("DissolutionTable", dissolutionReqData);
            SendNotification("OutToMainUI");
        }
    }
}

/*
 * Checks that the room, game table and jubaopen proxies exist, logging and stopping at the first
 * one that is missing. Only in xuezhan mode, outside a friend room, with the table still Playing,
 * does it mark the end animation as shown and send three notifications in order.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using PureMVC.Patterns.Facade;
using UnityEngine;

public class HuFlyScoreOverCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        var roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        var gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        var juBaoPenProxy = Facade.RetrieveProxy(JuBaoPenProxy.NAME) as JuBaoPenProxy;
        if(roomProxy == null)
        {
            Debug.LogError("HuFlyScoreOverCmd roomProxy IS NULL");
            return;
        }
        if(gameTableProxy == null)
        {
            Debug.LogError("HuFlyScoreOverCmd gameTableProxy IS NULL");
            return;
        }
        if(juBaoPenProxy ==null)
        {
            Debug.LogError("HuFlyScoreOverCmd juBaoPenProxy IS NULL");
            return;
        }
        //不是好友房，满足血战的
        if(roomProxy.GetData.gameTypeData.modeName == "xuezhan" &&
            !roomProxy.GetData.IsFriendRoomType() &&
            gameTableProxy.GetGameTableData.tableState == TableState.Playing)
        {
            //已经显示动画过了
            juBaoPenProxy.IsAlreadyShowEndAnim = true;
            //设置游戏菜单开启
            SendNotification("SetGameUIEnterBtnState",true);
            SendNotification("ShowXueZhanSaveAnimInEndUI");

            SendNotification("ShowXueZhanGameEndTeachGuide");
        }
    }
}

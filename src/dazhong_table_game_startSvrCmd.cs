/*
 * After the base game-start handling, the dazhong play mode shows the dealer icon at the view
 * position that seat 0 maps to; other modes send nothing extra.
 */
using UnityEngine;

using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

public class dazhong_table_game_startSvrCmd : table_game_startSvrCmd
{
	public override void Execute(INotification notification)
	{
        base.Execute(notification);
        GameTableProxy gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if(gameTableProxy.GetGameTableData.playMode == "dazhong")
        {
            SendNotification("ShowZhuangIcon", gameTableProxy.GetViewPos(0));
        }
	}
}

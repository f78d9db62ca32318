/*
 * Handles a friend room's total result. It hides the end-game UI button and completes the
 * "ShowTotalResult" transition at once, then opens UIFriendTableEndUI with the result 1.5 seconds
 * later.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class TotalRoundResultCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        var res = notification.Body as TotalRoundResult;

        SendNotification("HideGameEndUIBtn");
        //打开好友房结算面板
        Timer.Register(1.5f, () =>
        {
            ApplicationFacade.Instance.CreateUIHandle("UIFriendTableEndUI", res);
        });

        TransMgr.Instance.TransCompleted("ShowTotalResult");
    }
}

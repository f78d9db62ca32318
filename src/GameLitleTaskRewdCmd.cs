/*
 * Takes an int kind id from the notification body, reads the task panel's anchor position through
 * the task mediator, and, when that position is set, plays the little-task effect on the user info
 * panel at that point.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Patterns.Command;
using UnityEngine;
/// <summary>
/// 收到打牌中对局任务更新信息
/// </summary>
public class GameLitleTaskRewdCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        int currentKindId = (int)notification.Body;

        UIGameTaskMediator uIGameTaskMediator =
            Facade.RetrieveMediator(UIGameTaskMediator.NAME) as UIGameTaskMediator;
        UIUserInfoMediator uIUserInfoMediator =
            Facade.RetrieveMediator(UIUserInfoMediator.NAME) as UIUserInfoMediator;
        if (uIGameTaskMediator != null && uIUserInfoMediator != null)
        {
            Vector3 aPosi = uIGameTaskMediator.GetUIGameTaskPanel.GetPosi();
            // GetPosi returns Vector3.zero when its anchor node is missing, so a zero position
            // means there is no target and no effect is played.
            if (aPosi != Vector3.zero)
            {
                uIUserInfoMediator.GetUIUserInfoPanel.PlayLittleTaskFx(aPosi, currentKindId);
            }
        }
        else
        {
            Debug.LogError("uIGameTaskMediator is null");
        }
    }
}

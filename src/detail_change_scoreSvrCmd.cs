/*
 * Runs as a PureMVC command: after the base Execute, it casts the notification body to a
 * JsonResponse and reads its data["result"] object.
 */
using UnityEngine;
using LitJson;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
/// <summary>
/// 明牌结束之后获取服务器积分细节
/// </summary>
public class detail_change_scoreSvrCmd : PureMVC.Patterns.Command.SimpleCommand
{
    public int seatId;

    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        base.Execute(notification);

        JsonData jd = ((JsonResponse)notification.Body).data["result"];
    }
}

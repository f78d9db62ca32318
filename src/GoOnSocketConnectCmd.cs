/*
 * Reconnects the socket to the ip and port that LoginSucCmd stored in
 * ReconnectHelper.endPointData, including any rewrite of a 10.x address.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;
using UnityEngine;

public class GoOnSocketConnectCmd:SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        SocketGate.Instance.Connect(MonoSingleton<ReconnectHelper>.Instance.endPointData.ip, MonoSingleton<ReconnectHelper>.Instance.endPointData.port);

    }
}

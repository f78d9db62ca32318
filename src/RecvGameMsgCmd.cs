/*
 * A general game-message command whose Execute does nothing with its notification.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;


/// <summary>
/// 游戏通用命令
/// </summary>
public class RecvGameMsgCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
	}
}

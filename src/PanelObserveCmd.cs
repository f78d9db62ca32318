/*
 * Binds a protocol name and AddCmdType to a command factory.
 */
using System;
using PureMVC.Interfaces;

/// <summary>
/// 面板界面对协议侦听抽像
/// </summary>
public class PanelObserveCmd
{
	public AddCmdType addCmdType;
	public string netProto;
	public Func<ICommand> cmd;
}

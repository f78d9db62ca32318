/*
 * Connects GameTablePanel to the room and role proxies. On registration it fetches both proxies,
 * applies the player's worn table material and builds the modules for the room's game mode. It
 * then maps table notifications onto the panel: it shows or hides the table and forwards
 * CommonDelayData to the panel's delayed or instant completion methods.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class GameTablePanelMediator : Mediator
{
	public static string NAME = "GameTablePanelMediator";

	private RoomProxy roomProxy;

	private RoleProxy roleProxy;

	protected GameTablePanel GetGameTablePanel => base.ViewComponent as GameTablePanel;

	public GameTablePanelMediator(string mediatorName, object viewComponent = null)
		: base(mediatorName, viewComponent)
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
		InitTablePanel();
	}

	public void InitTablePanel()
	{
		// Both proxies are required; a null result throws, which stops registration before the
		// panel is touched.
		roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		if (roomProxy == null)
		{
			throw new Exception(RoomProxy.NAME + "is null.");
		}
		roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
		if (roleProxy == null)
		{
			throw new Exception("RoleProxyis null.");
		}
		// Each setup step is skipped when its data is missing, leaving either the default table
		// state or no mode modules.
		if (roleProxy.GetData.wearingTableData != null)
		{
			GetGameTablePanel.LoadTable(roleProxy.GetData.wearingTableData.material);
		}
		if (roomProxy.GetData.gameTypeData != null)
		{
			GetGameTablePanel.InitModule(roomProxy.GetData.gameTypeData.modeName);
		}
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	public override string[] ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("Hide3DTable");
		list.Add("Show3DTable");
		list.Add("CommonDelayNotify");
		list.Add("CommonInstantlyNotify");
		list.Add("InitGameTablePanel");
		return list.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		// This notification is subscribed to but has no effect here.
		case "InitGameTablePanel":
			break;
		case "Hide3DTable":
			GetGameTablePanel.gameObject.SetActive(value: false);
			break;
		case "Show3DTable":
			GetGameTablePanel.gameObject.SetActive(value: true);
			break;
		// The body is cast with as, so a body of another type arrives as null, which DelayNotify
		// still completes.
		case "CommonDelayNotify":
			GetGameTablePanel.DelayNotify(notification.Body as CommonDelayData);
			break;
		case "CommonInstantlyNotify":
			GetGameTablePanel.InstantlyNotify(notification.Body as CommonDelayData);
			break;
		}
	}
}

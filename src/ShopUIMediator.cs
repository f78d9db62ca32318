/*
 * Routes two notifications to the ShopUI it wraps: "ShowShop" opens the shop with the notification
 * body as ShopTypeData, and "DestoryShopUI" disposes the view.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class ShopUIMediator : Mediator
{
	public new static string ShopUIMediatorName = "ShopUIMediatorName";

	public ShopUIMediator(string mediatorName, object viewComponent = null)
	   : base(mediatorName, viewComponent)
	{
	}

	protected ShopUI GetShopUI
	{
		get
		{
			// Returns null when the view component is not a ShopUI.
			return (ViewComponent as ShopUI);
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override void OnRemove()
	{
		base.OnRemove();

	}

	public override string[] ListNotificationInterests()
	{
		List<string> intsList = new List<string>();
		intsList.Add("ShowShop");
		intsList.Add("DestoryShopUI");

		return intsList.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{

			case "ShowShop":
				// A body of another type is passed on as null.
				GetShopUI.Show(notification.Body as ShopTypeData);
				break;
			case "DestoryShopUI":
				GetShopUI.Dispose();
				break;
		}
	}
}

/*
 * Mediator for UITipsPlayingPanel. It destroys the panel after either button and relays show, hide
 * and dispose as OnUITipsPlayingPanelShow and OnUITipsPlayingPanelHide. It also reacts to
 * ShowTipsPlaying by refilling the open panel and to HideTipsPlaying by destroying it.
 */
using PureMVC.Interfaces;
using System;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;

public class UITipsPlayingPanelMediator : Mediator
{
	public static string UITipsPlayingMediatorName = "UITipsPlayingMediatorName";

	protected UITipsPlayingPanel GetUITipsPlayingPanel
	{
		get
		{
			return base.ViewComponent as UITipsPlayingPanel;
		}
	}

	public UITipsPlayingPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
	{
		if (viewComponent != null)
		{
			GetUITipsPlayingPanel.OnYesBtnClickCall = (Action)Delegate.Combine(GetUITipsPlayingPanel.OnYesBtnClickCall, (Action)delegate
			{
				UIManager.DestroyUI("UITipsPlayingPanel");
			});
			GetUITipsPlayingPanel.OnNoBtnClickCall = (Action)Delegate.Combine(GetUITipsPlayingPanel.OnNoBtnClickCall, (Action)delegate
			{
				UIManager.DestroyUI("UITipsPlayingPanel");
			});
			// The show notification carries the panel's root mgr as its body.
			GetUITipsPlayingPanel.OnShowCall = (Action<LGui.LGuiRootMgr>)Delegate.Combine(GetUITipsPlayingPanel.OnShowCall, (Action<LGui.LGuiRootMgr>)delegate(LGui.LGuiRootMgr rootMgr)
			{
				SendNotification("OnUITipsPlayingPanelShow", rootMgr);
			});
			GetUITipsPlayingPanel.OnHideCall = (Action)Delegate.Combine(GetUITipsPlayingPanel.OnHideCall, (Action)delegate
			{
				SendNotification("OnUITipsPlayingPanelHide");
			});
			// Disposal sends the same hide notification that OnHide sends.
			GetUITipsPlayingPanel.OnDisposeCall = (Action)Delegate.Combine(GetUITipsPlayingPanel.OnDisposeCall, (Action)delegate
			{
				SendNotification("OnUITipsPlayingPanelHide");
			});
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
		List<string> list = new List<string>();
		list.Add("ShowTipsPlaying");
		list.Add("HideTipsPlaying");
		return list.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		if (!(notification.Name == "ShowTipsPlaying"))
		{
			if (notification.Name == "HideTipsPlaying")
			{
				UIManager.DestroyUI("UITipsPlayingPanel");
			}
		}
		else
		{
			// Reuses the existing panel. The body must be a TwoBtnTipsData, since Show
			// dereferences it.
			GetUITipsPlayingPanel.Show(notification.Body as TwoBtnTipsData);
		}
	}
}

/*
 * Connects UIFriendVotePanel to the application facade. Vote clicks on the panel become a
 * DissolutionTable notification. RefreshVoteInfo and VoteEnd notifications are passed to the
 * panel, and each one's completion is then reported to TransMgr under the same name.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;

public class UIFriendVoteMediator : Mediator
{
	public UIFriendVoteMediator(string mediatorName, object viewComponent = null)
		: base(mediatorName, viewComponent)
	{
		// With no view component, no click handler is attached and votes send nothing.
		if (viewComponent != null)
		{
			GetUIFriendVotePanel.OnBtnVoteClickCalll += (bool vote) =>
			{
				DissolutionReqData jiesan = new DissolutionReqData();
				jiesan.action = "user_leave_vote";
				// true maps to vote 1 and false to 0.
				if (vote)
				{
					jiesan.vote = 1;
				}
				else
				{
					jiesan.vote = 0;
				}
				ApplicationFacade.Instance.SendNotification("DissolutionTable", jiesan, null);
			};		
		}
	}

	protected UIFriendVotePanel GetUIFriendVotePanel
	{
		get
		{
			return (ViewComponent as UIFriendVotePanel);
		}
	}

	public override string[] ListNotificationInterests()
	{
		List<string> notifications = new List<string>();
		notifications.Add("RefreshVoteInfo");
		notifications.Add("VoteEnd");
		return notifications.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "RefreshVoteInfo":
				{
					GetUIFriendVotePanel.RefreshVoteResult(notification.Body as FriendRoomVoteData);
					TransMgr.Instance.TransCompleted("RefreshVoteInfo");
					break;
				}
			case "VoteEnd":
				{
					// Body must be a boxed float; unboxing any other type throws.
					float delay = (float)notification.Body;
					GetUIFriendVotePanel.VoteEnd(delay);
					TransMgr.Instance.TransCompleted("VoteEnd");
					break;
				}
		}
	}
}

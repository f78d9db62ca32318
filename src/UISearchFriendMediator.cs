/*
 * Drives the friend search panel. Notifications show it with one search result, hide it, or remove
 * a user after an add request succeeds. When the panel reports an add click, the player's own id
 * is rejected with a tip; otherwise the panel hides and SendApplyAddFriend is sent. The callback
 * reads accountProxy, which OnRegister fetches, so it relies on registration having happened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns.Facade;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;

/// 搜索好友中介
public class UISearchFriendMediator : Mediator
{
	public static string NAME = "UISearchFriendMediator";

    private AccountProxy accountProxy;
    private RoleProxy roleProxy;
    List<FriendInfoData> curListData;

	public UISearchFriendMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
	{
		if (viewComponent != null) 
		{
			GetUIPanel.OnApplyAddFriendCallback = (FriendInfoData friendData)=> 
			{
				// For the logged-in user's own id, the panel stays open and no request is sent.
				if(friendData != null && friendData.userId == this.accountProxy.GetData.userId)
				{
					ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() 
					{ 
						isStopEvent = false, 
						timer = 1.5f, 
						loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
						text = "不能加自己为好友"
					}, 
					UIManager.UIOpenAction.DestorySameLayer);
					return;
				}

				// The panel hides even when friendData is null, but a request is sent only for a
				// real entry.
				GetUIPanel.Show(false);
				if(friendData != null)
				{
					QueryFriendData query = new QueryFriendData();
					query.queryUserId = friendData.userId;
					// Every request from this panel uses friendType 3.
					query.friendType = 3;

					SendNotification("SendApplyAddFriend", query);
				}
			};
		}
	}

	protected UISearchFriendModule GetUIPanel{ get { return (ViewComponent as UISearchFriendModule); } }

    public override void OnRegister()
    {
        base.OnRegister();

		accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
			if (accountProxy == null)
			{ throw new Exception("accountProxy is null"); }

		roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
			if (roleProxy == null)
			{ throw new Exception("roleProxy is null"); }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
		List<string> list = new List<string>();
		list.Add("ShowSearchFriendView");
		list.Add("HideSearchFriendView");
		list.Add("NotifyApplyAddFriendSuccess");
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string notiName = notification.Name;
        switch (notiName)
		{
			case "ShowSearchFriendView":
                // A result replaces the whole list, so the panel shows at most one entry. A body
                // that is not a FriendInfoData leaves the old list and just shows the panel.
                FriendInfoData info = notification.Body as FriendInfoData;
                if (info != null)
                {
                    if (this.curListData == null)
                    {
						this.curListData = new List<FriendInfoData>();
                    }
					curListData.Clear();
					curListData.Add(info);

					this.GetUIPanel.RefreshFriendInfo(curListData);
                }
                GetUIPanel.Show(true);
				break;
			case "HideSearchFriendView":
                GetUIPanel.Show(false);
				break;
			case "NotifyApplyAddFriendSuccess":
                FriendInfoData data = notification.Body as FriendInfoData;
                if (data != null)
                {
                    if (this.curListData != null)
                    {
                        for (int i = 0; i < curListData.Count; i++)
                        {
                            // Only the first entry with that userId is removed. The method returns
                            // at once, so the loop never runs over the shortened list. An emptied
                            // list makes the panel show its no-data view.
                            if (curListData[i].userId == data.userId)
                            {
                                curListData.Remove(curListData[i]);
                                this.GetUIPanel.RefreshFriendInfo(curListData);

								return;
                            }
                        }
                    }
                }
				break;
		}
    }

}

/*
 * Shows and hides the in-game menu panel on ShowMenu and HideMenu notifications. OnRegister needs
 * the RoomProxy registered beforehand, and it hides the menu's auto button in friend rooms.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;

public class UIMenuMediator : Mediator {

	public static string UIMenuMediatorName="UIMenuMediatorName";

    private RoomProxy roomProxy;

	public UIMenuMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
	{

	}

	protected UIMenuPanel GetUIMenuPanel {
		get{
			return (UIMenuPanel)ViewComponent;
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();
        // Fetched once at registration; a missing proxy throws.
        roomProxy = (RoomProxy)Facade.RetrieveProxy(RoomProxy.NAME);
        if (roomProxy == null)
        {
            throw new System.Exception(RoomProxy.NAME + "is null,please check it!");
        }

        if (roomProxy.GetData.IsFriendRoomType())
        {
            // Only the auto button object is hidden, and only at registration; nothing here shows
            // it again.
            GetUIMenuPanel.btnAuto.gameObject.SetActive(false);
        }
    }

    public override void OnRemove()
	{
		base.OnRemove();
	}

	public override string[] ListNotificationInterests()
	{
		List<string> notification=new List<string>();
		notification.Add("ShowMenu");
		notification.Add("HideMenu");
        return notification.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "ShowMenu":
				// Show(true) only activates the menu object.
				GetUIMenuPanel.Show(true);
				break;
			case "HideMenu":
				GetUIMenuPanel.Show(false);
				break;
            case "RoundResult":
                GetUIMenuPanel.OnReset();
                break;
        }
	}

}

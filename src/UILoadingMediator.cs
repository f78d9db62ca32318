/*
 * Connects the loading panel to notifications. ShowLoading starts the panel's countdown,
 * HideLoading hides it, and RoundResult resets it. RetryShowLoading reopens the retry dialog only
 * when the GameUI teaching guide is finished. OnRegister fetches the TeachGuideProxy that this
 * check needs, so that proxy must be registered before this mediator.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;

public class UILoadingMediator : Mediator {

	public static string NAME = "UILoadingMediator";

    private TeachGuideProxy teachGuideProxy;
    public UILoadingMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
	{

	}

	protected UILoadingPanel GetUILoadingPanel {
		get{
			return (UILoadingPanel)ViewComponent;
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();

        teachGuideProxy = (TeachGuideProxy)Facade.RetrieveProxy(TeachGuideProxy.NAME);
        // Registration fails at once rather than letting RetryShowLoading dereference null later.
        if (teachGuideProxy == null)
        {
            throw new System.Exception("teachGuideProxy ==null");
        }
    }

	public override void OnRemove()
	{
		base.OnRemove();
	}

	public override string[] ListNotificationInterests()
	{
		List<string> notification=new List<string>();
		notification.Add("ShowLoading");
        notification.Add("HideLoading");
        notification.Add("RoundResult");
        notification.Add("RetryShowLoading");


        return notification.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "ShowLoading":
				// Forces a full garbage collection before the countdown starts.
				System.GC.Collect();
				GetUILoadingPanel.StartTimeCountDown();
				break;
			case "HideLoading":
				GetUILoadingPanel.Show(false);
				break;
			case "RoundResult":
				GetUILoadingPanel.OnReset();
				break;
            case "RetryShowLoading":
                // While the guide is unfinished, the notification is dropped and no dialog opens.
                if (teachGuideProxy.CheackTeachFinish(TeachGuideViewType.GameUI))
                {
                    GetUILoadingPanel.RetryShow();
                }
                break;
        }
	}
}

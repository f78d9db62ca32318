/*
 * Mediator that connects the chat preview panel to the rest of the app. When it is registered, it
 * fetches the game data proxy and shows the newest stored chat entry. After that, it replaces the
 * preview each time an "EnQueueGroupChannelMsg" notification arrives. A click on the panel's
 * message button opens the world chat panel through the application facade.
 */
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShowChatMediator : Mediator
{
    public static string Name = "UIShowChatMediator";
    private GameDataProxy gameDataProxy;
    /// <summary>
    /// The click hook is attached only when a view component is given, since GetUIPanel returns
    /// null without one.
    /// </summary>
    public UIShowChatMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (ViewComponent != null)
        {
            GetUIPanel.OnMessageBtnClickCallBack += () =>
            {
                ApplicationFacade.Instance.CreateUIHandle(UIWorldChatPanel.Name);
            };
        }
    }

    protected UIShowChatPanel GetUIPanel { get { return (ViewComponent as UIShowChatPanel); } }

    public override void OnRegister()
    {
        base.OnRegister();

        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;

        if (gameDataProxy == null)
        {
            Debug.LogError("gameDataProxy is null");
        }

        // Only the last element of chatDatas is shown; with three stored entries, index 2 is
        // passed.
        if (gameDataProxy.GetData.chatDatas.Count > 0)
        {
            GetUIPanel.ShowNewTeamUpMessage(gameDataProxy.GetData.chatDatas[gameDataProxy.GetData.chatDatas.Count - 1]);
        }

    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// Only the group channel name is subscribed, so PureMVC routes just that notification here.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> result = new List<string>();
        result.Add("EnQueueGroupChannelMsg");
        return result.ToArray();

    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "EnQueueGroupChannelMsg":
                // The body is cast with as, so a body of any other type arrives as null and leaves
                // the shown text unchanged.
                GetUIPanel.ShowNewTeamUpMessage(notification.Body as WorldChatData);
                break;
            case "EnQueueWorldChannelMsg":
                break;
        }
    }

}

/*
 * Drives the mail list panel. Showing the panel requests the system mail list, and a
 * RefreshSytemMails notification refills it. Choosing a mail opens the detail panel and sends it
 * that mail. The close button or an EndTableGame notification destroys the panel.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;

using LitJson;

public class UIMailMediator : Mediator
{
    private GameDataProxy gameDataProxy;

    public UIMailMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // The argument is the MailInfoData bound to the row's button, and anything else is
            // ignored.
            this.GetUIPanel.OnCheckBtnClickCall = (object data) =>
            {
                MailInfoData _data = data as MailInfoData;
                Debug.LogError(_data);
                if (_data != null)
                {
                    // The detail panel is opened before the detail notification is sent, because
                    // the mail reaches it only through UIMailDetailInfoMediator, which that panel
                    // adds in RegisterMediator.
                    ApplicationFacade.Instance.CreateUIHandle(UIMailDetailInfoPanel.Name, null, UIManager.UIOpenAction.DestorySameLayer);
                    SendNotification(MailNotification.RefreshSytemMailDetailInfo, _data);
                }
            };
            this.GetUIPanel.OnShowCall += () =>
            {
                // The list is requested again on every show, so reopening the panel reloads it.
                SendNotification(MailNotification.RequestSystemMails, null);
            };
            this.GetUIPanel.OnBtnCloseClickCall += () =>
            {
                UIManager.DestroyUI(UIMailPanel.Name, true);
            };
        }
    }

    protected UIMailPanel GetUIPanel => (this.ViewComponent as UIMailPanel);

    public override void OnRegister()
    {
        base.OnRegister();
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            // The mediator cannot register without GameDataProxy already present.
            throw new System.Exception(GameDataProxy.NAME + "is null");
        }
    }

    public override string[] ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(MailNotification.RefreshSytemMails);
        list.Add("EndTableGame");
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case "EndTableGame":
                {
                    UIManager.DestroyUI(UIMailPanel.Name, true);
                }
                break;
            case MailNotification.RefreshSytemMails:
                {
                    // A body that is not a List<MailInfoData> arrives as null, which the panel
                    // shows as its empty state.
                    List<MailInfoData> mailsInfoData = notification.Body as List<MailInfoData>;
                    this.GetUIPanel.RefreshMailInfo(mailsInfoData);
                }
                break;
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}

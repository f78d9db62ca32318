/*
 * Connects UIMailDetailInfoPanel to the notification system. It fills the panel when
 * RefreshSytemMailDetailInfo arrives. When the confirm button is pressed, it closes the panel and
 * asks either for the attachment reward or for deletion of the mail shown. The close button only
 * destroys the panel.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;

public class UIMailDetailInfoMediator : Mediator
{
    private GameDataProxy gameDataProxy;

    public UIMailDetailInfoMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Callbacks are wired only when a view is given. The confirm callback replaces any earlier
        // one, while the close callback is added to the existing ones.
        if (viewComponent != null)
        {
            this.GetUIPanel.OnConfirmBtnClickCall = (object data) =>
            {
                UIManager.DestroyUI(UIMailDetailInfoPanel.Name, true);
                ApplicationFacade.Instance.SendNotification("ClosePop");
                MailInfoData info = data as MailInfoData;
                // A mail with an attachment requests its reward and one without requests deletion.
                // Both pass readID as the mail id.
                if (info != null)
                {
                    if (info.mailAttachment != null)
                    {
                        SendNotification(MailNotification.RequestReceiveMailAward, info.readID);
                    }
                    else
                    {
                        int readId = info.readID;
                        SendNotification(MailNotification.RequestDeleteMail, readId);
                    }
                }
            };
            this.GetUIPanel.OnBtnCloseCallBack += () =>
            {
                UIManager.DestroyUI(UIMailDetailInfoPanel.Name, true);
            };
        }
    }

    protected UIMailDetailInfoPanel GetUIPanel => (this.ViewComponent as UIMailDetailInfoPanel);

    public override void OnRegister()
    {
        base.OnRegister();
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            // Registration fails outright if GameDataProxy was not registered first.
            throw new System.Exception(GameDataProxy.NAME + "is null");
        }
    }

    public override string[] ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(MailNotification.RefreshSytemMailDetailInfo);
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case MailNotification.RefreshSytemMailDetailInfo:
                {
                    // The body is expected to be a MailInfoData, since RefreshDetailInfo reads it
                    // directly.
                    MailInfoData mailsInfoData = notification.Body as MailInfoData;
                    this.GetUIPanel.RefreshDetailInfo(mailsInfoData);
                }
                break;
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}

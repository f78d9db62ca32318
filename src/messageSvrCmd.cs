/*
 * Handles a message5 response. Execute stores the response's result object in a field and
 * dispatches on its action. A list result becomes a sorted List<MailInfoData> sent in
 * RefreshSytemMails. A receive result shows a success tip and, when ok is 1, asks for the mail to
 * be deleted. A delete result asks for the mail list again, so the list panel refreshes. Any other
 * action does nothing.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System;
using System.Collections.Generic;
using UnityEngine;

public class messageSvrCmd : SimpleCommand
{
    private GameTableProxy gameTableProxy;
    private RoleProxy roleProxy;
    private RoomProxy roomProxy;
    private AccountData accountData;
    /// <summary>
    /// This field is shared with the helper methods. Execute sets it before calling any of them, so
    /// they depend on running from Execute.
    /// </summary>
    private JsonData result;

    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        gameTableProxy = (Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy);
        roleProxy = (Facade.RetrieveProxy("RoleProxy") as RoleProxy);
        roomProxy = (Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy);
        accountData = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;

        JsonResponse response = (JsonResponse)notification.Body;

        result = response.data["result"];

        string resultAction = result["action"].ToString();
        // The three checks are separate ifs, but one action string can match at most one of them.
        if (resultAction.Equals("list"))
        {
            MailInfoListAction();
        }
        if (resultAction.Equals("receive"))
        {
            ReceiveMailAwardAction();
        }
        if (resultAction.Equals("delete"))
        {
            DeleteMailAction();
        }
    }

    private void MailInfoListAction()
    {
        // A missing msgs field means no refresh at all. An empty msgs array still sends an empty
        // list, which the list panel shows as its empty state.
        if (result["msgs"] != null)
        {
            int typeid = result["typeid"].ToInt32();

            List<MailInfoData> infoList = new List<MailInfoData>();

            if (result["msgs"].Count > 0)
            {
                if (result["readid"] != null)
                {
                    int readId = result["readid"].ToInt32();
                }
                for (int i = 0; i < result["msgs"].Count; i++)
                {
                    MailInfoData mailInfoData = new MailInfoData();
                    mailInfoData.title = result["msgs"][i]["title"].ToString();
                    mailInfoData.content = result["msgs"][i]["text"].ToString();
                    mailInfoData.fromText = result["msgs"][i]["from"].ToString();
                    mailInfoData.readID = result["msgs"][i]["id"].ToInt32();
                    mailInfoData.readState = result["msgs"][i]["read"].ToInt32();
                    mailInfoData.eventId = result["msgs"][i]["eventId"].ToString();
                    // The time value is read as a 32-bit int and widened into the long field.
                    mailInfoData.leftTime = result["msgs"][i]["time"].ToInt32();
                    // An attachment object always gets a non-null assetList, even with no assets.
                    // The detail panel relies on this when counting items.
                    if (result["msgs"][i]["attachment"] != null)
                    {
                        JsonData attachmentData = result["msgs"][i]["attachment"];
                        mailInfoData.mailAttachment = new MailAttachment();
                        mailInfoData.mailAttachment.assetList = new List<MailAsset>();
                        if (attachmentData["typeid"] != null)
                        {
                            mailInfoData.mailAttachment.typeid = attachmentData["typeid"].ToString();
                        }
                        if (attachmentData["eventid"] != null)
                        {
                            mailInfoData.mailAttachment.eventid = attachmentData["eventid"].ToString();
                        }
                        if (attachmentData["eventparam"] != null)
                        {
                            mailInfoData.mailAttachment.eventparam = attachmentData["eventparam"].ToInt32();
                        }
                        if (attachmentData["assets"] != null)
                        {
                            for (int j = 0; j < attachmentData["assets"].Count; j++)
                            {
                                MailAsset mailAsset = new MailAsset();
                                mailAsset.itemId = attachmentData["assets"][j]["itemId"].ToString();
                                mailAsset.count = attachmentData["assets"][j]["count"].ToInt32();
                                mailInfoData.mailAttachment.assetList.Add(mailAsset);
                            }
                        }
                    }
                    infoList.Add(mailInfoData);
                    // Sorting runs after each insert, so the list is fully ordered once the loop
                    // ends.
                    infoList.Sort(mailSort);
                }
            }
            SendNotification(MailNotification.RefreshSytemMails, infoList);
        }
    }

    private void ReceiveMailAwardAction()
    {
        if (result["assetChange"] != null)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < result["assetChange"].Count; i++)
            {
                string itemId = result["assetChange"][i]["itemId"].ToString();
                int count = result["assetChange"][i]["count"].ToInt32();
            }
            // The success tip and the delete request need at least one asset change, so an empty
            // array shows nothing.
            if (result["assetChange"].Count > 0)
            {
                ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, new LoadingTipsData() { isStopEvent = false, timer = 2f, loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips, text = "邮件领取成功~"  },UIManager.UIOpenAction.DestorySameLayer);
                if (result["msgid"] != null && result["ok"] != null)
                {
                    int msgId = result["msgid"].ToInt32();
                    int ok = result["ok"].ToInt32();
                    // Only an ok value of 1 leads to deleting the received mail. The delete
                    // response then triggers a fresh list request.
                    if (ok == 1)
                    {
                        SendNotification(MailNotification.RequestDeleteMail, msgId);
                    }
                }
            }
        }
    }

    private void DeleteMailAction()
    {
        SendNotification(MailNotification.RequestSystemMails, null);
    }

    /// <summary>
    /// Orders mails by leftTime, largest first. With a.leftTime 100 and b.leftTime 200 it returns
    /// 1, so b sorts ahead of a; equal values return 0.
    /// </summary>
    private int mailSort(MailInfoData a, MailInfoData b)
    {
        if (a.leftTime < b.leftTime)
        {
            return 1;
        }
        else if (a.leftTime > b.leftTime)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}

/*
 * Plain data types that the mail screens pass around. messageSvrCmd fills MailInfoData, with an
 * optional MailAttachment of MailAsset entries, from a list response. MailNotification names the
 * notifications that carry requests and results between the panels, mediators and commands.
 */
using System.Collections.Generic;

public class MailInfoData
{
    public string title;
    public string content;
    public string iconUrl;
    public long leftTime;
    public int readState;
    public string eventId;
    /// <summary>
    /// The server message id, filled from the id field and sent back as msgid in receive and delete
    /// requests.
    /// </summary>
    public int readID;
    public string fromText;

    /// <summary>
    /// Null means the mail has no attachment, and the detail screen then offers delete instead of
    /// receive.
    /// </summary>
    public MailAttachment mailAttachment;
}

public class MailAttachment
{
    public string typeid;
    public List<MailAsset> assetList;
    public string eventid;
    public int eventparam;
}

public class MailAsset
{
    public string itemId;
    public int count;
}

public class MailNotification
{
    /// <summary>
    /// 请求邮件列表
    /// </summary>
    public const string RequestSystemMails = "RequestSystemMails";

    /// <summary>
    /// 刷新系统邮件列表
    /// </summary>
    public const string RefreshSytemMails = "RefreshSytemMails";

    /// <summary>
    /// 刷新邮件详情页
    /// </summary>
    public const string RefreshSytemMailDetailInfo = "RefreshSytemMailDetailInfo";

    /// <summary>
    /// 请求删除邮件
    /// </summary>
    public const string RequestDeleteMail = "RequestDeleteMail";

    /// <summary>
    /// 请求领取邮件附件奖励
    /// </summary>
    public const string RequestReceiveMailAward = "RequestReceiveMailAward";

    /// <summary>
    /// 领取邮件附件奖励成功
    /// </summary>
    public const string NotifyReceiveAwardSuccess = "NotifyReceiveAwardSuccess";
}

/// <summary>
/// 邮件类型
/// </summary>
public enum MailType
{
    PersonMail = 1,
    SystemMail = 2,
}

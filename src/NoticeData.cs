/// <summary>
/// A plain data record for a notice: its id, name, type, text, start and end time strings, and new
/// and hot flags.
/// </summary>
public class NoticeData
{
  public int noticeId;
  public string noticeName;
  public int noticeType;
  public string noticeDesc;
  public string startTime;
  public string endTime;
  public bool isNew;
  public bool isHot;
}

/*
 * Holds the new-year activity's configuration: per-day sign-in entries, each listing gift items
 * with an image URL, description and count, plus four string-keyed KindIdData maps, one per
 * activity section.
 */
using System.Collections.Generic;
public class NewYearActConfig
{
    /// <summary>
    /// Empties the sign-in list and all four maps in place, so any reference already held to these
    /// collections sees the cleared contents.
    /// </summary>
    public void Clear()
    {
        qiandaoItems.Clear();
        qiandaoKindId.Clear();
        DailyTaskKindId.Clear();
        InviteKindId.Clear();
        Happp2v2KindId.Clear();
    }

    public List<NewYearQiandaoItem> qiandaoItems = new List<NewYearQiandaoItem>();
    public Dictionary<string, KindIdData> qiandaoKindId = new Dictionary<string, KindIdData>();
    public Dictionary<string, KindIdData> DailyTaskKindId = new Dictionary<string, KindIdData>();
    public Dictionary<string, KindIdData> InviteKindId = new Dictionary<string, KindIdData>();
    public Dictionary<string, KindIdData> Happp2v2KindId = new Dictionary<string, KindIdData>();
}

public class NewYearQiandaoItem
{
    public string dayDes;
    public List<GiftItem> items = new List<GiftItem>();
}

public class GiftItem
{
    public string picUrl;
    public string giftDes;
    public int count;
}

public class UINewYearNotificationDef
{

}

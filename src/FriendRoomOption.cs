/*
 * Models the options of the create-table screen. Each FriendRoomOption is a radio or multi-select
 * group of FriendRoomOptionDetail entries, and FriendRoomOptionClickArgu records which group and
 * entry a click hit.
 */
using LGui;
using System.Collections.Generic;
/*
 * 好友房选项。
 * */
public class FriendRoomOption
{
    public bool isRadio;
    public string key = "";
    public string name = "";
    public List<FriendRoomOptionDetail> details = new List<FriendRoomOptionDetail>();
}
public class FriendRoomOptionDetail
{
    public string desc = "";
    public bool isCheckedDefaut = false;   //如果都没有值为true，那么选第一个

    public int idInt;
    public string idStr = "";
}

/*
 * 每个点击特殊处理。
 * */
public class FriendRoomOptionClickArgu
{
    //因为不同一子级父级，由代表，所以需要用较多的参数去记录是哪一个。
    public int optionTypeIndex;
    public int optionDetailIndex;
    public List<LGuiRootMgr> optionMgrs;
    public bool isRadio;
}

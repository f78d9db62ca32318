/*
 * 好友房请求全局数据。
 * */
using System.Collections.Generic;

public class FriendRoomRequestData
{
    public string action = "";
    public string playMode = "";
    public int gameId;
    /// <summary>
    /// Read only for create_table, where each entry is copied into itemParams.
    /// </summary>
    public Dictionary<string, int> optionParam;
    public string ftId = "";    //当加入的是代理房的时候使用
}

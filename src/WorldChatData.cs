/*
 * Plain data for one chat message: sender, content, channel type, group id and receive time, with
 * team-up room details added in the subclass.
 */
using System;

public class WorldChatData
{
    public string content;
    public int id;
    public int channelType;    
    public string groupId;

    /// 名字
    public string userName;
    /// 用户uid
    public long uid;
    /// 性别
    public int sex;
    /// 头像
    public string purl;

    public DateTime receiveTime;
}

public class TeamUpWoldChatData : WorldChatData
{
    public string groupId;
    public string roomType;
    public int gameId;
    public string gameMode;
}

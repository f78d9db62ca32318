/*
 * Plain data holders for the friend feature: user entries parsed from server replies, request
 * parameters sent by the views, queued channel invites with their extra room info, and a payload
 * with group, sender and room fields. Only CurFriendChannelDatas starts non-null, so it can be
 * counted directly; the other two lists stay null until a reply fills them.
 */
using System.Collections.Generic;

public class FriendSystemData
{
    public List<FriendChannelData> CurFriendChannelDatas = new List<FriendChannelData>();
    public List<FriendInfoData> GameRecentlyUserList;
    public List<FriendInfoData> ApplyFriendList;
}

public class FriendInfoObj
{
    /// <summary>
    /// Default used when a reply has no code key; it matches none of the codes the handlers check,
    /// so such a reply triggers nothing.
    /// </summary>
    public int code = -100000;
    public string reason;
}

public class QueryFriendData
{
    public string action;
    public long queryUserId;
    public int friendType;
    public bool isAperateAll;
}

public class FriendInfoData
{
    public int userId;
    public string pic;
    public string name;
    /// <summary>
    /// Stays -1 when the reply has no status field.
    /// </summary>
    public int status = -1;
    public int wxLogin;
    public int friendType;
    public string openId;
    public int isApply;
}

public class FriendChannelData
{
    public int userId;
    public string name;
    public string pic;
    public int sex;
    public long diamond;
    public  long chip;
    public int lvlId;
    public int id;
    public int count;
    public string content;
    public FreindChannelExtInfo extInfo;
}

public class FreindChannelExtInfo
{
    public string groupId;
    public string friendRoomId;
    public string roomType;
    public string gameMode;
}

public class FriendReqTeamUpData
{
    public string groupId;
    public string content;
    public long uid;
    public string headurl;
    public string userName;
    public string roomType;
    public string gameMode;
    public int gameId;
}

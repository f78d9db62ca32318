/*
 * 投票数据。
 * */
using System.Collections.Generic;

public class FriendRoomVoteData
{
    public bool selfHasVote = false;

    public string voteName;  //解散话牌桌。
    /**
     * 倒记时
     * 时间到了，未作出任何操作的玩家会被判定为默认赞同（协议下发）
     * 投票阶段过程中，内部有玩家离桌时，会判定其为赞同，投票状态保存时，需要用uid保存。
     */
    public float voteCd = 0;

    public List<FriendRoomVoteDetail> voteDetail = new List<FriendRoomVoteDetail>();
}
/// <summary>
/// One player's vote entry, with display name and picture URL; vote holds 0, 1 or 2 as noted below,
/// and userId is the key for saving vote state.
/// </summary>
public class FriendRoomVoteDetail
{
    public string name = "";
    public string purl = "";
    //0 赞同， 1 反对， 2未投票
    public int vote;
    public int userId = 0;
}

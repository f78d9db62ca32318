/*
 * Handles a server message about a table dissolution vote. It reads the vote result and builds a
 * FriendRoomVoteData holding each voter's name, avatar URL, vote and user id, marking whether the
 * local account is among the voters. It then opens the vote panel, which replaces panels on the
 * same layer, and sends RefreshVoteInfo. When the agree and disagree counts add up to the seat
 * count, it also sends VoteEnd with a 3-second value.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using LitJson;
using PureMVC.Patterns.Command;

public class CreateTableDissolutionSvrCmd : BaseGameSvrCmd
{
    protected override void ExecuteStep()
    {
        var result = mResp.data["result"];
        AccountData accountData = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;
        int gameId = result["gameId"].ToInt32();
        long roomId = result["roomId"].ToLong();
        long tableId = result["tableId"].ToLong();
        string playMode = result["playMode"].ToString();
        int seatNum = result["seatNum"].ToInt32();
        float vote_cd = result["vote_cd"].ToFloat();
        string voteName = result["name"].ToString();
        int vote_userId = result["userId"].ToInt32();
        int disagreeCnt = result["vote_info"]["disagree"].ToInt32();
        int agreeCnt = result["vote_info"]["agree"].ToInt32();
        FriendRoomVoteData data = new FriendRoomVoteData();
        data.voteCd = vote_cd;
        data.voteName = voteName;
        var vote_detail = result["vote_info_detail"];
        for (int i = 0; i < vote_detail.Count; i++)
        {
            FriendRoomVoteDetail p = new FriendRoomVoteDetail();
            p.name = vote_detail[i]["name"].ToString();
            p.purl = vote_detail[i]["purl"].ToString();
            p.vote = vote_detail[i]["vote"].ToInt32();
            p.userId = vote_detail[i]["userId"].ToInt32();
            data.voteDetail.Add(p);
            // A null account logs one error per voter, and selfHasVote stays false.
            if (accountData != null)
            {
                if (accountData.userId == p.userId)
                {
                    data.selfHasVote = true;
                }
            }
            else
            {
                Debug.LogError("accountData is null");
            }
        }
        ApplicationFacade.Instance.CreateUIHandle("UIFriendVotePanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
        // Every seat has voted when the two counts sum to seatNum. For example, 4 seats with 3
        // agree and 1 disagree sends RefreshVoteInfo and then VoteEnd, while 2 agree and 1
        // disagree only refreshes.
        if (seatNum == disagreeCnt + agreeCnt)
        {
            SendNotification("RefreshVoteInfo", data);
            SendNotification("VoteEnd", 3f);
        }
        else
        {
            SendNotification("RefreshVoteInfo", data);
        }
    }



}

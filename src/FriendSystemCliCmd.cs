using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

/// <summary>
/// Base of the friend-system requests: sends one hall_friend request with the command's action.
/// A QueryFriendData body gives the target user, the friendType and whether to act on all
/// applications. FriendSystemSvrCmd handles the reply, by the same action.
/// </summary>
public abstract class FriendSystemCliCmd : SimpleCommand
{
    readonly string action;

    protected FriendSystemCliCmd(string action)
    {
        this.action = action;
    }

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        AccountData account = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;

        JsonData jd = JsonData.New();
        jd["cmd"] = "hall_friend";
        jd["apiVersion"] = 5;
        JsonData jdp = JsonData.New();
        jd["params"] = jdp;
        // The query command takes its action ("query", "add_interface_query", ...) from the body.
        jdp["action"] = action ?? notification.Body as string;
        jdp["userId"] = account.userId;
        jdp["gameId"] = 9999;
        jdp["intClientId"] = GameConnectDef.intClientId;
        jdp["msgVer"] = 2;
        if (notification.Body is QueryFriendData query)
        {
            jdp["targetUserId"] = query.queryUserId;
            jdp["friendType"] = query.friendType;
            jdp["operateAll"] = query.isAperateAll ? 1 : 0;
        }
        new JsonRequest(jd).Send();
    }
}

public class QueryFriendInfoCliCmd : FriendSystemCliCmd { public QueryFriendInfoCliCmd() : base(null) { } }
public class SearchFriendsCliCmd : FriendSystemCliCmd { public SearchFriendsCliCmd() : base("search_user") { } }
public class ApplyFriendCliCmd : FriendSystemCliCmd { public ApplyFriendCliCmd() : base("apply") { } }
public class AgreeApplyFriendCliCmd : FriendSystemCliCmd { public AgreeApplyFriendCliCmd() : base("agree_apply") { } }
public class RefuseApplyFriendCliCmd : FriendSystemCliCmd { public RefuseApplyFriendCliCmd() : base("refuse_apply") { } }
public class DeleteFriendCliCmd : FriendSystemCliCmd { public DeleteFriendCliCmd() : base("delete") { } }

/// <summary>
/// Invites a friend to the caller's 2v2 team: a personal message through notice5 whose extInfo
/// carries the group to join; the friend gets it as notice5 "personal_msg" (see notice5SvrCmd).
/// </summary>
public class InviteFriendGameCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        FriendReqTeamUpData data = notification.Body as FriendReqTeamUpData;
        AccountData account = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;

        JsonData jd = JsonData.New();
        jd["cmd"] = "notice5";
        jd["apiVersion"] = 5;
        JsonData jdp = JsonData.New();
        jd["params"] = jdp;
        jdp["userId"] = account.userId;
        jdp["gameId"] = GameRoomType.TwoVsTwoHallGameId;
        jdp["intClientId"] = GameConnectDef.intClientId;
        jdp["msgVer"] = 2;
        jdp["action"] = "personal_msg";
        jdp["targetUserId"] = data.uid;
        jdp["content"] = data.content;
        JsonData extInfo = JsonData.New();
        extInfo["roomType"] = data.roomType;
        extInfo["gameMode"] = data.gameMode;
        extInfo["gameId"] = data.gameId;
        extInfo["groupId"] = data.groupId;
        jdp["extInfo"] = extInfo;
        new JsonRequest(jd).Send();
    }
}

/*
 * On a successful connection, reads the stored account data and sends four JSON requests in turn:
 * a user bind, a red-packet activity check, a rank lookup and a game sign-status query. Each
 * request is an envelope of cmd, apiVersion 5 and a params object carrying userId, gameId,
 * intClientId and msgVer 2. Afterwards it informs the ad box manager and the reconnect helper,
 * then broadcasts ReconnectSuccess. If there is no account data, nothing is sent and none of these
 * notifications fire.
 */
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using PureMVC.Extensions;
using LitJson;
using DG.Tweening;
using UnityEngine;

public class HandleConnectSuccessCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        AccountData accountData = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        // Returning early here skips all four requests as well as the reconnect callbacks and the
        // ReconnectSuccess notification.
        if(accountData==null)
		{
			return ;
		}
        JsonData request = JsonData.New();
        JsonData requestParams = JsonData.New();
        requestParams["userId"] = accountData.userId;
        requestParams["gameId"] = 9999;
        requestParams["intClientId"] = GameConnectDef.intClientId;
        // Only the bind request carries the account's authorCode and devType. The other three
        // requests send an action field instead.
        requestParams["authorCode"] = accountData.authorCode;
        requestParams["msgVer"] = 2;
        requestParams["devType"] = "iOS";

        request["cmd"] = "bind_user5";
        request["apiVersion"] = 5;
        request["params"] = requestParams;

        // The bind request is sent before the activity, rank and status queries, in the order
        // written here.
        new JsonRequest(request).Send();
        
        
		/*微信红包活动入口*/
        JsonData activity = JsonData.New();
        JsonData refreshRedPacketString = JsonData.New();
        refreshRedPacketString["userId"] = accountData.userId;
        refreshRedPacketString["gameId"] = 9999;
        refreshRedPacketString["intClientId"] = GameConnectDef.intClientId;
        refreshRedPacketString["action"] = "check_red_packet"; //类型
        refreshRedPacketString["msgVer"] = 2;
        
        activity["cmd"] = "hall_activity";
        activity["apiVersion"] = 5;
        activity["params"] = refreshRedPacketString;
        
        new JsonRequest(activity).Send();

        /*玩家头顶的排名信息*/
        JsonData rankmatch = JsonData.New();
        JsonData refreshRankString = JsonData.New();
        refreshRankString["userId"] = accountData.userId;
        refreshRankString["gameId"] = 9999;
        refreshRankString["intClientId"] = GameConnectDef.intClientId;
        refreshRankString["action"] = "rank_num"; 
        refreshRankString["msgVer"] = 2;

        rankmatch["cmd"] = "sz_rank_match";
        rankmatch["apiVersion"] = 5;
        rankmatch["params"] = refreshRankString; 

        new JsonRequest(rankmatch).Send();
        
        JsonData status = JsonData.New();
        JsonData gameStatus = JsonData.New();
        gameStatus["userId"] = accountData.userId;
        // Unlike the other three requests, this query uses gameId 201 and the generic game cmd,
        // with action signs.
        gameStatus["gameId"] = 201;
        gameStatus["intClientId"] = GameConnectDef.intClientId;
        gameStatus["action"] = "signs";
        gameStatus["msgVer"] = 2;
        
        status["cmd"] = "game";
        status["apiVersion"] = 5;
        status["params"] = gameStatus;
        
        new JsonRequest(status).Send();

        // These callbacks run only after all four Send calls have returned.
        MonoSingleton<AdboxManager>.Instance.OnReconnect(accountData.userId);
        MonoSingleton<ReconnectHelper>.Instance.OnConnectSuccess();
        ApplicationFacade.Instance.SendNotification(NotifyName.ReconnectSuccess);
    }
}

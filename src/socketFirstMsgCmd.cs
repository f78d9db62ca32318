/*
 * Sends the session's opening requests in order: a bind_user5 request with the account's user id
 * and auth code, then hall_activity, sz_rank_match and game requests for red packet, rank and
 * sign-in data. After sending them, it notifies the ad manager and the reconnect helper and sends
 * ReconnectSuccess. Without an AccountProxy it logs an error and returns before sending anything.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System;
using UnityEngine;
public class socketFirstMsgCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        AccountProxy accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        if (accountProxy == null)
        {
            Debug.LogErrorFormat("accountProxy is null, CurrentScene is {0}", SceneMgr.Instance.CurrentSceneName);
            return;
        }
        AccountData accountData = accountProxy.GetData;

        LitJson.JsonData jsonFirst = LitJson.JsonData.New();

        LitJson.JsonData bindParams = LitJson.JsonData.New();
        bindParams["userId"] = accountData.userId;
        bindParams["gameId"] = 9999;
        bindParams["intClientId"] = GameConnectDef.intClientId;
        bindParams["authorCode"] = accountData.authorCode;
        bindParams["msgVer"] = 2;
        bindParams["devType"] = "iOS";

        jsonFirst["cmd"] = "bind_user5";
        jsonFirst["apiVersion"] = 5;
        LitJson.JsonData bindFromInfo = LitJson.JsonData.New();
        // fromInfo sets wx_login to 1 for weixin logins and to 0 otherwise.
        bindFromInfo["wx_login"] = (accountData.loginType == "weixin") ? 1 : 0;
        long applyUid;
        // A friend_invite source is added only when the scheme parameter is non-empty, differs
        // from the user's own id and parses as a long. A parameter equal to the player's own id is
        // therefore ignored.
        if (!String.IsNullOrEmpty(TalnotiaSDK.Instance.GetApplyUidFromSchemeParam()) && TalnotiaSDK.Instance.GetApplyUidFromSchemeParam() != accountData.userId.ToString() && long.TryParse(TalnotiaSDK.Instance.GetApplyUidFromSchemeParam(), out applyUid))
        {
            bindFromInfo["type"] = "friend_invite";
            bindFromInfo["userId"] = applyUid;
        }
        bindParams["fromInfo"] = bindFromInfo;
        jsonFirst["params"] = bindParams;
		new JsonRequest (jsonFirst).Send ();

        LitJson.JsonData jsonRedPaper = LitJson.JsonData.New();
        LitJson.JsonData redPaperParams = LitJson.JsonData.New();
        redPaperParams["userId"] = accountData.userId;
        redPaperParams["gameId"] = 9999;
        redPaperParams["intClientId"] = GameConnectDef.intClientId;
        redPaperParams["action"] = "check_red_packet";
        redPaperParams["msgVer"] = 2;

        jsonRedPaper["cmd"] = "hall_activity";
        jsonRedPaper["apiVersion"] = 5;
        jsonRedPaper["params"] = redPaperParams;
        new JsonRequest(jsonRedPaper).Send();

        LitJson.JsonData jsonRank = LitJson.JsonData.New();
        LitJson.JsonData rankParams = LitJson.JsonData.New();
        rankParams["userId"] = accountData.userId;
        rankParams["gameId"] = 9999;
        rankParams["intClientId"] = GameConnectDef.intClientId;
        rankParams["action"] = "rank_num";
        rankParams["msgVer"] = 2;
        jsonRank["cmd"] = "sz_rank_match";
        jsonRank["apiVersion"] = 5;
        jsonRank["params"] = rankParams;
        new JsonRequest(jsonRank).Send();

        //请求签到信息
        LitJson.JsonData jsonSignsData = LitJson.JsonData.New();
        LitJson.JsonData signsParams = LitJson.JsonData.New();
        signsParams["userId"] = accountData.userId;
        // The sign-in request uses game id 201 under the generic game cmd, while the other
        // requests use 9999.
        signsParams["gameId"] = 201;
        signsParams["intClientId"] = GameConnectDef.intClientId;
        signsParams["action"] = "signs";
        signsParams["msgVer"] = 2;
        jsonSignsData["cmd"] = "game";
        jsonSignsData["apiVersion"] = 5;
        jsonSignsData["params"] = signsParams;
        new JsonRequest(jsonSignsData).Send();

        //广告业务接口
        AdboxManager.Instance.OnReconnect(accountData.userId);

        //发送重连成功的事件
        ReconnectHelper.Instance.OnConnectSuccess();
        //发送重连成功事件
        ApplicationFacade.Instance.SendNotification("ReconnectSuccess");
    }
}

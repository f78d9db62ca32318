/*
 * 发送好友房请求。
 * */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System.Collections.Generic;
using UnityEngine;

public class GameCliCmd : SimpleCommand
{
    /// <summary>
    /// execute the GameCliCmd.
    /// </summary>
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // The body must be a FriendRoomRequestData. The action string selects which extra params
        // are added below; other actions, such as get_create_room_config, go out with only the
        // common fields.
        FriendRoomRequestData frrd = notification.Body as FriendRoomRequestData;
        AccountData account = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            Debug.LogError("roomProxy is null");
            return;
        }

        //构造json
        JsonData friendRoomJd = JsonData.New();
        friendRoomJd["cmd"] = "game";
        friendRoomJd["apiVersion"] = 5;
        friendRoomJd["clientId"] = GameConnectDef.clientId;
        JsonData jdParam = JsonData.New();
        friendRoomJd["params"] = jdParam;
        jdParam["action"] = frrd.action;
        jdParam["userId"] = account.userId;
        // This fixed gameId is overwritten with the request's own gameId in every action branch
        // below except enter_friend_table.
        jdParam["gameId"] = 9999;
        jdParam["intClientId"] = GameConnectDef.intClientId;
        jdParam["msgVer"] = 2;
        if (frrd.action == "get_create_options")
        {
            // playModes is a one-element JSON array holding the chosen play mode.
            JsonData jdPlayModes = JsonData.New();
            jdPlayModes.Add(frrd.playMode);
            jdParam["playModes"] = jdPlayModes;

            //点击不同游戏，选项不同，服务器需要
            jdParam["gameId"] = frrd.gameId;
        }
        if (frrd.action == "create_table")
        {
            //该接口的其他map结构的参数以平铺的形式出现在cmd协议中
            //le的参数数值类型均为int,android参数必须为String如果传入int可能报错。
            jdParam["play_mode"] = frrd.playMode;
            jdParam["gameId"] = frrd.gameId;
            jdParam["roomId"] = 0;
            jdParam["tableId"] = 0;

            JsonData paraData = JsonData.New();
            // Option values are copied into itemParams. A playerType key from the caller is logged
            // and dropped, and playerType is then always set to 1, so it appears exactly once.
            foreach (KeyValuePair<string, int> kvp in frrd.optionParam)
            {
                if (kvp.Key == "playerType")
                {
                    Debug.LogError("optionParam contains playerType");
                }
                else
                {
                    paraData[kvp.Key] = kvp.Value;
                }
            }
            //上面的optionParam中的key来源于createTableConfig的options。
            //为了表现方便，把玩家类型自己加了进来，所以sdk中也要加。
            paraData["playerType"] = 1;

            jdParam["itemParams"] = paraData;

            jdParam["client_quick_start"] = 1;   //快速开始打开赠送好友房卡场次
            jdParam["client_quick_startV2"] = 1;   //快速开始打开赠送好友房卡场次,新版
        }
        if (frrd.action == "enter_friend_table")
        {
            jdParam["ftId"] = frrd.ftId;
            jdParam["newFtClient"] = 1;
        }
        if (frrd.action == "join_custom_table")   //当请求发送成功了之后，StatusCode是应答中result里的code，当代理房牌桌都满了或者其他原因
        {
            //那么result code会返回201，如果你本地再缓存了一个好友房的话，是需要判断StatusCode是否为201，然后判断缓存中是否有好友房数据，
            //有的话你清除，没有就不用清除。
            FriendRoomData curFDRData = new FriendRoomData();
            curFDRData.ftId = frrd.ftId;
            // The stored friend room is replaced before the request is sent and holds only ftId;
            // its other fields keep their defaults.
            roomProxy.GetData.friendRoomData = curFDRData;
            jdParam["gameId"] = frrd.gameId;
            // For this action the join code is sent as createTableNo, while enter_friend_table
            // sends it as ftId.
            jdParam["createTableNo"] = frrd.ftId;
            jdParam["play_mode"] = frrd.playMode;
            jdParam["client_quick_start"] = 1;   //快速开始打开赠送好友房卡场次
            jdParam["client_quick_startV2"] = 1;   //快速开始打开赠送好友房卡场次,新版
        }

        //发送请求
        JsonRequest friendRoomJsonRequest = new JsonRequest(friendRoomJd);
        friendRoomJsonRequest.Send();
    }
}

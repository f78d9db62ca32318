/*
 * 应答服务器所有删除协议。
 * */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class GameSvrCmd : SimpleCommand
{
    /// <summary>
    /// execute the GameSvrCmd.
    /// </summary>
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // Every reply is routed by result.action. Each handled branch returns, and any other
        // action passes through with no effect.
        JsonData jd = (notification.Body as JsonResponse).data["result"];
        string action = jd["action"].ToString();

        if (action == "get_create_room_config")
        {
            // When play_mode_map is absent, nothing is sent.
            if (jd["play_mode_map"] != null)
            {
                JsonData modeMap = jd["play_mode_map"];
                List<FriendRoomConfig> curList = new List<FriendRoomConfig>();
                for (int i = 0; i < modeMap.Count; i++)
                {
                    string playMode = modeMap[i]["play_mode"].ToString();
                    // Only the xueliu and xuezhan play modes are kept; other entries are skipped.
                    // The filtered list, which may be empty, is broadcast as RefreshRoomConfig.
                    if (playMode == "xueliu" ||
                        playMode == "xuezhan")
                    {
                        FriendRoomConfig playModeConfig = new FriendRoomConfig();
                        playModeConfig.gameId = modeMap[i]["gameId"].ToInt32();
                        playModeConfig.id = modeMap[i]["id"].ToInt32();
                        playModeConfig.name = modeMap[i]["name"].ToString();
                        playModeConfig.playMode = modeMap[i]["play_mode"].ToString();
                        curList.Add(playModeConfig);
                    }
                }
                SendNotification(FriendRoomNotification.RefreshRoomConfig, curList);
            }
            return;
        }

        if (action == "get_create_options")
        {
            if (jd["list"] != null)
            {
                JsonData listData = jd["list"];
                int gameId = jd["gameId"].ToInt32();
                // Only the first list entry is read; any further entries are ignored.
                if (listData.Count > 0)
                {
                    JsonData curData = listData[0];
                    if (curData["playMode"] != null)
                    {
                        string playMode = curData["playMode"].ToString();
                        JsonData optionData = curData["options"];
                        List<FriendRoomOption> optionList = new List<FriendRoomOption>();
                        // Each option group's entries are not inside the group; they sit on
                        // curData under the group's key. For example, key cardCount4 reads
                        // curData["cardCount4"].
                        for (int i = 0; i < optionData.Count; i++)
                        {
                            FriendRoomOption option = new FriendRoomOption();
                            option.key = optionData[i]["key"].ToString();
                            option.name = optionData[i]["name"].ToString();
                            // isRadio is true only when selectType is exactly "radio"; any other
                            // value is handled as multi-select.
                            option.isRadio = optionData[i]["selectType"].ToString().Equals("radio");
                            //playerType是该协议未示意的字段，服务器说是自己加进去的，来源于切换试玩为真实玩家而进行的设计,所以跳过
                            if (option.key != "playerType")
                            {
                                JsonData optionDetailData = curData[option.key];
                                if (optionDetailData != null)
                                {
                                    for (int j = 0; j < optionDetailData.Count; j++)
                                    {
                                        FriendRoomOptionDetail optionDetail = new FriendRoomOptionDetail();
                                        optionDetail.desc = optionDetailData[j]["desc"].ToString();
                                        optionDetail.isCheckedDefaut = optionDetailData[j]["checked"].ToBool();
                                        // A radio entry keeps an int id, which becomes the value
                                        // sent under the group key. A multi-select entry keeps a
                                        // string id, which itself becomes a key in the create
                                        // options.
                                        if (option.isRadio)
                                        {
                                            optionDetail.idInt = optionDetailData[j]["id"].ToInt32();
                                        }
                                        else
                                        {
                                            optionDetail.idStr = optionDetailData[j]["id"].ToString();
                                        }
                                        // For cardCount4 the shown text is rebuilt from value,
                                        // replacing desc; for example, value 8 gives "8局".
                                        if (option.key == "cardCount4")
                                        {
                                            optionDetail.desc = optionDetailData[j]["value"].ToInt32() + "局";
                                        }
                                        option.details.Add(optionDetail);
                                    }
                                    // A group is added only when its entry list exists. A missing
                                    // list is logged and the group left out, so positions in the
                                    // sent list can differ from the server's option order.
                                    optionList.Add(option);
                                }
                                else
                                {
                                    Debug.LogError("options don't contain key:" + option.key);
                                }
                            }
                        }
                        // The list is sent even when it is empty.
                        SendNotification(FriendRoomNotification.RefreshRoomOption, optionList);
                    }
                }
            }
            return;
        }

        if (action == "enter_friend_table")    //服务器的定义，该协议相应给调用方的世界是个tips，所以[2]只会发生在加入而不会发生在创建 - [2] 超时
        {
            int code = jd["code"].ToInt32();
            string info = jd["info"].ToString();
            return;
        }
    }
}

/*
 * Handles a room list response. It first makes sure the response's play mode has a Room entry in
 * the shared room dictionary, chooses the selected room for the current game type, and sends
 * RefreshRoomList. When the response carries a 2v2_room array, it rebuilds that mode's 2v2 list
 * from it, applies online counts and the recommendation, sorts the list, and sends
 * RefreshRoom2v2List. Writes to the proxy's selectRoomId in the Game scene only replace the unset
 * value -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class room_listSvrCmd : PureMVC.Patterns.Command.SimpleCommand
{
        public override void Execute(PureMVC.Interfaces.INotification notification)
        {
            base.Execute(notification);
            JsonResponse response = (JsonResponse)notification.Body;
            LitJson.JsonData recommendResult = response.data["result"];
            RoomProxy proxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
            string modeName = response.data["result"]["play_mode"].ToString();


            // A mode missing from the dictionary gets an empty Room, so the later lookups by
            // modeName cannot fail.
            Dictionary<string, Room> roomDics = proxy.GetData.roomDics;
            if (!roomDics.ContainsKey(modeName))
            {
                Debug.LogError("!roomDics.ContainsKey:" + modeName);
                roomDics[modeName] = new Room() { roomItems = new List<RoomItem>(), room2v2Items = new List<RoomItem>() };
            }

            // The list shown is the current game type's Room when the dictionary has it, and
            // otherwise the Room for the response's mode.
            string curGameType = proxy.GetData.gameTypeData.GetGameType();
            Room curGameTypeRoom = null;
            if (roomDics.ContainsKey(curGameType))
            {
                curGameTypeRoom = roomDics[curGameType];
                RoomItem item2 = proxy.GetData.GetRecommendRoom(curGameType);
                if (item2 != null)
                {
                    // In the Game scene an existing selection is kept and only -1 is replaced. In
                    // other scenes the recommended room always overrides the selection.
                    if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
                    {
                        if (proxy.GetData.selectRoomId == -1)
                        {
                            proxy.GetData.selectRoomId = item2.roomId;
                        }
                    }
                    else
                    {
                        proxy.GetData.selectRoomId = item2.roomId;
                    }
                }
            }
            else
            {
                curGameTypeRoom = roomDics[modeName];
            }

            SendNotification("RefreshRoomList", curGameTypeRoom, null);

            Room modeRoom = roomDics[modeName];
            if (modeRoom.room2v2Items == null)
            {
                modeRoom.room2v2Items = new List<RoomItem>();
            }

            LitJson.JsonData result2v2 = response.data["result"]["2v2_room"];
            if (result2v2 != null)
            {
                // defaultRecommendId stays 0 when recommendRoomId is absent, and then the first
                // array entry is treated as the recommended room.
                int defaultRecommendId = 0;
                if (recommendResult["recommendRoomId"] != null)
                {
                    defaultRecommendId = recommendResult["recommendRoomId"].ToInt32();
                }

                

                // The 2v2 list is filled into the response mode's Room checked above.
                modeRoom.room2v2Items.Clear();
                for (int i = 0; i < result2v2.Count; i++)
                {
                    RoomItem item = new RoomItem();
                    // Each entry is read by position: index 0 is the room id, 1 the player count,
                    // 2 the name, and 5 an object of settings. Optional settings keep their
                    // defaults when absent.
                    LitJson.JsonData data = result2v2[i];
                    item.extType = data[5]["extType"].ToString();
                    item.extInfo = data[5]["extInfo"].ToString();
                    item.rankScenceBase = data[5]["rankScenceBase"].ToFloat();
                    item.roomId = data[0].ToInt32();
                    item.playerNum = data[1].ToInt32();
                    item.name = data[2].ToString();
                    item.minCoin = data[5]["min_coin"].ToLong();
                    item.maxCoin = data[5]["max_coin"].ToLong();
                    item.baseChip = data[5]["base_chip"].ToLong();
                    item.serviceFee = data[5]["service_fee"].ToInt32();
                    item.Desc = data[5]["nameDesc"].ToString();
                    if (data[5]["max_fan"] != null)
                    {
                        item.max_fan = data[5]["max_fan"].ToInt32();
                    }
                    if (data[5]["guo_hu_rate"] != null)
                    {
                        item.guo_hu_rate = data[5]["guo_hu_rate"].ToInt32();
                    }
                    if (data[5]["play_mode"] != null)
                    {
                        item.modeName = data[5]["play_mode"].ToString();
                    }
                    if (data[5]["laiziCnt"] != null)
                    {
                        item.laiziCount = data[5]["laiziCnt"].ToInt32();
                    }
                    if (data[5]["horseType"] != null)
                    {
                        item.horseType = data[5]["horseType"].ToInt32();
                    }
                    if (data[5]["horseCnt"] != null)
                    {
                        item.horseCnt = data[5]["horseCnt"].ToInt32();
                    }
                    if (data[5]["isLocked"] != null)
                    {
                        item.isLocked = data[5]["isLocked"].ToInt32() == 1;
                    }
                    // Online counts are looked up by the mode derived from roomId / 100000 and
                    // keyed by roomId / 10000 as a string. For roomId 1234567 that is mode id 12
                    // and key "123", and a hit replaces the server's player count.
                    string gameType = GameConstDataMgr.GetGameModeFromRoomId(item.roomId/100000);
                    Dictionary<string, Dictionary<string, int>> dic = proxy.GetData.roomOnLineDic;
                    if (dic.ContainsKey(gameType) && dic[gameType].ContainsKey((item.roomId/10000).ToString()))
                    {
                        item.playerNum = dic[gameType][(item.roomId/10000).ToString()];
                    }


                    if (defaultRecommendId == 0)
                    {
                        if (i == 0)
                        {
                            item.isRecommend = true;

                            if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
                            {
                                if (proxy.GetData.selectRoomId == -1)
                                {
                                    proxy.GetData.selectRoomId = item.roomId;
                                }
                            }
                            else
                            {
                                proxy.GetData.selectRoomId = item.roomId;
                            }
                        }
                    }
                    else if (defaultRecommendId == item.roomId)
                    {
                        item.isRecommend = true;
                        if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
                        {
                            if (proxy.GetData.selectRoomId == -1)
                            {
                                proxy.GetData.selectRoomId = item.roomId;
                            }
                        }
                        else
                        {
                            proxy.GetData.selectRoomId = item.roomId;
                        }
                    }
                    modeRoom.room2v2Items.Add(item);
                }
                // Sorts by ascending baseChip. The recommendation flags were set on each item, so
                // they survive the reorder.
                modeRoom.room2v2Items.Sort(roomSort);


                // The stored dailyFreeGive is replaced only when the result carries one.
                DailyFreeGive dailyFreeGive = GetDailyFreeGive(response.data["result"]);
                if (dailyFreeGive != null)
                {
                    modeRoom.dailyFreeGive = dailyFreeGive;
                }

                SendNotification("RefreshRoom2v2List", modeRoom, null);
            }
        }

        /// <summary>
        /// Returns null when dailyFreeGive is absent. Otherwise all five fields are read as
        /// integers, canRecieveFreeGive included.
        /// </summary>
        protected DailyFreeGive GetDailyFreeGive(LitJson.JsonData jsondata)
        {
            DailyFreeGive result = null;
            if (jsondata["dailyFreeGive"] != null)
            {
                result = new DailyFreeGive();
                result.dailyFreeGiveCountConf = jsondata["dailyFreeGive"]["dailyFreeGiveCountConf"].ToInt32();
                result.dailyFreeGiveAmountConf = jsondata["dailyFreeGive"]["dailyFreeGiveAmountConf"].ToInt32();
                result.dailyFreeGiveLimitConf = jsondata["dailyFreeGive"]["dailyFreeGiveLimitConf"].ToInt32();
                result.freeGiveCountLeft = jsondata["dailyFreeGive"]["freeGiveCountLeft"].ToInt32();
                result.canRecieveFreeGive = jsondata["dailyFreeGive"]["canRecieveFreeGive"].ToInt32();
            }
            return result;
        }


        /// <summary>
        /// Comparison passed to List.Sort that orders rooms by ascending baseChip.
        /// </summary>
        public int roomSort(RoomItem a, RoomItem b)
        {
            if (a.baseChip < b.baseChip)
            {
                return -1;
            }
            return 1;
        }
}

/*
 * Holds the lobby's room lists, online counts, current seat location and selected game type.
 * Construction sets location sentinels and empty 2v2 state. It then builds one Room per play mode
 * from the room-list config, sorted by base chip, and picks a recommendation for each using the
 * player's chips from RoleProxy. RefreshOnLineNum copies the counts stored in roomOnLineDic into
 * the room items. The static helpers read prefixes and digits of room ids to find the game mode
 * and tier label.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class RoomData
{
	public long selectRoomId
	{
		get{return roomId;}
		set{roomId = value;}
	}
	/// <summary>
	/// A value of -1 means no room is selected. SelectRoomName reads this field.
	/// </summary>
	private long roomId = -1;
	
	public Dictionary<string, Room> roomDics = new Dictionary<string, Room>();
	/// <summary>
	/// Keyed by game mode, then by roomId / 10000 as a string. RefreshOnLineNum and
	/// RoomProxy.GetOnlineRoomSumNum read it.
	/// </summary>
	public Dictionary<string, Dictionary<string, int>> roomOnLineDic = new Dictionary<string, Dictionary<string, int>>();//桌子的在线玩家列表<roomId_gameId, List<table<tableId,userNum>>>
	public Dictionary<string, Dictionary<string, int>> roomOnLineDict = new Dictionary<string, Dictionary<string, int>>();//桌子的在线玩家列表<roomId_gameId, List<table<tableId,userNum>>>
	public GameTypeData gameTypeData;
	public bool isReconnectEnterRoom;//这个属性只有在大厅断线重连是才会进入房间，其他的都为false
    public LocData locData;
    public RoomItem hallRecommendRoom;
    /// <summary>
    /// Every GetRecommendRoom call that finds rooms overwrites this, including the calls made by
    /// RoomRecomTxt.
    /// </summary>
    public RoomItem defaultRoom;  //房间列表默认推荐的房间
    public FriendRoomData friendRoomData;
    public Room2v2GroupData room2v2GroupData;
    public Room2v2LocalChatHistory chatLocalHistory ;
    public string ReqGroupIdFromWorldChat;
    public bool IsNeedSendInivteFriend;
    public FriendInfoData Room2v2ReqInivteFriendData;


    /// <summary>
    /// The location fields start at -1, the same sentinel that ClearLoc restores and IsInLoc tests.
    /// The config build runs last, and it fetches RoleProxy for the chip balance.
    /// </summary>
    public RoomData ()
	{
        gameTypeData = new GameTypeData ();
		locData = new LocData ();
		locData.gameId = -1;
		locData.seatId = -1;
		locData.roomId = -1;
		locData.tableId = -1;
		isReconnectEnterRoom = false;

        room2v2GroupData = new Room2v2GroupData();
        room2v2GroupData.groupID = "";
        chatLocalHistory = new Room2v2LocalChatHistory();
        chatLocalHistory.chatList = new List<Room2v2ChatData>();
        ReqGroupIdFromWorldChat = string.Empty;
        IsNeedSendInivteFriend = false;
        Room2v2ReqInivteFriendData = null;
        InitFromRoomListConfig ();
	}

    /// <summary>
    /// 降低config文件逻辑的影响
    /// 好友房属性未添加进去
    /// </summary>
    public void InitFromRoomListConfig()
    {
        var roomList = GameConstDataMgr.RoomListConfig;
        // Each key of _roomList is a play mode, and its value holds gameId and an optional rooms
        // array.
        var _roomList = roomList["_roomList"].Inst_Object;
        foreach (var kv in _roomList)
        {
            var val = kv.Value;
            var rooms = val["rooms"];
            var playMode = kv.Key;
            var gameId = val["gameId"].ToInt32();


            // An existing Room for the mode is reused, so repeated calls refresh it in place.
            if(!roomDics.ContainsKey(playMode))
            {
                roomDics[playMode] = new Room()
                {
                    roomItems = new List<RoomItem>(),
                    room2v2Items = new List<RoomItem>(),
                };
            }

            var room = roomDics[playMode];
            room.playMode = playMode;
            room.gameId = gameId;

            // Without a rooms array, the previous room list is kept as it is.
            if(rooms != null)
            {
                room.roomItems.Clear();
                for (int i = 0; i < rooms.Count; i++)
                {
                    var roomItem = new RoomItem();
                    room.roomItems.Add(roomItem);
                    // Each room entry is an array: index 0 is the roomId, 1 the player count, 2
                    // the name key, and 5 an object of properties.
                    var roomData = rooms[i];
                    roomItem.extType = roomData[5]["extType"].ToString();
                    roomItem.extInfo = roomData[5]["extInfo"].ToString();
                    roomItem.rankScenceBase = roomData[5]["rankScenceBase"].ToFloat();
                    roomItem.roomId = roomData[0].ToLong();
                    roomItem.playerNum = roomData[1].ToInt32();
                    roomItem.name = roomData[2].ToString();
                    roomItem.isLocked = roomData[5]["isLocked"].ToInt32() == 1;
                    // Coin amounts are divided by 100 with integer truncation, so a min_coin of
                    // 250099 becomes 2500.
                    roomItem.bestCoinQS = roomData[5]["bestCoinQS"].ToLong() / 100;
                    roomItem.minCoin = roomData[5]["min_coin"].ToLong() / 100;
                    var max_coinTemp = roomData[5]["max_coin"].ToLong();
                    // A positive max_coin is divided the same way, while zero or negative values
                    // are kept raw. GetRecommendRoom treats a negative max as no cap and 0 as a
                    // reason to skip the room.
                    roomItem.maxCoin = max_coinTemp > 0 ? max_coinTemp/100 : max_coinTemp;
                    roomItem.baseChip = roomData[5]["base_chip"].ToLong() / 100;
                    roomItem.serviceFee = roomData[5]["service_fee"].ToInt32() / 100;
                    roomItem.Desc = roomData[5]["nameDesc"]  .ToString();
                    // Optional fields are set only when present; otherwise the RoomItem defaults
                    // remain.
                    if(roomData[5]["max_fan"]!=null)
                    {
                        roomItem.max_fan = roomData[5]["max_fan"].ToInt32();
                    }
                    if (roomData[5]["guo_hu_rate"] != null)
                    {
                        roomItem.guo_hu_rate = roomData[5]["guo_hu_rate"].ToInt32();
                    }
                    if (roomData[5]["play_mode"] != null)
                    {
                        roomItem.modeName = roomData[5]["play_mode"].ToString();
                    }
                    if (roomData[5]["laiziCnt"] != null)
                    {
                        roomItem.laiziCount = roomData[5]["laiziCnt"].ToInt32();
                    }
                    if (roomData[5]["horseType"] != null)
                    {
                        roomItem.horseType = roomData[5]["horseType"].ToInt32();
                    }
                    if (roomData[5]["horseCnt"] != null)
                    {
                        roomItem.horseCnt = roomData[5]["horseCnt"].ToInt32();
                    }
                   
                }
                // The list is sorted ascending by baseChip. GetRecommendRoom relies on this when
                // it stops at the first room above the player's chips.
                room.roomItems.Sort (roomSort);
            }

            // This runs after the mode's rooms are rebuilt. It also sets defaultRoom, so after the
            // loop defaultRoom holds the result from the last mode that had rooms.
            var recommendRoom = GetRecommendRoom(playMode);
            room.recommendRoom = recommendRoom;

        }
        // The config object goes back to the pool, so roomList must not be used after this.
        MiniPool.JsonDataPool.Instance.Push(roomList);
    }

    //刷新各个房间的在线人数到房间数据中
    public void RefreshOnLineNum()
    {
        foreach (var kv in roomDics)
        {
            // roomId / deno gives the prefix that maps to a game mode. Three play modes use a
            // divisor ten times larger.
            int deno = 100000;
            var room = kv.Value;
            if(room.playMode == "dazhong")
            {
                deno = 1000000;
            }
            else if (room.playMode == "xueliuhongzhong" || room.playMode == "xueliuhongzhong6")
            {
                deno = 1000000;
            }
            foreach(var roomItem in kv.Value.roomItems)
            {
                // Example: roomId 1230501234 gives mode prefix 12305 and table key "123050"; with
                // the 1000000 divisor the prefix is 1230.
                string gameMode = GameConstDataMgr.GetGameModeFromRoomId(roomItem.roomId / deno);
                // Rooms with no online entry keep their current player count.
                if (roomOnLineDic.ContainsKey(gameMode) &&
                    roomOnLineDic[gameMode].ContainsKey(roomItem.roomId / 10000 + ""))
                {
                    roomItem.playerNum = roomOnLineDic
                        [gameMode]
                        [roomItem.roomId / 10000 + ""];
                }
            }
        }
    }

    //获取推荐房间
    public RoomItem GetRecommendRoom(string playMode = "all")
    {
        List<RoomItem> allRoom = new List<RoomItem>();
        // "all" joins every mode's list in dictionary order, so across modes the result is not
        // sorted by baseChip. Any other value must be a key of roomDics.
        var roomItemsList = playMode == "all" ? roomDics.Values.Select(room => room.roomItems).ToList() : new List<List<RoomItem>> { roomDics[playMode].roomItems };
        List<RoomItem> recommends = new List<RoomItem>();
        foreach (List<RoomItem> roomItems in roomItemsList)
        {
          
            allRoom.AddRange(roomItems);
        }
        if (allRoom.Count == 0)
        {
            return null;
        }
        // The player's chip balance drives the choice, so the result is only as current as
        // RoleProxy's data.
        long chip = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>().GetData.chip;
        var recommend = allRoom[0];
        // If the chips fall below even the first room's bestCoinQS, that first room is returned at
        // once, whether locked or not.
        if (recommend.bestCoinQS > chip )
        {
            if (recommend.modeName != null && roomDics.ContainsKey(recommend.modeName))
            {
                roomDics[recommend.modeName].recommendRoom = recommend;
            }
            defaultRoom = recommend;
            return recommend;
        }
        //筹码满足的优先推荐 
        foreach (var room in allRoom)
        {
            if (room.isLocked)
            {
                continue;
            }
            var bestCoinQS = room.bestCoinQS;
            // The scan stops at the first room whose nonzero bestCoinQS exceeds the chips. A
            // bestCoinQS of 0 never stops it.
            if (bestCoinQS != 0 && bestCoinQS > chip)
            {
                break;
            }
            // Rooms with minCoin 0, or with minCoin above the chips, are skipped.
            if (room.minCoin == 0 ||room.minCoin > chip)
            {
                continue;
            }
            // A non-negative maxCoin must be above the chips. A maxCoin of 0 always skips the
            // room, and a negative value means no cap.
            if (room.maxCoin >= 0 && (room.maxCoin == 0 || room.maxCoin <= chip))
            {
                continue;
            }
            recommends.Add(room);
        }
        // Of the rooms that passed, the last one wins, which within one mode is the highest
        // baseChip. If none passed, the first room stays. Example: with 3000 chips and rooms A
        // (best 1000, min 100, max 5000), B (best 2000, min 1000, max -1) and C (best 10000), A
        // and B pass, C stops the scan, and B is chosen.
        if(recommends.Count>0)
        {
            recommend = recommends[recommends.Count - 1];
        }
        // The recommendation is stored under the room's play_mode name, which can differ from the
        // playMode argument.
        if (roomDics.ContainsKey(recommend.modeName))
        {
            roomDics[recommend.modeName].recommendRoom = recommend;
        }
        defaultRoom = recommend;   //断线重连到大厅之后使用这个值来推荐房间
        return recommend;
    }

    public int roomSort(RoomItem a, RoomItem b)
    {
        // Orders ascending by baseChip; the comparison never returns 0.
        if (a.baseChip < b.baseChip)
        {
            return -1;
        }
        return 1;
    }

   
    //大厅推荐房间文本格式处理
    public string HallRecomTxt
    {
        get
        {
            List<string> desces = new List<string>();
            // This needs hallRecommendRoom to be set, and its mode and name must exist in both
            // lookup tables. The parts are joined with four spaces.
            desces.Add(GameConstDataMgr.gameTypeDic[hallRecommendRoom.modeName].chinaName);
            if (hallRecommendRoom.modeName != "jipinghu")
            {
                desces.Add(hallRecommendRoom.Desc);
            }
            desces.Add(GameConstDataMgr.roomNameDic[hallRecommendRoom.name]);
            return string.Join("    ", desces);
        }
    }

    //房间列表推荐房间文本格式处理
    public string RoomRecomTxt
    {
        get
        {
            // The recommendation is recomputed on every read, which overwrites defaultRoom and the
            // mode's recommendRoom as a side effect.
            defaultRoom = GetRecommendRoom(gameTypeData.modeName);
            if (defaultRoom == null)
            {
                return "";
            }

            List<string> desces = new List<string>();
            desces.Add(GameConstDataMgr.gameTypeDic[defaultRoom.modeName].chinaName);
            // The description is left out for jipinghu and dazhong, whereas HallRecomTxt leaves it
            // out only for jipinghu.
            if (defaultRoom.modeName != "jipinghu" && defaultRoom.modeName != "dazhong")
            {
                desces.Add(defaultRoom.Desc);
            }
            desces.Add(GameConstDataMgr.roomNameDic[defaultRoom.name]);
            return string.Join("    ", desces);
        }
    }

    public void UpdateLoc(int gameId,long tableId,int seatId,long roomId)
    {
        locData.gameId = gameId;
        locData.seatId = seatId;
        locData.tableId = tableId;
        locData.roomId = roomId;
    }

    public void UpdateGameType(long roomId, int deno = 100000)
    {
        string roomName = GetRoomNameById(roomId, deno);

        GameTypeData gameType;
        if (GameConstDataMgr.gameTypeDic.TryGetValue(roomName, out gameType))
        {
            // An unknown name keeps the previous gameTypeData.
            gameTypeData = gameType;
        }
    }
    public bool IsInLoc
    {
        get
        {
            // Only gameId is tested; ClearLoc resets it to -1 along with the other fields.
            if (locData.gameId != -1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    public void ClearLoc()
    {
        locData.gameId = -1;
        locData.seatId = -1;
        locData.roomId = -1;
        locData.tableId = -1;
    }
    public bool Is2v2RoomType()
    {
        // roomType is compared by string value against the shared GameRoomType constants.
        if (gameTypeData != null && gameTypeData.roomType.Equals(GameRoomType.TwoVsTwoRoom))
        {
            return true;
        }
        return false;
    }

    public bool IsFriendRoomType()
    {
        if (gameTypeData != null && gameTypeData.isFriendType())
        {
            return true;
        }

        return false;
    }

    

    public bool IsXlhzLixLaiziRoom(long roomId)
    {
        // Matches on the decimal prefix "2162" only.
        if (roomId.ToString().StartsWith("2162"))
        {
            return true;
        }
        return false;
    }

    //根据roomId判断属于哪个游戏的roomId传入的是消除千，万后的，所以返回的为播放当前房间类型对应的游戏类型
    public static string GetRoomNameById(long roomId, int deno = 100000)
    {
        // Ids starting with 207 or 216 always use 1000000, overriding the deno argument. So
        // 2160123456 gives 2160, while 1010123456 with the default divisor gives 10101.
        if (roomId.ToString().StartsWith("207"))
        {
            deno = 1000000;
        }
        else if (roomId.ToString().StartsWith("216"))
        {
            deno = 1000000;
        }
        return GameConstDataMgr.GetGameModeFromRoomId(roomId / deno);
    }

    //RoomID => 文字
    public static string RoomID2Name(long roomId)
    {
        string ret = "新手场";

        // The sixth decimal digit picks the label; for example, 1010230001 has 3 at index 5. Ids
        // shorter than six digits, and the digits 6, 7 and 9, fall back to the first label.
        if (roomId.ToString().Length >= 6)
        {
            switch (roomId.ToString()[5])
            {
                case '0':
                    ret = "新手场";
                    break;

                case '1':
                    ret = "平民场";
                    break;

                case '2':
                    ret = "小康场";
                    break;

                case '3':
                    ret = "土豪场";
                    break;

                case '4':
                    ret = "富商场";
                    break;

                case '5':
                    ret = "尊爵场";
                    break;
                case '8': //血流红中2v2独有判断
                    ret = "新手场";
                    break;
            }
        }

        return ret;
    }
		public string SelectRoomName {
			get {
				// Reads the id that was set through selectRoomId.
				return RoomID2Name (roomId);
			}
		}
    public void ClearNeedAddFriendData()
    {
        // Clears both halves of the pending 2v2 invite together.
        Room2v2ReqInivteFriendData = null;
        IsNeedSendInivteFriend = false;
    }



}

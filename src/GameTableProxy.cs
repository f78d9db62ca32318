/*
 * Stores the seated players of the current mahjong table, keyed by server seat id, alongside a
 * GameTableData object that is this proxy's Data. Seat ids are turned into view positions relative
 * to the own seat, which is always position 1. Most self lookups read selfSeatId from the table
 * data, so they return nothing useful until that is set. AddPlayer stores a player the first time
 * a seat is filled, sends the seat notifications and refreshes the same-group flag. OnReset
 * empties the seats and resets the table data for the next game.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 游戏桌子数据代理
/// </summary>
public class GameTableProxy : ProxyEx<LitJson.JsonData, JsonConfigReader, JsonConfigParser>
{
    /// <summary>
    /// Key under which the facade registers and retrieves this proxy; SceneGame removes it by this
    /// name when the table scene exits.
    /// </summary>
    public static string NAME = "GameTableProxy";
    /// <summary>
    /// 玩家位置数据
    /// </summary>
    public Dictionary<int, PlayerData> playerSeatDic = new Dictionary<int, PlayerData>();

    /// <summary>
    /// 是否存在相同groupid的玩家
    /// </summary>
    public bool HasSameGroupIdUserIn2v2Type = false;

    public GameTableProxy()
    {
        ProxyName = NAME;
        // OnReset resets this same object in place rather than replacing it.
        Data = new GameTableData();
    }
    /// <summary>
    /// 桌子数据
    /// </summary>
    public GameTableData GetGameTableData
    {
        get { return Data as GameTableData; }
    }
    /// <summary>
    /// 钻的位置（好友房）
    /// </summary>
    public int ZuanSeatId
    {
        get
        {
            RoomProxy roomProxy = (ApplicationFacade.Instance.RetrieveProxy(RoomProxy.NAME) as RoomProxy);
            // Friend rooms use their own zuan seat; every other room type reports seat 0.
            if (roomProxy.GetData.IsFriendRoomType())
                return GetGameTableData.zuanSeatIdFriendRoom;
            else return 0;
        }
    }

    /// <summary>
    /// 获取自己数据
    /// </summary>
    /// <returns></returns>
    public PlayerData GetSelfPlayerData
    {
        get
        {
            // Returns null instead of throwing while the own seat is not registered, for example
            // after OnReset sets selfSeatId to -1 and clears the seats.
            if (playerSeatDic == null || GetGameTableData == null || !playerSeatDic.ContainsKey(GetGameTableData.selfSeatId))
                return null;
            return playerSeatDic[GetGameTableData.selfSeatId];
        }
    }
    /// <summary>
    /// 自己手上颜色比较多的
    /// </summary>
    /// <returns></returns>
    public ColorType GetSelfMostColorInHand
    {
        get
        {
            // Expects the own player to be seated with a hand list. tile / 10 is used as the suit
            // index, so a tile of 23 counts toward index 2.
            List<int> tiles = GetSelfPlayerData.standup_tiles;
            int[] m_Colors = new int[3];
            foreach (int tile in tiles)
            {
                ColorType colorType = (ColorType)(tile / 10);
                if (colorType != ColorType.NULL)
                    m_Colors[(int)colorType]++;
            }
            // The scan uses strict greater-than, so ties go to the lower index. Counts 4, 4, 5
            // give index 2, counts 5, 5, 2 give index 0, and an empty hand gives 0.
            int max = m_Colors[0];
            int maxIndex = 0;
            for(int index=  0;index < m_Colors.Length;index++)
            {
                if (m_Colors[index] > max)
                {
                    max = m_Colors[index];
                    maxIndex = index;
                }
                    
            }
            return (ColorType)maxIndex;
        }
    }

    /// <summary>
    /// 更新玩家手牌数据
    /// </summary>
    public void UpdatePlayerTiles(int seatId, List<int> stand_tiles)
    {
        // Replaces the hand list of an existing seat; the seat must already be in playerSeatDic,
        // or the dictionary indexer throws.
        playerSeatDic[seatId].standup_tiles = stand_tiles;
    }

    /// <summary>
    /// 玩家数据集合
    /// </summary>
    public List<PlayerData> playerDatasList
    {
        // Builds a new list on every call. Adding or removing items does not change the seats, but
        // the PlayerData objects are the same ones the dictionary holds.
        get { return new List<PlayerData>(playerSeatDic.Values); }
    }

    /// <summary>
    /// 通过UID 获取玩家数据（所有人）
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public PlayerData GetPlayerDataFromUid(long uid)
    {
        foreach (KeyValuePair<int,PlayerData> pkv in playerSeatDic)
        {
            if (pkv.Value.userId == uid)
                return pkv.Value;
        }
        return null;
    }


    /// <summary>
    /// 判断当前有没有 还有可以聊天的玩家。
    /// </summary>
    /// <returns></returns>
    public bool IsHasSameGroupIdUser()
    {
        // True only when the own player is seated with a non-empty groupId and another userId at
        // the table shares that groupId.
        if (GetSelfPlayerData == null) return false;
        if(!string.IsNullOrEmpty(GetSelfPlayerData.groupId))
        {
            foreach (var kv in playerSeatDic)
            {
                if(kv.Value.userId!= GetSelfPlayerData.userId && GetSelfPlayerData.groupId == kv.Value.groupId) 
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 玩家数据
    /// </summary>
    public Dictionary<int, PlayerData> PlayerLocalSeatDic
    {
        get
        {
            Dictionary<int, PlayerData> dic = new Dictionary<int, PlayerData>();
            foreach (KeyValuePair<int, PlayerData> pkv in playerSeatDic)
            {
                // Re-keys the seats by view position. In erren mode every other seat maps to 3, so
                // with more than one other seat only the last one enumerated is kept.
                dic[GetViewPos(pkv.Key)] = pkv.Value;
            }
            return dic;
        }
    }

    /// <summary>
    /// 玩家数据UserId
    /// </summary>
    public Dictionary<int, PlayerData> PlayerUserIdDic
    {
        get
        {
            Dictionary<int, PlayerData> dic = new Dictionary<int, PlayerData>();
            foreach (KeyValuePair<int, PlayerData> pkv in playerSeatDic)
            {
                dic[pkv.Value.userId] = pkv.Value;
            }
            return dic;
        }
    }

    /// <summary>
    /// 给位置添加玩家
    /// </summary>
    /// <param name="seatId"></param>
    /// <param name="player"></param>
    public void AddPlayer(int seatId, PlayerData player)
    {

        // A seat that is already taken is left unchanged and no notifications are sent, but the
        // same-group flag is recomputed on every call.
        if (!playerSeatDic.ContainsKey(seatId))
        {
            playerSeatDic[seatId] = player;
            // The notifications go out after the player is stored, so their handlers can already
            // find it in playerSeatDic.
            SendNotification("RefreshSitInfo", player);
            SendNotification("Send_game_info", player.userId); //游戏信息
        }
        HasSameGroupIdUserIn2v2Type = IsHasSameGroupIdUser();
    }

    /// <summary>
    /// 更新玩家状态
    /// </summary>
    /// <param name="seatId"></param>
    /// <param name="state"></param>
    public void UpdatePlayerState(int seatId, PlayerState state)
    {
        // Unknown seats are logged and ignored, not added.
        if (playerSeatDic.ContainsKey(seatId))
        {
            playerSeatDic[seatId].playerState = state;
        }
        else
        {
            Debug.LogError("playerSeatDic do not contain SeatId:" + seatId);
        }
    }

    /// <summary>
    /// 删除指定位置的玩家
    /// </summary>
    /// <param name="seatId"></param>
    public void DeletePlayer(int seatId)
    {
        if(playerSeatDic.ContainsKey(seatId))
        {
            playerSeatDic.Remove(seatId);
        }
    }

    /// <summary>
    /// 更新所有玩家全部游戏中
    /// </summary>
    public void UpdateAllPlayerPlayingState()
    {
        foreach(KeyValuePair<int,PlayerData> pkv in playerSeatDic)
        {
            // Only a field of the stored PlayerData changes, not the dictionary, so writing
            // through the indexer inside the foreach does not invalidate the enumerator.
            playerSeatDic[pkv.Key].playerState = PlayerState.Playing;
        }
    }

    /// <summary>
    /// 获取自己玩家状态
    /// </summary>
    public PlayerState GetSelfPlayerState
    {
        get
        {
            // Falls back to PlayerState.NULL when the own seat is not registered.
            if (playerSeatDic.ContainsKey(GetGameTableData.selfSeatId))
                return playerSeatDic[GetGameTableData.selfSeatId].playerState;
            else
                return PlayerState.NULL;
        }
    }

    /// <summary>
    /// 获取玩家在表面上的位置
    /// </summary>
    /// <param name="seatId"></param>
    /// <returns></returns>
    public int GetViewPos(int seatId)
    {
        RoomProxy roomProxy = (Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy);
        // In two-player erren mode the own seat is view 1 and any other seat is view 3.
        if (roomProxy.GetData.gameTypeData.modeName == "erren")
        {

            if (GetGameTableData.selfSeatId != seatId)
                return 3;
            return 1;
        }
        else
        {
            // Counts onward from the own seat; the + 4 keeps the left operand non-negative for
            // seat ids 0 to 3. With selfSeatId 2, seat 2 gives 1, seat 3 gives 2, seat 0 gives 3
            // and seat 1 gives 4.
            return (seatId - GetGameTableData.selfSeatId + 4) % 4 + 1;
        }
    }
    /// <summary>
    /// 自己所在逻辑位置--1
    /// </summary>
    public int SelfViewPos
    {
        // Matches what GetViewPos returns for selfSeatId in both modes.
        get { return 1; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public void OnReset()
    {
        // The seats are cleared first, then the table data resets in place, which also puts
        // selfSeatId back to -1.
        playerSeatDic.Clear();
        GetGameTableData.OnReset();

    }

    /// <summary>
    /// 计算牌对应方位
    /// </summary>
    /// <param name="seatId">当前休闲</param>
    /// <param name="playerId"></param>
    /// <returns></returns>
    public static int GetFlipId(int seatId, int playerId, FlipType flipType)
    {
        int flipId = -1;
        // Here playerId is the seat just before seatId, modulo 4 (for example seatId 0 with
        // playerId 3). Chi and peng get flip 2, gang gets 3, and any other flip type stays -1.
        if ((seatId + 4 - 1) % 4 == playerId)
        {
            if (flipType == FlipType.peng || flipType == FlipType.chi)
                flipId = 2;
            else if (flipType == FlipType.gang)
                flipId = 3;
        }
        else if ((seatId + 4 + 1) % 4 == playerId)
        {
            // Here playerId is the seat just after seatId, for example seatId 3 with playerId 0.
            flipId = 0;
        }
        else if (Mathf.Abs(seatId - playerId) == 2)
        {
            // The opposite seat, such as 0 and 2 or 1 and 3.
            flipId = 1;
        }
        // Any other pair, including seatId equal to playerId, is logged and returned as -1.
        if (flipId == -1)
        {
            Debug.LogError("cal flip error:" + seatId + ", " + playerId + ", " + flipType);
        }
        return flipId;
    }
    /// <summary>
    /// 麻将为0的时候，吃牌顺序
    /// </summary>
    /// <param name="mjV"></param>
    /// <param name="chiPattern"></param>
    /// <returns></returns>
    public static int GetChiFlipId(int tile, List<int> chiPattern)
    {
        // Returns the index of tile in a three-tile pattern, so tile 4 in [3, 4, 5] gives 1. A
        // pattern of any other length, or one without the tile, keeps the default 2.
        int flipId = 2;//麻将为0的时候，吃牌顺序默认为第三张牌
        if (chiPattern.Count == 3)
        {
            for (int index = 0; index < chiPattern.Count; index++)
            {
                if (chiPattern[index] == tile)
                {
                    flipId = index;
                    break;
                }
            }
        }
        return flipId;
    }


    /// <summary>
    /// Check若是2人房。2人 1 对面 3
    /// </summary>
    /// <param name="seatId"></param>
    /// <returns></returns>
    public SeatType CheakSeatType(int seatId)
    {
        // Casts the view position straight to SeatType, so the enum is read with the same
        // numbering, where 1 is the own seat.
        return (SeatType)GetViewPos(seatId);
    }



}

/// <summary>
/// 玩家数据
/// </summary>
public class PlayerData
{
    public string ip;
    public int userId;
    public string name;
    /// <summary>
    /// 海外服──pic代表的是名称字符串而已（不是头像url）
    /// </summary>
    public string pic;
    public int sex;
    /// <summary>
    /// 玩家皮肤
    /// </summary>
    public List<BagDetail> avatar;
    public long coin;
    public long tableCoin;
    public int seatId;
    /// <summary>
    /// 玩家状态
    /// 前后端约定了解析码（CHUPAI，MOPAI),防止以后扩充
    /// </summary>
    public string state;
    /// <summary>
    /// 听牌总状态
    /// </summary>
    public bool ting;
    public int play_game_count;
    public int use_win_lose_item;
    public int win_game_count;
    public int lose_game_count;
    public int win_double_count_cfg;
    public int lose_returnBack_count_cfg;
    public int win_double_count;
    public int lose_returnBack_count;
    public int lvl_id;
    public int elo_score;
    public int lvl_pt;
    public int faceItem;
    public bool trustee;

    /// <summary>
    /// Builds the key "item:" plus the first avatar entry's itemKindId and looks it up in
    /// GameConstDataMgr.avatarConfig. An empty list or a missing key gives null.
    /// </summary>
    public AvatarConfig GetAvatar
    {
        get
        {
            if (avatar != null && avatar.Count > 0)
            {
                string key = string.Format("item:{0}", avatar[0].itemKindId.ToString());
                if (GameConstDataMgr.avatarConfig.ContainsKey(key))
                {
                    return GameConstDataMgr.avatarConfig[key];
                }
            }
            return null;
        }
    }
    /// <summary>
    /// 男头像
    /// </summary>
    public bool IsAvatarBoy
    {
        get
        {
            // Treated as a boy avatar both when no config is found and when its sex is 0.
            if (GetAvatar == null || GetAvatar.sex == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public bool hide;

    public List<int> standup_tiles;

    /// <summary>
    /// 碰牌来自于那个座位。list的第0位为麻将值，后面都为相应座位ID
    /// </summary>
    public List<PengFromSeat> pengFromSeat;
    /// <summary>
    /// 别人打出的杠牌都会用到。第一位为麻将值，后面为相应座位ID
    /// </summary>
    public List<GangFromSeat> gangFromSeat;
    /// <summary>
    /// 吃牌来自于那个座位，list的第0位为麻将值，后面都为相应座位ID
    /// </summary>
    public List<ChiFromSeat> chiFromSeat;
    public List<int> hua_tiles;
    public List<int> ting_tiles;
    public List<int> drop_tiles;
    public List<int> hu_tiles;
    /// <summary>
    /// 听牌时可查听
    /// </summary>
    public List<List<int>> ting_result;
    public List<int> multiWinTiles;

    /// <summary>
    /// 换三张的牌数据
    /// </summary>
    public List<int> huanpai_change_tiles;

    public List<ResultGang> gang_tiles;
    public List<ResultPeng> peng_tiles;
    public List<ResultChi> chi_tiles;

    public int last_send_tile = -1;

    public int guo_hu_count;

    public UserDetailInfo userDetailInfo;

    public PlayerState playerState;

    public string groupId;

    //是否在桌子中
    public bool isLeave;
}

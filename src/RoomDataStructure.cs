/*
 * Plain data types for rooms. They cover game-type records with helpers that classify roomType
 * strings against the GameRoomType constants, and the seat location that RoomData tracks. They
 * also hold constant label and sprite names for the room tiers.
 */
using System;
using UnityEngine;
public class RoomMoreData
{
    public string ImageName;
    public bool isLabel;
    public bool isZeZhao;
    public string playMode;
    public bool is2v2;
}
public class RoomTypeIdData
{
    public string playMode;
    public int minRoomTypeId;
    public int maxRoomTypeId;
}
public class GameTypeData
{
    public string modeName;
    public int gameId;
    public string chinaName;
    public int MJTotalCount;
    //使用此方法获取播放json的名称
    /// <summary>
    /// 获取播放json的名称
    /// </summary>
    /// <returns></returns>
    public string GetGameType()
    {
        // Coin, free and empty room types use the bare mode name. Any other type combines the mode
        // name and room type into one path string.
        if (roomType.Equals(GameRoomType.CoinRoom) ||
               roomType.Equals(GameRoomType.FreeRoom) ||
               System.String.IsNullOrEmpty(roomType))
        {
            return modeName;
        }
        return StringUtils.GetPathString(modeName, roomType);
    }

    public bool isQuickFastType()
    {
        // An empty roomType counts as quick, so a new GameTypeData with its default empty string
        // qualifies.
        if (roomType.Equals(GameRoomType.CoinRoom) || System.String.IsNullOrEmpty(roomType))
        {
            return true;
        }

        return false;
    }

    public bool is2v2Type()
    {
        if (roomType.Equals(GameRoomType.TwoVsTwoRoom))
        {
            return true;
        }
        return false;
    }
        public bool isFriendType()
    {
        if (roomType.Equals(GameRoomType.FriendRoom))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Starts as an empty string rather than null, which is what the checks above compare against.
    /// </summary>
    public string roomType=string.Empty;
}

public class GameRoomType
{
    /// <summary>
    /// Both hall game id fields hold 9999.
    /// </summary>
    public static int HallGameId = 9999;
    public static string TwoVsTwoRoom = "2v2_room";
    public static int TwoVsTwoHallGameId = 9999;
    public static string CoinRoom  = "quick_room";  //房间类型引用的键值
    public static string FriendRoom = "friend_room";  //房间类型引用的键值
    public static string FreeRoom = "free_room";
}
/// <summary>
/// RoomData uses -1 in every field to mean the player has no location.
/// </summary>
public class LocData
{
    public int gameId;
    public long roomId;
    public long tableId;
    public int seatId;
}

//房间资源名
public class RoomResName
{
    /// <summary>
    /// The six tier labels match the ones RoomData.RoomID2Name returns.
    /// </summary>
    public const string xinShou = "新手场";
    public const string pingMin = "平民场";
    public const string xiaoKang = "小康场";
    public const string tuHao = "土豪场";
    public const string fuShang = "富商场";
    public const string zunJue = "尊爵场";

    public const string chuJi = "初级场";
    public const string zhongJi = "中级场";
    public const string gaoJi = "高级场";


    public const string caiNiaoBg = "NewRoomsUI_46";
    public const string pingMinBg = "NewRoomsUI_35";
    public const string xiaoKangBg = "NewRoomsUI_43";
    public const string tuHaoBg = "NewRoomsUI_23";
    public const string fuShangBg = "NewRoomsUI_44";
    public const string zunJueBg = "NewRoomsUI_14";
    public const string initial2v2Bg = "Xueliu2v2_changci1";
    public const string middle2v2Bg = "Xueliu2v2_changci2";
    public const string Advanced2v2Bg = "Xueliu2v2_changci3";
}

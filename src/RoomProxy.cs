/*
 * Registers a RoomData as the proxy's data and forwards location, game-type and recommendation
 * updates to it. It sends a notification when the hall recommendation changes, and it sums online
 * counts per game mode.
 */
using UnityEngine;

public class RoomProxy : ProxyEx<LitJson.JsonData, JsonConfigReader, JsonConfigParser>
{
	public static string NAME = "RoomProxy";

    public RoomProxy()
    {
        ProxyName = typeof(RoomProxy).Name;
        Data = new RoomData();
	}

	public RoomData GetData
	{
        get { return Data as RoomData; }
    }

	public void UpdateLoc(int gameId,long tableId,int seatId,long roomId){
		GetData.UpdateLoc (gameId, tableId, seatId, roomId);
	}

	public void UpdateGameType(long roomId){
        // This always passes the default divisor. Ids beginning with 207 or 216 still switch to
        // the larger divisor inside GetRoomNameById.
        GetData.UpdateGameType (roomId);
	}

    //大厅推荐房间
    public void UpdateHallRecomRoom(RoomItem room)
    {
        GetData.hallRecommendRoom = room;
        // The notification follows the assignment, so listeners read the new room.
        SendNotification("RefreshHallRecomRoom");
    }
	public void ClearLoc()
	{
		GetData.ClearLoc ();
	}

    public int GetOnlineRoomSumNum(string gameMode)
    {
        int onlineSum = 0;
        int number = 0;

        // Sums at most the first six table counts in the dictionary's enumeration order. An
        // unknown mode gives 0.
        if (GetData.roomOnLineDic.ContainsKey(gameMode))
        {
            //必须有序取值
            foreach (var tableV in GetData.roomOnLineDic[gameMode].Values)
            {
                onlineSum += tableV;
                number++;
                if (number == 6)
                {
                    break;
                }
            }
        }
        return onlineSum;
    }

}

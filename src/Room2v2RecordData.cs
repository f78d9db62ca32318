/*
 * Holds 2v2 play records grouped per play mode, each group a list of per-player rows.
 */
using System.Collections.Generic;

public class Room2v2RecordData
{
	public Dictionary<int, List<Room2v2RecordItem>> gameModeRecordDic;
}

public class Room2v2RecordItem
{
	public string userName;
	public long uid;
	public string pUrl;
	public long score;
	public long coins;
	public string modeName;
	public int seatID;
}

/*
 * Holds the client's view of a 2v2 group: its id, its members, a recommended room for switching
 * and a charge flag. Reset returns it to an empty state.
 */
using System.Collections.Generic;
using UnityEngine;

public class Room2v2GroupData
{
    public bool isEnterGameCharge;

    public List<Room2v2GroupUserData> userList;

    private string mGroupId = string.Empty;

    /// <summary>
    /// 换房推荐的房间ID
    /// </summary>
    public long RecommandRoomId;

    public string groupID
    {
        get
        {
            return mGroupId;
        }

        set
        {
            mGroupId = value;
        }
    }
    
    /// <summary>
    /// Linear search that returns the first member with that userId, or null when none matches or
    /// the list is null.
    /// </summary>
    public Room2v2GroupUserData getDataFromUid(long uid)
    {
        Room2v2GroupUserData data = null;
        if(userList!=null)
        {
            for(int i=0;i<userList.Count;i++)
            {
                if(userList[i].userId == uid)
                {
                    data = userList[i];
                    break;
                }
            }
        }
        return data;
    }

    public void Reset()
    {
        isEnterGameCharge = false;
        groupID = string.Empty;
        // Reset uses -1 for no recommended room, while a freshly constructed instance starts at 0;
        // the list object is kept and only cleared.
        RecommandRoomId = -1;
        if (userList != null)
        {
            userList.Clear();
        }
    }
}

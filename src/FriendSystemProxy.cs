/*
 * Keeps the friend lists in FriendSystemData and edits them in place by userId. Entries in the
 * recent-game list and the apply list are removed or replaced, and a refresh notification carrying
 * the list follows. Entries in the current friend channel list are added, replaced or removed
 * without any notification. Each search stops at the first entry with a matching userId. When the
 * recent or apply list is null, those methods return without notifying, while the channel methods
 * read CurFriendChannelDatas with no null check.
 */
using System.Collections.Generic;
using LitJson;

public class FriendSystemProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "FriendSystemProxy";

    public FriendSystemProxy() : base()
    {
        ProxyName = typeof(FriendSystemProxy).Name;
        Data = new FriendSystemData();
    }

    public FriendSystemData GetData { get { return Data as FriendSystemData; } }

    /// <summary>
    /// 主动拉取好友对局数据失败，说明已经没有，先从本地vo里干掉，再接口拉取后再会刷新进来
    /// </summary>
    public void DeleteAndRefreshGameRecentlyUser(FriendInfoData data)
    {
        if (GetData.GameRecentlyUserList == null)
        {
            return;
        }
        for (int i = 0; i < GetData.GameRecentlyUserList.Count; i++)
        {
            if (data.userId == GetData.GameRecentlyUserList[i].userId)
            {
                // The break right after the removal stops the loop from going on over the shifted
                // indices.
                GetData.GameRecentlyUserList.Remove(GetData.GameRecentlyUserList[i]);
                break;
            }
        }
        // Sent even when no entry matched, in which case the list is unchanged.
        SendNotification("RefreshGameRecentlyList", GetData.GameRecentlyUserList);
    }
    /// <summary>
    /// 同意或拒绝后干掉请求列表中的玩家信息（总之申请过期了服务器可能没通知）
    /// </summary>
    public void DeleteAndRefreshApplyFriendListUser(FriendInfoData data)
    {
        if (GetData.ApplyFriendList == null)
        {
            return;
        }
        for (int i = 0; i < GetData.ApplyFriendList.Count; i++)
        {
            if (data.userId == GetData.ApplyFriendList[i].userId)
            {
                GetData.ApplyFriendList.Remove(GetData.ApplyFriendList[i]);
                break;
            }
        }
        // As with the recent list, this is sent whether or not an entry was removed.
        SendNotification("RefreshApplyFriendsList", GetData.ApplyFriendList);
    }
    /// <summary>
    /// 主动拉取好友对局数据成功，替换当前的记录
    /// </summary>
    public void ResetRefreshGameRecentlyUser(FriendInfoData data)
    {
        if (GetData.GameRecentlyUserList == null)
        {
            return;
        }
        for (int i = 0; i < GetData.GameRecentlyUserList.Count; i++)
        {
            if (data.userId == GetData.GameRecentlyUserList[i].userId)
            {
                // The new data goes in at the same index, so the list keeps its order; if no
                // userId matches, data is not added.
                GetData.GameRecentlyUserList[i] = data;
                break;
            }
        }
        SendNotification("RefreshGameRecentlyList", GetData.GameRecentlyUserList);
    }

    //==========================切换当前好友到频道=====================
    public void AddFriendChannel(FriendChannelData data)
    {
        bool hasInChannel = false;
        int fID = -1;
        for (int i = 0; i < GetData.CurFriendChannelDatas.Count; i++)
        {
            if (data.userId == GetData.CurFriendChannelDatas[i].userId)
            {
                hasInChannel = true;
                fID = i;
                break;
            }
        }
        // hasInChannel and fID are always set together, so this acts as an upsert: replace the
        // entry at the found index, or else append to the end.
        if (hasInChannel && fID != -1)
        {
            GetData.CurFriendChannelDatas[fID] = data;
        }
        else
        {
            GetData.CurFriendChannelDatas.Add(data);
        }
        
    }

    //==========================退出指定的好友频道==================
    public void ClearFriendChannel(FriendChannelData data,bool isClearAll = false)
    {
        if (!isClearAll)
        {
            for (int i = 0; i < GetData.CurFriendChannelDatas.Count; i++)
            {
                if (data.userId == GetData.CurFriendChannelDatas[i].userId)
                {
                    GetData.CurFriendChannelDatas.Remove(GetData.CurFriendChannelDatas[i]);
                    break;
                }
            }
        }
        else {
            // When isClearAll is true, data is never read, so it may be null; when false,
            // data.userId is read.
            GetData.CurFriendChannelDatas.Clear();
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }
    public override void OnRemove()
    {
        base.OnRemove();
    }

}

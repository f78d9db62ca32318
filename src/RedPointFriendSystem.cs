/*
 * Shows or hides every leaf of the friend red point tree together, based on whether the friend
 * application list is non-empty. A query for that list is sent when the system is created.
 */
using UnityEngine;
using LGui;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using PureMVC.Interfaces;
/// <summary>
/// 好友系统
/// </summary>
public class RedPointFriendSystem : RedPointSystemBase
{
    public const string Name = "RedPointFriendSystem ";

    public RedPointFriendSystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        observeEventList.Add("RefreshApplyFriendsList");
    }

    public override void RequestServerMsg()
    {
        base.RequestServerMsg();
        facade.SendNotification("SendQueryFriendInfo", "apply_interface_query");
    }

    public override void ReceiveSeverMsg(INotification data)
    {
        string noteName = data.Name;
        switch (noteName)
        {
            case "RefreshApplyFriendsList":
                // A null body or an empty list hides all leaves.
                bool isShowRedPoint = false;
                List<FriendInfoData> friendInfoDatas= data.Body as List<FriendInfoData>;
                if (friendInfoDatas != null)
                {
                    if (friendInfoDatas.Count>0)
                    {
                        isShowRedPoint = true;
                    }
                }

                // Leaf names come from the config tree, so every configured leaf shares the one
                // state.
                for (int i = 0; i < leafNodeName.Count; i++)
                {
                    SetNodeState(leafNodeName[i], isShowRedPoint);
                }
                break;
            default:
                break;
        }
    }
}

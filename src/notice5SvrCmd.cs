/*
 * Handles server notice pushes. It stores marqueeId whenever present, then branches on action. A
 * "marquee" action queues each content string as a marquee message, and turns each groupChannel
 * entry into a WorldChatData that is appended to chatDatas and queued. Both kinds are dropped
 * while the Login scene is current. A "personal_msg" with msgInfo is handled only in the Hall
 * scene. There it builds a FriendChannelData from whichever fields are present, caches it through
 * FriendSystemProxy and opens UIFriendInvitePanel while cached friend messages exist.
 */
using System;
using LitJson;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

public class notice5SvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
	
	    JsonResponse jsonResponse = (JsonResponse)notification.Body;
	    JsonData result = jsonResponse.data["result"];
        GameDataProxy proxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        // Updated before the action is checked, so it is stored for any action or none.
        if(result["marqueeId"] != null)
        {
            proxy.GetData.vMarqueeId = result["marqueeId"].ToLong();
        }
        if (result["action"]  != null)
        {
            if (result["action"].ToString().Equals("marquee"))
            {
                // The scene test sits inside the loop; on the Login scene every item is skipped,
                // and none is kept for later.
                for (var i = 0; i < result["content"].Count; i++)
                {
                    if (SceneMgr.Instance.CurrentSceneName != SceneName.Login)
                    {
                        SendNotification("EnQueuePaoMaDengMsg", result["content"][i]["content"].ToString());
                    }
                }
                // 处理俱乐部频道的消息
                if (result["groupChannel"] != null)
                {
                    for (var i = 0; i < result["groupChannel"].Count; i++)
                    {
                        if (SceneMgr.Instance.CurrentSceneName != SceneName.Login)
                        {
                            // Group fields here are read without presence checks, unlike the
                            // personal message branch below. Each entry is tagged with channel
                            // type 4 and stamped with the local receive time.
                            WorldChatData chatData = new WorldChatData();
                            chatData.uid = result["groupChannel"][i]["userId"].ToInt32();
                            chatData.userName = result["groupChannel"][i]["nick"].ToString();
                            chatData.sex = result["groupChannel"][i]["sex"].ToInt32();
                            chatData.purl = result["groupChannel"][i]["purl"].ToString();
                            chatData.channelType = 4;
                            chatData.content = result["groupChannel"][i]["content"].ToString();
                            chatData.id = result["groupChannel"][i]["id"].ToInt32();
                            chatData.receiveTime = DateTime.Now;
                            chatData.groupId = result["groupChannel"][i]["extInfo"]["groupId"].ToString();
                            // The message is both kept in chatDatas and sent for display, so the
                            // stored list grows with every group message received outside Login.
                            proxy.GetData.chatDatas.Add(chatData);
                            SendNotification("EnQueueGroupChannelMsg", chatData);
                        }
                    }
                }
            }
            else if (result["action"].ToString().Equals("personal_msg") && result["msgInfo"] != null)
            {
                // The proxy is fetched before the scene test but used only in the Hall scene.
                FriendSystemProxy friendSystemProxy = Facade.RetrieveProxy(FriendSystemProxy.NAME) as FriendSystemProxy;
                if (SceneMgr.Instance.CurrentSceneName == SceneName.Hall)
                {
                    FriendChannelData channelData = new FriendChannelData();
                    var info = result["msgInfo"];
                    // Each field is copied only when present; missing ones keep the
                    // FriendChannelData defaults.
                    if (info["userId"] != null)
                    {
                        channelData.userId = info["userId"].ToInt32();
                    }
                    if (info["nick"] != null)
                    {
                        channelData.name = info["nick"].ToString();
                    }
                    if (info["purl"] != null)
                    {
                        channelData.pic = info["purl"].ToString();
                    }
                    if (info["sex"] != null)
                    {
                        channelData.sex = info["sex"].ToInt32();
                    }
                    if (info["content"] != null)
                    {
                        channelData.content = info["content"].ToString();
                    }
                    if (info["extInfo"] != null)
                    {
                        // The ext info object is created only when the message carries extInfo,
                        // and each of its three fields is again copied only when present.
                        channelData.extInfo = new FreindChannelExtInfo();
                        if(info["extInfo"]["groupId"] != null)
                            channelData.extInfo.groupId = info["extInfo"]["groupId"].ToString();
                        if(info["extInfo"]["roomType"] != null)
                            channelData.extInfo.roomType = info["extInfo"]["roomType"].ToString();
                        if(info["extInfo"]["gameMode"] != null)
                            channelData.extInfo.gameMode = info["extInfo"]["gameMode"].ToString();
                    }

                    // Without the friend proxy or its data, the built message is discarded.
                    if (friendSystemProxy != null && friendSystemProxy.GetData != null)
                    {
                        // 消息缓存
                        friendSystemProxy.AddFriendChannel(channelData);
                        // 弹出弹框
                        if(friendSystemProxy.GetData.CurFriendChannelDatas.Count >0)
                        {
                            // Runs whenever the cached list is non-empty after the add, which
                            // includes the message just added if AddFriendChannel keeps it.
                            ApplicationFacade.Instance.CreateUIHandle("UIFriendInvitePanel");
                        }
                    }
                }
            }
        }
    }
}

/*
 * Handles friend-system server replies: Execute takes the result node from the JsonResponse body,
 * dispatches on its action string, and each handler parses the reply into FriendInfoObj and
 * FriendInfoData objects. Outcomes go out as PureMVC notifications that refresh views or request
 * re-queries, or as tip panels for known error codes. The recently-played and apply lists are also
 * stored in the proxy's FriendSystemData, replacing the previous list objects. An unmatched action
 * or code does nothing.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class FriendSystemSvrCmd : SimpleCommand
{
    /// <summary>
    /// Both fields are reassigned at the start of every Execute and read by the list parsers, so
    /// those parsers rely on Execute having run first.
    /// </summary>
    private FriendSystemProxy friendSystemProxy;
    private FriendSystemData friendSystemData;
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        friendSystemProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<FriendSystemProxy>();
        if (friendSystemProxy == null)
        {
            Debug.LogError("FriendSystemProxy == null");
            return;
        }
        friendSystemData = friendSystemProxy.GetData;
        if (friendSystemData == null)
        {
            Debug.LogError("friendSystemData == null");
            return;
        }
        // The body must be a JsonResponse whose data holds a result node; any other body type
        // makes this cast throw.
        JsonData result = ((JsonResponse)notification.Body).data["result"];
        // Actions other than the eight listed below fall through with no effect.
        if (result["action"] != null)
        {
            if (result["action"].ToString() == "query")
            {
                ParseQueryFriendList(result);
            }
            else if (result["action"].ToString() == "delete")
            {
                HandleDeleteFriendRsp(result);
            }
            else if (result["action"].ToString() == "apply")
            {
                HandleAddFriend(result);
            }
            else if (result["action"].ToString() == "agree_apply")
            {
                HandleAgreeApplyFriend(result);
            }
            else if (result["action"].ToString() == "refuse_apply")
            {
                HandleRefuseApplyFriend(result);
            }
            else if (result["action"].ToString() == "search_user")
            {
                HandleSearchFriend(result);
            }
            else if (result["action"].ToString() == "add_interface_query")
            {
                ParseQueryGameRecentlyList(result);
            }
            else if (result["action"].ToString() == "apply_interface_query")
            {
                ParseQueryApplyFriendList(result);
            }
        }
    }


    private void ParseQueryFriendList(JsonData result)
    {
        // The friend list is only forwarded to the view, not stored in FriendSystemData; a reply
        // without friend_list sends nothing.
        List<FriendInfoData> friendInfoDatas = ParseFriendList(result, "friend_list");
        if (friendInfoDatas != null)
        {
            SendNotification("RefreshQueryFriendList", friendInfoDatas);
        }
    }

    //删除好友后台返回
    private void HandleDeleteFriendRsp(JsonData result)
    {
        FriendInfoObj infoData = ParseInfoObj(result);
        // Codes 0 and -2 both re-request the whole list with action query, so the shown list is
        // rebuilt from the server rather than edited locally; any other code produces nothing.
        if (infoData != null)
        {
            //成功
            if (infoData.code == 0)
            {
                //刷新好友列表
                SendNotification("SendQueryFriendInfo", "query");
            }
            else if (infoData.code == -2)
            {
                //不是好友
                SendNotification("SendQueryFriendInfo", "query");
            }
        }
    }

    //添加好友
    private void HandleAddFriend(JsonData result)
    {
        FriendInfoObj friendInfo = ParseInfoObj(result);
        if (friendInfo != null)
        {
            // Only code 0 carries data; -8, -3, -5 and -4 each just show a 1.5 second tip that
            // replaces whatever is open on the same layer, and any other code shows nothing.
            if (friendInfo.code == 0)
            {
                //发送添加好友成功
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "发送申请成功",
                }, UIManager.UIOpenAction.DestorySameLayer);
                //在申请好友列表刷新玩家已申请
                if (result["apply_user_data"] != null)
                {
                    FriendInfoData info = ParseOneJsonItem(result["apply_user_data"]);
                    if (info != null)
                    {
                        // Forced to 1 whatever the server sent, so receivers of
                        // NotifyApplyAddFriendSuccess always see this user as applied.
                        info.isApply = 1;
                        SendNotification("NotifyApplyAddFriendSuccess", info);
                    }
                }
            }
            else if (friendInfo.code == -8)
            {
                //好友人数达到上限
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "好友人数已达到上限",
                }, UIManager.UIOpenAction.DestorySameLayer);
            }
            else if (friendInfo.code == -3)
            {
                //对方好友人数达到上限
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "该玩家好友列表已满",
                }, UIManager.UIOpenAction.DestorySameLayer);
            }
            else if (friendInfo.code == -5)
            {
                //重复发送申请
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "已向该玩家发送过好友申请",
                }, UIManager.UIOpenAction.DestorySameLayer);
            }
            else if (friendInfo.code == -4)
            {
                //已经是好友
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "用户已经是好友",
                }, UIManager.UIOpenAction.DestorySameLayer);
            }
        }
    }

    //同意好友申请
    private void HandleAgreeApplyFriend(JsonData result)
    {
        FriendInfoObj infoData = ParseInfoObj(result);
        if (infoData != null)
        {
            // Codes 0 and -10 both mark the lists for a refresh; -8 and -3 only show tips, and
            // other codes do neither.
            bool refresQueryList = false;
            if (infoData.code == 0)
            {
                refresQueryList = true;
            }
            else if (infoData.code == -8)
            {
                //当前好友人数达到上限
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "当前好友已达到人数上限，无法继续添加好友",
                }, UIManager.UIOpenAction.DestorySameLayer);
            }
            else if (infoData.code == -3)
            {
                //对方好友人数达到上限
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "目标玩家好友已达到人数上限，无法添加为好友",
                }, UIManager.UIOpenAction.DestorySameLayer);
            }
            else if (infoData.code == -10)
            {
                refresQueryList = true;
            }

            // Runs for every code, so the stored apply list follows the friend_apply_list in this
            // same reply; a reply without that key leaves the stored list and the view unchanged.
            ParseQueryApplyFriendList(result);
            if (result["operateAll"] != null)
            {
                int operateAll = result["operateAll"].ToInt32();
            }

            //刷新好友列表
            if (refresQueryList)
            {
                // Two separate requests: the friend list, and the list whose action
                // add_interface_query Execute routes to ParseQueryGameRecentlyList. They are sent
                // only after the apply list has been updated above.
                SendNotification("SendQueryFriendInfo", "query");
                SendNotification("SendQueryFriendInfo", "add_interface_query");
            }
        }
    }

    //拒绝好友申请
    private void HandleRefuseApplyFriend(JsonData result)
    {
        FriendInfoObj infoData = ParseInfoObj(result);
        if (infoData != null)
        {
            // True only when the field equals 1; any other value, or no field, counts as a single
            // refusal.
            bool operateAll = false;
            if (result["operateAll"] != null)
            {
                operateAll = result["operateAll"].ToInt32() == 1;
            }

            // A successful single refusal shows no tip; only a successful refuse-all does.
            if (infoData.code == 0)
            {
                //拒绝成功
                if (operateAll)
                {
                    //全部拒绝成功
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                    {
                        isStopEvent = false,
                        timer = 1.5f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                        text = "已拒绝所有好友申请",
                    }, UIManager.UIOpenAction.DestorySameLayer);
                }
            }
            //刷新数据，已读处理
            ParseQueryApplyFriendList(result);
        }
    }

    //搜索好友
    private void HandleSearchFriend(JsonData result)
    {
        FriendInfoObj infoData = ParseInfoObj(result);
        if (infoData != null)
        {
            // A success without user_info sends nothing; -1 shows the not-found tip and other
            // codes nothing.
            if (infoData.code == 0)
            {
                if (result["user_info"] != null)
                {
                    JsonData node = result["user_info"];
                    FriendInfoData findResult = ParseOneJsonItem(node);
                    SendNotification("ShowSearchFriendView", findResult);
                }
            }
            else if (infoData.code == -1)
            {
                //未查询到指定数据
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "未搜索到指定玩家",
                }, UIManager.UIOpenAction.DestorySameLayer);
            }
        }
    }

    private void ParseQueryGameRecentlyList(JsonData result)
    {
        // Clear empties the old list object before the reference is replaced, so any holder of the
        // list from an earlier RefreshGameRecentlyList notification now sees it empty. The new
        // list object is both stored and sent; a reply without game_recently_list keeps the old
        // one.
        List<FriendInfoData> friendInfoDatas = ParseFriendList(result, "game_recently_list");
        if (friendInfoDatas != null)
        {
            if (friendSystemData.GameRecentlyUserList != null)
            {
                friendSystemData.GameRecentlyUserList.Clear();
            }
            friendSystemData.GameRecentlyUserList = friendInfoDatas;
            SendNotification("RefreshGameRecentlyList", friendInfoDatas);
        }
    }

    private void ParseQueryApplyFriendList(JsonData result)
    {
        // Same replace-and-notify pattern for the apply list. It is reached from Execute and from
        // the agree and refuse handlers, so whichever reply lacks friend_apply_list leaves the
        // stored list and view untouched.
        List<FriendInfoData> friendInfoDatas = ParseFriendList(result, "friend_apply_list");
        if (friendInfoDatas != null)
        {
            if (friendSystemData.ApplyFriendList != null)
            {
                friendSystemData.ApplyFriendList.Clear();
            }
            friendSystemData.ApplyFriendList = friendInfoDatas;
            SendNotification("RefreshApplyFriendsList", friendInfoDatas);
        }
    }

    private FriendInfoObj ParseInfoObj(JsonData reqResult)
    {
        // Never returns null; a missing code keeps -100000 and a missing reason stays null.
        FriendInfoObj friendInfoObj = new FriendInfoObj();
        if (reqResult["code"] != null)
        {
            friendInfoObj.code = reqResult["code"].ToInt32();
        }
        if (reqResult["reason"] != null)
        {
            friendInfoObj.reason = reqResult["reason"].ToString();
        }
        return friendInfoObj;
    }

    //查询好友列表
    private List<FriendInfoData> ParseFriendList(JsonData result, string findKey)
    {
        // Returns null when findKey is absent, which every caller treats as keep the current data;
        // an empty array yields an empty list, which callers store and send, emptying the view.
        // Items keep server order.
        List<FriendInfoData> friendInfoDatas = null;
        if (result[findKey] != null)
        {
            JsonData friendList = result[findKey];
            friendInfoDatas = new List<FriendInfoData>();
            for (int i = 0; i < friendList.Count; i++)
            {
                FriendInfoData findResult = ParseOneJsonItem(friendList[i]);
                friendInfoDatas.Add(findResult);
            }
        }
        return friendInfoDatas;
    }

    private FriendInfoData ParseOneJsonItem(JsonData findResult)
    {
        // Copies a field only when its node is non-null, so absent fields keep FriendInfoData
        // defaults: status -1, other ints 0, strings null. The server key purl fills pic. A null
        // input returns null.
        if (findResult == null)
        {
            return null;
        }
        FriendInfoData data = new FriendInfoData();
        if (findResult["userId"] != null)
        {
            data.userId = findResult["userId"].ToInt32();
        }
        if (findResult["purl"] != null)
        {
            data.pic = findResult["purl"].ToString();
        }
        if (findResult["name"] != null)
        {
            data.name = findResult["name"].ToString();
        }
        if (findResult["status"] != null)
        {
            data.status = findResult["status"].ToInt32();
        }
        if (findResult["wxLogin"] != null)
        {
            data.wxLogin = findResult["wxLogin"].ToInt32();
        }
        if (findResult["friendType"] != null)
        {
            data.friendType = findResult["friendType"].ToInt32();
        }
        if (findResult["openId"] != null)
        {
            data.openId = findResult["openId"].ToString();
        }
        if (findResult["isApply"] != null)
        {
            data.isApply = findResult["isApply"].ToInt32();
        }
        return data;
    }
}

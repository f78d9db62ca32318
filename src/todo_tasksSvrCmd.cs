/*
 * Processes a server list of pending tasks, dispatching each one by its "action" string to a
 * handler that shows a panel, starts a purchase flow or moves the player into a game. Handlers
 * consult the room and game table proxies to decide what to show and when. For example, the daily
 * gift panel waits three seconds during play and is not shown on the round-result screen. Several
 * callbacks read the room proxy only when the player clicks, so they act on its state at that
 * moment. JumpToGame is shared by the room-limit and coin-purchase paths and picks its route from
 * the current scene and whether the room is 2v2.
 */
using UnityEngine;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

public class todo_tasksSvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonResponse response = (JsonResponse)notification.Body;

        JsonData result = response.data["result"];

        JsonData tasks = result["tasks"];
        // Tasks run in array order. An action matching none of the six names is ignored, and
        // "pop_tip" is routed to ShowStopServerTips.
        for (int i = 0; i < tasks.Count; i++)
        {
            var item = tasks[i];
            if (item["action"].ToString() == "daily_free_give")
            {
                dailyFreeGiveAction(item["params"]);
            }
            else if (item["action"].ToString() == "pop_info_wnd")
            {
                popInfoWndAction(item["params"]);
            }
            else if (item["action"].ToString() == "add_chip_win_more")
            {
                addChipWinMoreAction(item["params"]);
            }
            else if(item["action"].ToString() == "pop_black_tip")
            {
                ShowStopServerBlackTips(item["params"]);
            }
            else if (item["action"].ToString() == "enter_game")
            {
                EnterGameAction(item["params"]);
            }
            else if (item["action"].ToString() == "pop_tip")
            {
                ShowStopServerTips(item["params"]);
            }
        }
    }

    /// <summary>
    /// 每日免费赠送
    /// </summary>
    private void dailyFreeGiveAction(JsonData param)
    {
        // All three counts are read up front, before any decision about whether the panel is
        // shown.
        DailyFreeGiveData showData = new DailyFreeGiveData();
        showData.maxCount = param["dailyFreeGiveMaxCount"].ToInt32();
        showData.leftCount = param["dailyFreeGiveCountLeft"].ToInt32();
        showData.giveAmount = param["dailyFreeGiveAmount"].ToInt32();

        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;

        // The outer action is built and invoked at once. showWin is kept separate so it can run
        // immediately or later from the timer.
        new Action(delegate ()
        {
            Action showWin = new Action(() =>
            {
                EnterTableManager.SelectRoomData enterData = null;//展示进入的游戏, null不显示进入游戏
                if (roomProxy != null)
                {
                    enterData = new EnterTableManager.SelectRoomData()
                    {
                        selectRoomId = roomProxy.GetData.selectRoomId,
                        modeName = roomProxy.GetData.gameTypeData.modeName,                        
                    };
                }


                // Yes asks the server to receive the gift. No leaves the table: during play it
                // sends ChargedQuit, and in any state other than the round-result screen it
                // returns to the hall room list. With no game table proxy, No does nothing.
                ApplicationFacade.Instance.CreateUIHandle("UIDailyGivePanel", new FreeGiveTipsData()
                {
                    isEnterGame = true,
                    enterGameSelectRoom = enterData,
                    dailyFreeGiveData = showData,
                    yesCallBack = () =>
                    {
                        SendNotification("SendDailyFreeGive", "recieve");
                    },
                    noCallBack = () =>
                    {
                        GameTableProxy gameProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
                        if (gameProxy != null)
                        {
                            var gameData = gameProxy.GetGameTableData;
                            if (gameData.tableState == TableState.Playing)
                            {
                                //游戏结算界面先不做处理
                                ApplicationFacade.Instance.SendNotification("ChargedQuit");
                            }
                            else if (gameData.tableState != TableState.RoundResultInterface)
                            {
                                ApplicationFacade.Instance.SendNotification("TransferToHallRoom", RoomUI.RoomType.RoomRight);
                            }
                        }
                    }
                }, UIManager.UIOpenAction.DestorySameLayer);
            });

            // Table state decides timing. On the round-result screen the panel is not shown at
            // all, and during play showWin is registered on a 3.0 second timer. In any other
            // state, or with no game table proxy, the panel shows at once.
            GameTableProxy gameProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
            if (gameProxy != null)
            {
                GameTableData gameData = gameProxy.Data as GameTableData;
                if (gameData.tableState == TableState.RoundResultInterface)
                {
                    return;
                }
                else if (gameData.tableState == TableState.Playing)
                {
                    Timer.Register(3.0f, showWin);
                }
                else
                {
                    showWin();
                }
            }
            else
            {
                showWin();
            }

        })();
    }

    /// <summary>
    /// 展示弹窗
    /// </summary>
    private void popInfoWndAction(JsonData para)
    {
        // Only a "quick_start" sub action is handled; any other sub action shows nothing.
        if (para["sub_action"]["action"].ToString() == "quick_start")
        {
            RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;

            var wParam = para["sub_action"]["params"];
            // The room id is read once, from "roomId" or "roomid", whichever key is present.
            long roomId = wParam["roomId"] != null ? wParam["roomId"].ToLong() : wParam["roomid"].ToLong();
            // selectRoomId and the game type are updated before the panel opens. The Yes callback
            // reads the proxy when clicked, so it jumps to this room with its mode and 2v2 flag
            // unless the proxy changes in between.
            roomProxy.GetData.selectRoomId = roomId;
            var type = roomProxy.GetData.gameTypeData.modeName;
            roomProxy.UpdateGameType(roomId);
            var name = RoomData.RoomID2Name(roomId);
            ApplicationFacade.Instance.CreateUIHandle("UIRoomLimitPanel", new ShowTipsData()
            {
                text = ("你拥有的游戏币已经超过房间上限，可前往 " + name + " 体验更爽快对局。"),
                yesCallBack = new Action(() =>
                {
                    JumpToGame(roomProxy.GetData.selectRoomId, roomProxy.GetData.gameTypeData.modeName, roomProxy.GetData.Is2v2RoomType());
                }),
                noCallBack = new Action(() =>
                {
                    // No leaves for the hall room list only from the game scene; elsewhere it
                    // sends nothing.
                    if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
                    {
                        ApplicationFacade.Instance.SendNotification("TransferToHallRoom", RoomUI.RoomType.RoomRight);
                    }
                })
            }, UIManager.UIOpenAction.DestorySameLayer);
        }
    }

    /// <summary>
    /// 进入更大的房间
    /// </summary>
    private void addChipWinMoreAction(JsonData para)
    {
        var des = para["des"].ToString();
        var needDiamond = para["needDiamond"].ToLong();
        var productId = para["productId"].ToString();
        var proid = para["productId"].ToString();

        // Without a matching shop item, the purchase is skipped and the player goes to the
        // currently selected room. Otherwise the loading view is hidden and the whole params
        // object goes to ChargeCommand with the "ShowAddMoreCoin" type.
        if (!GameConstDataMgr.shopItem.ContainsKey(proid))
        {
            RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
            JumpToGame(roomProxy.GetData.selectRoomId, roomProxy.GetData.gameTypeData.modeName);
            return;
        }

        SendNotification("HideLoading", null);
        SendNotification("ChargeCommand", para, "ShowAddMoreCoin");

    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    private void EnterGameAction(JsonData para)
    {
        JsonData enter_param = para["enter_param"];
        JsonData pluginParams = enter_param["pluginParams"];
        // gameId comes from the task params, while the route comes from enter_param's type. A type
        // other than "game" or "quickstart" does nothing.
        int gameId= para["gameId"].ToInt32();

        if(enter_param["type"].ToString()== "game")
        {
            // A "game" entry joins a friend table by ftId with play mode "friendtable"; without an
            // ftId, only an error is logged.
            if (pluginParams["ftId"] != null)
            {
                string ftId = pluginParams["ftId"].ToString();
                string gameType = pluginParams["gameType"].ToString();
                FriendRoomRequestData friendRoomReData = new FriendRoomRequestData();
                friendRoomReData.action = "join_custom_table";
                friendRoomReData.gameId = gameId;
                friendRoomReData.ftId = ftId;
                friendRoomReData.playMode = "friendtable";
                ApplicationFacade.Instance.SendNotification("SendFriendRoomRequest", friendRoomReData);
            }
            else
            {
                UnityEngine.Debug.LogError("ftId is null");
            }
        }
        else if(enter_param["type"].ToString() == "quickstart")
        {
            //{"type":"quickstart","name":"roomIn","pluginParams":{"roomId":91000,"tableId":9108701}}
            long roomId = pluginParams["roomId"].ToLong();
            long tableId = pluginParams["tableId"].ToLong();
            // A quickstart entry enters by room id alone.
            MonoSingleton<EnterTableManager>.Instance.EnterTableByRoomId(roomId);

        }

    }

    /// <summary>
    /// 弹窗提示
    /// </summary>
    private void PopTipAction(JsonData para)
    {
        var mes = para["text"].ToString();

        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy.GetData.gameTypeData != null && roomProxy.GetData.gameTypeData.isFriendType())
        {
            LoadingTipsData showData = new LoadingTipsData()
            {
                loadingImageName = "Commond_UI1_53",
                isStopEvent = false,
                timer = 1.5f,
                loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                text = mes
            };
            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", showData, UIManager.UIOpenAction.DestorySameLayer);
        }
        else
        {
            SendNotification("PopTips", mes);
        }
    }

    /// <summary>
    /// 跳转到游戏 2v2时，没做房间列表，只做自动进入匹配场游戏
    /// </summary>
    void JumpToGame(long Roomid,string gamemode, bool is2v2Room = false)
    {
        // In the game scene the room arguments are not used and a quick start request is sent
        // instead. From the hall, a normal room is entered directly by id. Any other scene does
        // nothing.
        if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
        {
            SendNotification("QuickStartCliSend");
        }
        else if (SceneMgr.Instance.CurrentSceneName == SceneName.Hall)
        {
            if (!is2v2Room)
            {
                MonoSingleton<EnterTableManager>.Instance.EnterTableByRoomId(Roomid);
            }
            else
            {
                EnterTableManager.SelectRoomData selectData = new EnterTableManager.SelectRoomData();
                selectData.selectRoomId = Roomid;
                selectData.modeName = gamemode;
                // A 2v2 room goes through RequestEnterTable, and its callback sends a ready
                // request for the same room as captain with readyState 1.
                MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(selectData, selectData, () =>
                {
                    Room2v2RequestReadyData requestData = new Room2v2RequestReadyData();
                    requestData.readyState = 1;
                    requestData.isCaptain = true;
                    requestData.roomID = Roomid;
                    SendNotification("RequestReady2v2Room", requestData);
                });
            }
        }
    }

    /// <summary>
    /// 停服务黑色提示
    /// </summary>
    private void ShowStopServerBlackTips(JsonData param)
    {
        // Shows the system tips panel only when "des" is present and not empty.
        if (param["des"] != null)
        {
            string tips = param["des"].ToString();
            if (!string.IsNullOrEmpty(tips))
            {
                ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel", new ShowTipsData()
                {
                    text = tips,
                }, UIManager.UIOpenAction.DestorySameLayer);
            }
        }
    }
    /// <summary>
    /// 停服务通知
    /// </summary>
    private void ShowStopServerTips(JsonData param)
    {
        if (param["text"] != null)
        {
            string tips = param["text"].ToString();
            if (!string.IsNullOrEmpty(tips))
            {
                // Any current tips loading view is hidden first. Then a loading-tips panel opens
                // with the text, a 3.0 timer and isStopEvent false.
                SendNotification("HideTipsLoading", null);
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                {
                    isStopEvent = false,
                    timer = 3.0f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = tips
                }, UIManager.UIOpenAction.DestorySameLayer);
            }
        }
    }
}

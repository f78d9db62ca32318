/*
 * Handles the table-location reply. It resends teaching-guide messages, hides loading and requests
 * the room list, then branches on result["locs"]. With entries, it re-enters a room parsed from a
 * location string. With none, it handles the open Game scene by table state, shows the
 * welcome-back tip after a reconnect, resets timers, and may request a 2v2 group room or a friend
 * table from scheme parameters.
 */
using LitJson;

public class goto_table5SvrCmd : PureMVC.Patterns.Command.SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        base.Execute(notification);
        JsonResponse jsonResponse = (JsonResponse)notification.Body;
        JsonData result = jsonResponse.data["result"];

        RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        TeachGuideProxy teachGuideProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TeachGuideProxy>();
        GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();

        teachGuideProxy.ReSendMsg();

        SendNotification("HideLoading");
        if (roomProxy != null)
        {
            SendNotification("room_listCliCmd", roomProxy.GetData.gameTypeData);
        }
        // A location is a dot-separated string. "3.1024" parses to gameConfigId 3 and roomId 1024,
        // and int.Parse or long.Parse throws if a part is not numeric.
        for (int i = 0; i < result["locs"].Count; i++)
        {
            string previousTableId = result["locs"][0].ToString();
            string[] locs = previousTableId.Split('.');
            int gameConfigId = int.Parse(locs[0]);
            long roomId = long.Parse(locs[1]);
            // The entry is flagged as a reconnect and selectRoomId is cleared to -1 before
            // entering by room id.
            roomProxy.GetData.isReconnectEnterRoom = true;
            roomProxy.GetData.selectRoomId = -1L;
            MonoSingleton<EnterTableManager>.Instance.EnterTableByRoomId(roomId);
        }
        // With no locations, isReconnectEnterRoom is cleared and the rest depends on the current
        // scene and table state.
        if (result["locs"].Count == 0)
        {
            roomProxy.GetData.isReconnectEnterRoom = false;
            GameTableData gameTableData = null;
            GameTableProxy gameTableProxy2 = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
            if (gameTableProxy2 != null)
            {
                gameTableData = gameTableProxy2.Data as GameTableData;
            }
            // The state handling applies only while the Game scene is current and table data
            // exists.
            if (SceneMgr.Instance.CurrentSceneName == SceneName.Game && gameTableData != null)
            {
                // Friend rooms go back to the main UI unless the table is on the round result
                // interface, in which case it is kept.
                if (roomProxy.GetData.IsFriendRoomType())
                {
                    if (gameTableData.tableState != TableState.RoundResultInterface)
                    {
                        SendNotification("OutToMainUI");
                    }
                }
                else if (gameTableData.tableState == TableState.Playing)
                {
                    UnityEngine.Debug.Log("TableState.Playing ############");
                    // A non-friend table that is still Playing is moved to the hall room on the
                    // RoomRight side.
                    SendNotification("TransferToHallRoom", RoomUI.RoomType.RoomRight);
                }
                else if (gameTableData.tableState == TableState.NotStart)
                {
                    UnityEngine.Debug.Log("TableState.NotStart ############");
                    // NotStart and GameOver are handled the same way: end the table game, then
                    // show the retry loading.
                    SendNotification("EndTableGame");
                    SendNotification("RetryShowLoading");
                }
                else if (gameTableData.tableState == TableState.GameOver)
                {
                    UnityEngine.Debug.Log("TableState.GameOver ############");
                    SendNotification("EndTableGame");
                    SendNotification("RetryShowLoading");
                }
                else if (gameTableData.tableState == TableState.RoundResultInterface)
                {
                    UnityEngine.Debug.Log("TableState.RoundResultInterface ############");

                    RoundResultProxy roundResultProxy = Facade.RetrieveProxy(RoundResultProxy.NAME) as RoundResultProxy;

                    //大胡分享成功
                    if (roundResultProxy != null && roundResultProxy.IsDaHuShareSuccess)
                    {
                        // Sends "happyBag" with the share task and kind ids. The flag is cleared
                        // afterwards, so a later reply does not claim the reward again.
                        TaskGetRewardData taskData = new TaskGetRewardData();
                        taskData.action = "share_dahu";
                        taskData.taskId = roundResultProxy.ShareTaskID;
                        taskData.kindId = roundResultProxy.ShareKindID;
                        SendNotification("happyBag", taskData);
                        roundResultProxy.IsDaHuShareSuccess = false;
                    }
                }
            }

            // The welcome-back tip shows once per reconnect, because IsReconnect is reset right
            // after it is created.
            if (MonoSingleton<ReconnectHelper>.Instance.IsReconnect)
            {
                LoadingTipsData t = new LoadingTipsData();
                t.timer = 1f;
                t.loadingImageName = "Commond_UI1_113";
                t.isStopEvent = false;
                t.loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips;
                t.text = "连接成功欢迎回来";
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", t, UIManager.UIOpenAction.DestorySameLayer, false);

                MonoSingleton<ReconnectHelper>.Instance.IsReconnect = false;
            }
            SendNotification("ResetReceiveTimerFlag");
            MonoSingleton<EnterTableManager>.Instance.ResetTimer();

            // A 2v2 entry needs finished main-UI teaching and game2v2Switch. A group id from the
            // scheme parameters takes precedence over the stored room2v2GroupData.groupID.
            if (teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI)
                && GameLocalResConfig.game2v2Switch)
            {
                if (MonoSingleton<TalnotiaSDK>.Instance.IsExcuteGroupIdFromSchemeParam())
                {
                    string groupId = MonoSingleton<TalnotiaSDK>.Instance.GetGroupIdFromSchemeParam();
                    SendNotification("RequestEnter2v2Room", groupId);
                }
                else if (!string.IsNullOrEmpty(roomProxy.GetData.room2v2GroupData.groupID))
                {
                    SendNotification("RequestEnter2v2Room", roomProxy.GetData.room2v2GroupData.groupID);
                }
            }

            // This check is independent of the 2v2 branch above, so both requests can be sent in
            // the same pass.
            if (teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI) && !string.IsNullOrEmpty(MonoSingleton<TalnotiaSDK>.Instance.GetftIdFromSchemeParam()))
            {
                string createTableNo = MonoSingleton<TalnotiaSDK>.Instance.GetftIdFromSchemeParam();

                FriendRoomRequestData friendRoomReqData = new FriendRoomRequestData();
                friendRoomReqData.action = "enter_friend_table";
                friendRoomReqData.ftId = createTableNo.ToString();
                ApplicationFacade.Instance.SendNotification("SendFriendRoomRequest", friendRoomReqData);

                return;
            }
        }
        else
        {
            // When locations exist, the scheme parameters and the pending add-friend data are
            // cleared instead.
            MonoSingleton<TalnotiaSDK>.Instance.ClearParamFromScheme();
            roomProxy.GetData.ClearNeedAddFriendData();
        }
    }
}

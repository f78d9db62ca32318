/*
 * Extends table info handling for friend rooms. SetData first runs the base, then reads
 * create_table_extend_info and its itemParams into the room's FriendRoomData, sets the round state
 * from the current count, and sends a FriendRoomInfo and the round label to the UI.
 * RefreshProxyInfo picks the game type from play mode plus room type. StartReconnectAction
 * rebuilds the tile wall from tableTileWall, sends "Reconnect", then replays each player's ready
 * state and sets the local user's ready button.
 */
using LitJson;

public class FriendTableInfoSvrCmd : table_infoSvrCmd
{
    protected override void SetData()
    {
        base.SetData();
        // This runs after base.SetData, so mData.header_seat_id is copied into
        // zuanSeatIdFriendRoom only once the base values are in place.
        this.mGameTableProxy.GetGameTableData.zuanSeatIdFriendRoom = this.mData.header_seat_id;
        JsonData jsonData = this.mResult["create_table_extend_info"];
        JsonData jsonData2 = jsonData["itemParams"];
        string ftId = jsonData["create_table_no"].ToString();
        int curCount = jsonData["create_now_cardcount"].ToInt32();
        int totalCount = jsonData["create_total_cardcount"].ToInt32();
        string playMode = this.mResult["playMode"].ToString();

        // A null showBill or firstPlayAbsence entry becomes 0. Only a value of exactly 1 later
        // turns the flag on; 0, 2 or a missing entry all leave it off.
        int iShowLiushui = jsonData2["showBill"] != null ? jsonData2["showBill"].ToInt32() : 0;
        int firstPlayQue = jsonData2["firstPlayAbsence"] != null ? jsonData2["firstPlayAbsence"].ToInt32() : 0;
        JsonData createTableDesc = jsonData["create_table_play_desc_list"];

        // An existing FriendRoomData is reused, so fields not written below, such as playMode set
        // by JoinCustomTableSvrCmd, are kept.
        if (this.roomProxy.GetData.friendRoomData == null)
        {
            this.roomProxy.GetData.friendRoomData = new FriendRoomData();
        }

        this.roomProxy.GetData.friendRoomData.ftId = ftId;
        this.roomProxy.GetData.friendRoomData.tableId = this.mData.tableId;
        this.roomProxy.GetData.friendRoomData.gameId = this.mData.gameId;
        this.roomProxy.GetData.friendRoomData.tableId = this.mData.tableId;
        this.roomProxy.GetData.friendRoomData.roomId = this.mData.roomId;
        this.roomProxy.GetData.friendRoomData.curCount = curCount;
        this.roomProxy.GetData.friendRoomData.totalCount = totalCount;
        this.roomProxy.GetData.friendRoomData.showLiuShui = iShowLiushui == 1;
        this.roomProxy.GetData.friendRoomData.firstPlayQue = firstPlayQue == 1;


        // A curCount of 0 means NO_START, and the buttons are left alone. Any other count, for
        // example 2 of 8, means PLAYING and also sends "ShowSomeButton".
        if (curCount == 0)
        {
            this.roomProxy.GetData.friendRoomData.roundState = FriendRoomrRoundState.NO_START;
        }
        else
        {
            this.roomProxy.GetData.friendRoomData.roundState = FriendRoomrRoundState.PLAYING;

            ApplicationFacade.Instance.SendNotification("ShowSomeButton", true);
        }

        FriendRoomInfo friendRoomInfo = new FriendRoomInfo();

        friendRoomInfo.ftId = ftId;
        // The seat count is fixed at 4 here and is not read from the result.
        friendRoomInfo.peopleNum = 4;
        friendRoomInfo.roundCount = totalCount;
        // An unknown playMode only logs an error, and playModeDesc keeps whatever value
        // FriendRoomInfo starts with.
        if (GameConstDataMgr.gameTypeDic.ContainsKey(playMode))
        {
            friendRoomInfo.playModeDesc = GameConstDataMgr.gameTypeDic[playMode].chinaName;
        }
        else
        {
            UnityEngine.Debug.LogError(playMode + ":is no exist in gameTypeDic");
        }
        
        // Each entry of create_table_play_desc_list is appended as a string, in order. A null list
        // adds nothing.
        if (createTableDesc != null)
        {
            for (int i = 0; i < createTableDesc.Count; i++)
            {
                friendRoomInfo.descList.Add(createTableDesc[i].ToString());
            }

        }

        SendNotification("RefreshFriendRoomInfoPanel", friendRoomInfo);

        SendNotification("ShowJushu", "局数 " + curCount + " / " + totalCount);

        // The bill button is hidden unless showBill was exactly 1.
        if(!this.roomProxy.GetData.friendRoomData.showLiuShui)
        {
            SendNotification("HideLiuShuiBtn");
        }
        // Sends "VoteEnd" with 0.0f here; the leave-vote command sends 1.0f for the same
        // notification.
        SendNotification("VoteEnd", 0.0f);
    }
    protected override void RefreshProxyInfo()
    {
        base.RefreshProxyInfo();
        // Unlike the lookups in SetData, this one has no ContainsKey check, so the combined
        // playMode + roomType key must be in gameTypeDic.
        this.roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic[this.mData.playMode + this.mData.roomType];
    }
    protected override void StartReconnectAction()
    {
        JsonData tableTileWall = this.mResult["tableTileWall"];
        bool reconnectWallData = true;
        // In the wait_player and wait_next_round states, wallData is not read, and isReconnect is
        // cleared after "Reconnect" is sent.
        if (this.mData.table_state == "wait_player" || this.mData.table_state == "wait_next_round")
        {
            reconnectWallData = false;
        }

        int j;
        // Points, and wallData below, are appended to the existing lists without clearing them
        // first.
        for (j = 0; j < tableTileWall["points"].Count; j++)
        {
            this.mData.tableTileWall.points.Add(tableTileWall["points"][j].ToInt32());
        }
        if (reconnectWallData)
        {
            for (j = 0; j < tableTileWall["wallData"].Count; j++)
            {
                this.mData.tableTileWall.wallData.Add(tableTileWall["wallData"][j].ToInt32());
            }
        }
        this.mData.tableTileWall.bankerId = tableTileWall["bankerId"].ToInt32();
        this.mData.tableTileWall.startDirect = tableTileWall["startDirect"].ToInt32();
        this.mData.tableTileWall.startPosId = tableTileWall["startPosId"].ToInt32();
        this.mData.tableTileWall.endDirect = tableTileWall["endDirect"].ToInt32();
        this.mData.tableTileWall.endPosId = tableTileWall["endPosId"].ToInt32();
        // The last drop is reset before "Reconnect" is sent, so handlers of that notification see
        // the reset value.
        this.mGameTableProxy.GetGameTableData.ResetLastDrop();
        SendNotification("Reconnect", this.mData);
        // isReconnect is set to false only after "Reconnect" has been handled, so those handlers
        // still see its earlier value.
        if (!reconnectWallData)
        {
            this.mGameTableProxy.GetGameTableData.isReconnect = false;
        }

        JsonData players = this.mResult["players"];
        for (j = 0; j < players.Count; j++)
        {
            JsonData pData = players[j];
            string state = pData["state"].ToString();
            int seatId = pData["seatId"].ToInt32();
            int userId = pData["userId"].ToInt32();

            // Every player in the ready state, including the local user, gets "UserReady" at their
            // view position.
            if (state == "ready")
            {
                SendNotification("UserReady", this.mGameTableProxy.GetViewPos(seatId));
            }
            if (userId == this.accProxy.GetData.userId)
            {

                // The local user gets the ready button only when seated but not ready and the
                // friend round has already started. In every other case the button is hidden,
                // including when friendRoomData is null.
                if (state == "sit" && this.roomProxy.GetData.friendRoomData != null && this.roomProxy.GetData.friendRoomData.roundState != FriendRoomrRoundState.NO_START)
                {
                    SendNotification("ShowReadyBtn", true);
                }
                else
                {
                    SendNotification("ShowReadyBtn", false);
                }
            }
        }
    }
}

/*
 * Handles generic table_call messages by dispatching on the action string to one handler each. The
 * handlers cover wall building and dice, direction setting, the three-tile exchange
 * (pre-selection, ask and accept), ting results, charging, ready, and the banker's first-tile
 * options. SetData copies mResult into result and every handler reads result, so SetData must run
 * before ParseJsonAction. When action_id is present, it is stored on the table data before
 * dispatch.
 */
using System.Collections.Generic;

public class table_callSvrCmd : BaseGameSvrCmd
{
    /// <summary>
    /// Same object as mResult, assigned in SetData.
    /// </summary>
    protected LitJson.JsonData result;

    protected override void ExecuteStep()
    {
        SetData();
        ParseJsonAction();
    }
    protected virtual void SetData()
    {
        result = mResult;
    }

    protected virtual void WallTitleInitAction()
    {
        HandGesData handData = new HandGesData();
        // The dice gesture plays at zuanViewPos, which CrapshootAction in this class sets from a
        // crapshoot message.
        handData.localSeat = mGameTableProxy.GetGameTableData.zuanViewPos;
        handData.ActionType = HandActionType.RollDice;
        AddTransNotify("HandAction", handData);

        Facade.RetrieveProxy(RoomProxy.NAME);
        AddImmediateNotify("InitTableInfo", mGameTableProxy.GetGameTableData.remainedCount);

        WallData wall = new WallData();
        // The first four wallData counts are each doubled for CreateWall. For example,
        // [13,14,13,14] becomes [26,28,26,28], while AddWallListCount below receives the undoubled
        // values.
        wall.wallData = new int[] { result["wallData"][0].ToInt32() * 2, result["wallData"][1].ToInt32() * 2, result["wallData"][2].ToInt32() * 2, result["wallData"][3].ToInt32() * 2 };
        AddTransNotify("CreateWall", wall);//大厅不加
        DiceData dice = new DiceData();
        dice.seat = mGameTableProxy.GetGameTableData.zuanViewPos;
        // points supplies the two dice values shown at zuanViewPos.
        dice.diceOne = result["points"][0].ToInt32();
        dice.diceTwo = result["points"][1].ToInt32();
        AddTransNotify("Diceing", dice);//大厅不加

        // Walks every wallData entry, while CreateWall reads only indexes 0 to 3.
        for (int i = 0; i < result["wallData"].Count; i++)
        {
            mGameTableProxy.GetGameTableData.AddWallListCount(result["wallData"][i].ToInt32());
        }
    }

    protected virtual void WallTileCurrentAction()
    {
    }

    protected virtual void CrapshootAction()
    {
        DirectionInfo currData = new DirectionInfo();
        // zuanViewPos stores the view position and zuanSeatIdFriendRoom stores the raw seatId.
        // SetDiretion receives the view position.
        mGameTableProxy.GetGameTableData.zuanViewPos = mGameTableProxy.GetViewPos(result["seatId"].ToInt32());
        mGameTableProxy.GetGameTableData.zuanSeatIdFriendRoom = result["seatId"].ToInt32();
        currData.currDirect = mGameTableProxy.GetGameTableData.zuanViewPos;
        AddImmediateNotify("SetDiretion", currData);

        // SetCurDiretion receives the raw seatId, as in send_tileSvrCmd.
        DirectionInfo currPlayData = new DirectionInfo();
        currPlayData.currDirect = result["seatId"].ToInt32();
        AddTransNotify("SetCurDiretion", currPlayData);
    }

    protected virtual void Ask_huanPai()
    {
        var huanSanZhangProxy = Facade.RetrieveProxy(HuanSanZhangProxy.NAME) as HuanSanZhangProxy;
        // Without the exchange proxy, the room's mode and id are logged and the step ends before
        // sending any notification.
        if (huanSanZhangProxy == null) {
            var roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
            UnityEngine.Debug.LogError("huanSanZhangProxy == null   "+"\nroomProxy.mode:"+roomProxy.GetData.gameTypeData.modeName+"\nroomProxy.roomId:"+roomProxy.GetData.selectRoomId);
            
            return;
        }

        // Returns early once IsHuanPai is set, so a repeated ask changes nothing.
        if (huanSanZhangProxy.GetData.IsHuanPai) return;
        // The exchange state and the disabled click are sent as immediate notifies, ahead of the
        // countdown and choice UI notifications below.
        AddImmediateNotify("SetIsHuanPaiState", true);
        AddImmediateNotify("SetCanClickMJ", false);

        #region CountTimeDown
        CountDownData countData = new CountDownData();
        // This handler reads timeOut, while the charging and first-tile handlers read timeout.
        countData.time = result["timeOut"].ToInt32();
        AddTransNotify("CountTimeDown", countData);
        #endregion

        // Sends the BI report only when the local player's play_game_count is 0. The ContainsKey
        // check guards the dictionary lookup.
        if (mGameTableProxy.playerSeatDic.ContainsKey(mGameTableProxy.GetGameTableData.selfSeatId) && mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
        {
            TalnotiaSDK.Instance.BIReport(19992.ToString());
        }

        AddTransNotify("ShowUserChoice");

        #region start select
        HSZData hszData = new HSZData();
        hszData.localSeatId = 1;
        hszData.mjList = new List<int>();
        // By default, the selection starts from the tiles listed in the message.
        for (int i = 0; i < result["tiles"].Count; i++)
        {
            hszData.mjList.Add(result["tiles"][i].ToInt32());
        }
        // On reconnect, a saved choice of at least three tiles replaces the offered list and is
        // reported as already chosen. The saved list is then cleared and the method returns before
        // ArrangeMJ.
        if (result["reconnect"] != null && result["reconnect"].ToBool())
        {
            if (mGameTableProxy.playerSeatDic.ContainsKey(mGameTableProxy.GetGameTableData.selfSeatId) && mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].huanpai_change_tiles.Count >= 3)
            {
                //recover select tiles
                UserChoiceRecommendTiles userChoiceRecommendTilesData = new UserChoiceRecommendTiles();
                // Copied into a new list, because the player's saved list is cleared a few lines
                // below.
                userChoiceRecommendTilesData.selfHszTiles = new List<int>(mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].huanpai_change_tiles);
                hszData.mjList.Clear();
                for (int i = 0; i < userChoiceRecommendTilesData.selfHszTiles.Count; i++)
                {
                    hszData.mjList.Add(userChoiceRecommendTilesData.selfHszTiles[i]);
                }
                AddTransNotify("StartHSZ", hszData);
                AddTransNotify("NotifyUserAleadyChoice", userChoiceRecommendTilesData);
                mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].huanpai_change_tiles.Clear();
                return;
            }
        }
        AddTransNotify("StartHSZ", hszData);
        #endregion

        #region remin arrange
        DisCardsOwnData ownData = new DisCardsOwnData();
        ownData.localSeatId = 1;
        // The own hand uses the recommended sort only when the message's seatId equals ZuanSeatId.
        if (mGameTableProxy.ZuanSeatId == result["seatId"].ToInt32())
        {
            ownData.isRecommendSort = true;
        }
        AddTransNotify("ArrangeMJ", ownData);
        #endregion

    }
    protected virtual void Accept_huanPai()
    {
        // seatId and the new tile list are captured in the closure, so UpdatePlayerTiles applies
        // this message's tiles when the notify runs.
        if (result["tiles"] != null)
        {
            var new_tiles = new System.Collections.Generic.List<int>();
            for (int i = 0; i < result["tiles"].Count; i++)
            {
                new_tiles.Add(result["tiles"][i].ToInt32());
            }
            int localSeatId = result["seatId"].ToInt32();
            AddImmediateNotify(() =>
            {
                mGameTableProxy.UpdatePlayerTiles(localSeatId, new_tiles);
            });
        }

        var huanSanZhangProxy = Facade.RetrieveProxy(HuanSanZhangProxy.NAME) as HuanSanZhangProxy;

        AddImmediateNotify("SetIsHuanPaiOverState", true);
        // Completes the ShowUserChoice transition directly, then queues HideUserChoice.
        TransMgr.Instance.TransCompleted("ShowUserChoice");
        AddTransNotify("HideUserChoice");
        AddTransNotify("ResetOwnMJMat");
        
        AddImmediateNotify("UserChoiceComplete", null);
        AddImmediateNotify("HSZComplete", null);

        // Loops over view seats 1 to 4. Seat 1 removes its real beforeTiles, each other seat
        // removes three tiles of value 10, and every seat is then arranged.
        for (int i = 1; i < 5; i++)
        {
            DisCardsOwnData disData = new DisCardsOwnData();
            disData.localSeatId = i;
            disData.mjIndexList = new System.Collections.Generic.List<int>();
            if (i == 1)
            {
                List<int> tempList = huanSanZhangProxy.GetData.HSZData;
                // A pending selection is expected to hold three tiles. Any other non-zero count is
                // logged, but the tiles are still restored.
                if (tempList.Count > 0 && tempList.Count != 3)
                {
                    UnityEngine.Debug.LogError("hsz data error,hsz count:" + tempList.Count);
                }
                // Draws any pending selection back into the hand first (isRecoverHSZ). tempList is
                // the proxy's own HSZData list, so clearing it empties the proxy's list too.
                if (tempList.Count > 0)
                {
                    List<HSZData> tempHSZDataList = new List<HSZData>();
                    HSZData tempHSZ = new HSZData();
                    tempHSZ.localSeatId = 1;
                    tempHSZ.mjList = new List<int>();
                    tempHSZ.isRecommendSort = false;
                    tempHSZ.isRecoverHSZ = true;
                    foreach (int tile in tempList)
                    {
                        tempHSZ.mjList.Add(tile);
                    }
                    tempList.Clear();
                    tempHSZDataList.Add(tempHSZ);
                    AddImmediateNotify("DrawMJs", tempHSZDataList);//如果换过，那么先复位
                }

                // beforeTiles are the local seat's tiles to delete. Like the sort flag, they
                // depend on ZuanSeatId.
                for (int j = 0; j < result["beforeTiles"].Count; j++)
                {
                    disData.mjIndexList.Add(result["beforeTiles"][j].ToInt32());
                }
                if (mGameTableProxy.ZuanSeatId == result["seatId"].ToInt32())
                {
                    disData.isRecommendSort = true;
                }
                else
                {
                    disData.isRecommendSort = false;
                }
                disData.isHSZ = true;
                AddImmediateNotify("DeleteOwnOneCard", disData);
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    disData.mjIndexList.Add(10);
                }
                AddImmediateNotify("DeleteOwnOneCard", disData);
            }
            AddImmediateNotify("ArrangeMJ", disData);
        }
        #region HSZExchange
        HSZDataNotify hszExchangeData = new HSZDataNotify();
        hszExchangeData.mjList = new System.Collections.Generic.List<int>();
        // afterTiles and huanRule go into the exchange notification. huanRule becomes its type.
        for (int i = 0; i < result["afterTiles"].Count; i++)
        {
            hszExchangeData.mjList.Add(result["afterTiles"][i].ToInt32());
        }
        hszExchangeData.type = result["huanRule"].ToInt32();
        AddImmediateNotify("AddCardExchange",hszExchangeData);

        // The exchange gesture is sent with isSelf false, and its completion notify is named after
        // the same key.
        HSZHandData handData = new HSZHandData();
        handData.isSelf = false;
        handData.notifyCompleted = "DisCardHSZHand";
        AddTransNotify("DisCardHSZHand",handData);
        AddTransNotify("DisCardExchange", hszExchangeData);
        #endregion
        #region DrawMJ
        List<HSZData> hszDatas = new List<HSZData>();
        // Seats 2 to 4 each get three tiles of value 2. Seat 1 gets afterTiles. All four are sent
        // in a single DrawMJs.
        for (int i = 1; i < 4; i++)
        {
            //change mj value to 9
            HSZData tempData = new HSZData();
            tempData.localSeatId = i + 1;
            tempData.mjList = new List<int>();
            for (int j = 0; j < 3; j++)
            {
                tempData.mjList.Add(2);
            }
            hszDatas.Add(tempData);
        }
        HSZData hszOwnData = new HSZData();
        hszOwnData.localSeatId = 1;
        hszOwnData.mjList = new List<int>();
        if (mGameTableProxy.ZuanSeatId == result["seatId"].ToInt32())
        {
            hszOwnData.isRecommendSort = true;
        }
        for (int i = 0; i < result["afterTiles"].Count; i++)
        {
            hszOwnData.mjList.Add(result["afterTiles"][i].ToInt32());
        }
        hszDatas.Add(hszOwnData);
        {
            DisCardsOwnData disData = new DisCardsOwnData();
            disData.localSeatId = 1;
            if (mGameTableProxy.ZuanSeatId == result["seatId"].ToInt32())
            {
                disData.isRecommendSort = true;
            }
            else
            {
                disData.isRecommendSort = false;
            }

            AddTransNotify("DrawMJs", hszDatas);
        }
        #endregion
    }

    protected virtual void UpdateTingResult()
    {
        var tingresult = result["tingResult"];
        // Each tingResult entry is read as three values, with the second treated as fan. A
        // positive max_fan caps the fan. For example, with max_fan 8, [15,12,3] is stored as
        // [15,8,3], while max_fan 0 leaves 12.
        if (tingresult != null && tingresult.Count > 0)
        {
            var huPai = new HuPaiInfo();
            huPai.hupaiDetails = new System.Collections.Generic.List<HupaiDetail>();
            int maxFan = mGameTableProxy.GetGameTableData.max_fan;
            for (int i = 0; i < tingresult.Count; i++)
            {
                var hupaiDetail = new HupaiDetail();
                hupaiDetail.huData.Add(tingresult[i][0].ToInt32());
                int fan = tingresult[i][1].ToInt32();
                if (maxFan > 0 && fan > maxFan) fan = maxFan;
                hupaiDetail.huData.Add(fan);
                hupaiDetail.huData.Add(tingresult[i][2].ToInt32());
                huPai.hupaiDetails.Add(hupaiDetail);
            }
            // huPaiInfo is assigned inside an immediate notify, queued before the two hu-info
            // notifications.
            AddImmediateNotify(() =>
            {
                mGameTableProxy.GetGameTableData.huPaiInfo = huPai;
            });
            AddImmediateNotify("HideHuInfoBtn", true);
            AddImmediateNotify("RefreshHuInfo", huPai);
        }
        else
        {
            // A missing or empty tingResult sends HideHuInfoBtn with false instead of refreshing.
            AddImmediateNotify("HideHuInfoBtn", false);
        }
    }

    protected virtual void ChargingAction()
    {
        // Reports the BI event only when the charging seat is the local seat.
        if (result["seatId"].ToInt32() == mGameTableProxy.GetGameTableData.selfSeatId)
        {
            TalnotiaSDK.Instance.BIReport(21029.ToString());
        }

        // ChargingAction sets ChargStatus to 0, and ChargedAction later sets it to 2.
        mGameTableProxy.GetGameTableData.ChargStatus = 0;
        ChargeData chargData = new ChargeData();
        chargData.localSeatId = mGameTableProxy.GetViewPos(result["seatId"].ToInt32()); ;
        chargData.result = 0;
        AddTransNotify("ChargingInTable", chargData);

        CountDownData countData = new CountDownData();
        countData.time = result["timeout"].ToInt32();
        AddTransNotify("CountTimeDown", countData);
    }

    protected virtual void ChargedAction()
    {
        #region confirm
        // A negative result means failure. For the local seat during play, four panels are hidden.
        // The seat's state then becomes GiveUp and ChargeFail is sent with result 1. A result of 0
        // sends ChargeSucc with tableCoin. A positive result sends neither.
        if (result["result"].ToInt32() < 0)
        {
            if (mGameTableProxy.GetGameTableData.tableState == TableState.Playing && result["seatId"].ToInt32() == mGameTableProxy.GetGameTableData.selfSeatId)
            {
                AddImmediateNotify("HideDailyFreeGive", null);
                AddImmediateNotify("HideGoodLuck", null);
                AddImmediateNotify("HideBankRupt", null);
                AddImmediateNotify("HideRevenge", null);
            }

            int localSeatId = result["seatId"].ToInt32();
            AddImmediateNotify(() => {
                mGameTableProxy.UpdatePlayerState(localSeatId, PlayerState.GiveUp);
            });
            ChargeData chargeDataFail = new ChargeData();
            chargeDataFail.localSeatId = mGameTableProxy.GetViewPos(result["seatId"].ToInt32()); ;
            chargeDataFail.result = 1;
            AddImmediateNotify("ChargeFail", chargeDataFail);
        }
        else if (result["result"].ToInt32() == 0)
        {
            ChargeData chargeDataSucc = new ChargeData();
            chargeDataSucc.localSeatId = mGameTableProxy.GetViewPos(result["seatId"].ToInt32()); ;
            chargeDataSucc.tableCoin = result["tableCoin"].ToLong();
            AddImmediateNotify("ChargeSucc", chargeDataSucc);
        }
        #endregion
        // Set to 2 for every result value, including failures.
        mGameTableProxy.GetGameTableData.ChargStatus = 2;
    }

    protected virtual void ReadyAction()
    {
        // With no table proxy, the error is logged and no ready notification is sent.
        if (mGameTableProxy == null)
        {
            UnityEngine.Debug.LogError("mGameTableProxy is null");
            return;
        }
        AddImmediateNotify("UserReady", mGameTableProxy.GetViewPos(result["seatId"].ToInt32()));
    }

    protected virtual void Banker_first_tile_ext_info()
    {
        // Sends the same option, arrow and click notifications as send_tileSvrCmd does for a drawn
        // tile. Here, gang and hu options go out for any seat. Only the click flag depends on the
        // local seat.
        AddTransNotify("HideOption");
        AddTransNotify("ResumeCountTimeDown");
        CountDownData countData = new CountDownData();
        countData.time = result["timeout"].ToInt32();
        AddTransNotify("CountTimeDown", countData);

        // Reads gang and hu data straight from result, using "win_tile" as the hu tile field, as
        // send_tileSvrCmd does.
        OptionData gang_data = SvrFieldUtility.GetGangActionData(result);
        if (gang_data != null)
        {
            AddTransNotify("ShowOption", gang_data);
        }

        OptionData hu_data = SvrFieldUtility.GetHuActionData(result,"win_tile");
		if (hu_data != null) {
			AddTransNotify("ShowOption", hu_data);
		}

        int maxFan = mGameTableProxy.GetGameTableData.max_fan;
        var ting_actions = SvrFieldUtility.GetTingActionDatas(result, maxFan);
        if (ting_actions != null && ting_actions.Count > 0)
        {
            AddTransNotify("RefreshArrow", ting_actions);
        }


        // Clicking is enabled only when seatId maps to SelfViewPos.
        if (mGameTableProxy.GetViewPos(result["seatId"].ToInt32()) == mGameTableProxy.SelfViewPos)
        {
            AddTransNotify("SetCanClickMJ", true);
        }
        else
        {
            AddTransNotify("SetCanClickMJ", false);
        }
    }

    protected virtual void Pre_huanPaiActio()
    {
        var tilesValues = new System.Collections.Generic.List<int>();
        // Nothing is sent when tiles is absent. confirm defaults to 0 when missing, and isSure is
        // true only when confirm equals 1.
        if (result["tiles"] != null)
        {
            for (int i = 0; i < result["tiles"].Count; i++)
            {
                int value = result["tiles"][i].ToInt32();
                tilesValues.Add(value);
            }
            int confirm = 0;
            if (result["confirm"] != null)
            {
                confirm = result["confirm"].ToInt32();
            }
            PreHSZTilesData data = new PreHSZTilesData();
            data.localSeatId = mGameTableProxy.GetViewPos(result["seatId"].ToInt32());
            data.hszTiles = tilesValues;
            data.isSure = (confirm == 1);
            AddTransNotify("PreSureHSZTiles", data);
        }
    }

    protected virtual void ParseJsonAction()
    {
        // action_id is optional here, unlike in send_tileSvrCmd, which reads it unconditionally.
        if (result["action_id"] != null)
        {
            mGameTableProxy.GetGameTableData.AcitonId = result["action_id"].ToInt32();
        }

        // Each branch compares result["action"].ToString() by exact ordinal equality, so spelling
        // and case must match precisely.
        if (result["action"].ToString() == "wall_tile_init")
        {
            WallTitleInitAction();
        }
        else if (result["action"].ToString() == "crapshoot")
        {
            CrapshootAction();
        }
        else if (result["action"].ToString() == "wall_tile_current")
        {
            WallTileCurrentAction();
        }
        else if (result["action"].ToString() == "ask_huanPai")
        {
            Ask_huanPai();
        }
        else if (result["action"].ToString() == "accept_huanPai")
        {
            Accept_huanPai();
        }
        else if (result["action"].ToString() == "updateTingResult")
        {
            UpdateTingResult();
        }
        else if (result["action"].ToString() == "charging")
        {
            ChargingAction();
        }
        else if (result["action"].ToString() == "charged")
        {
            ChargedAction();
        }
        else if (result["action"].ToString() == "ready")
        {
            ReadyAction();
        }
        else if (result["action"].ToString() == "banker_first_tile_ext_info")
        {
            Banker_first_tile_ext_info();
        }
        else if (result["action"].ToString() == "pre_huanPai")
        {
            Pre_huanPaiActio();
        }
    }
}

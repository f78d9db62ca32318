/*
 * Applies the game-data response. On the Login scene it first sets up role skins, teaching-guide
 * steps and new-user rewards from gdata, then sends EnterHall. On any other scene it only syncs
 * the worn avatar, table and background skins with the server. In both cases UpdateGameData then
 * writes money, experience, times, VIP level, play counts, first-pay state, monthly and festival
 * gift state and the old-user task flag into the proxies. Each proxy is fetched through
 * RetrieveProxyAndRegister, and UI updates are sent as notifications.
 */
using LitJson;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;
using UnityEngine.SceneManagement;

public class game_data5SvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // A body that is not a JsonResponse makes this cast throw.
        JsonResponse resp = (JsonResponse)notification.Body;

        // result holds svrTime and the optional blocks; gdata holds the player fields that all
        // three helpers read.
        JsonData result = resp.data["result"];
        JsonData gdata = result["gdata"];
        // Because SendNotification dispatches synchronously, EnterHall is handled before
        // UpdateGameData writes this response's data below. Later responses on other scenes skip
        // role setup and only sync skins.
        if (SceneMgr.Instance.CurrentSceneName == SceneName.Login)
        {
            InitRoleData(resp, gdata);
            EnterHall();
        }
        else
        {
            UpdateSkinData(gdata);
        }

        UpdateGameData(resp, result, gdata);
    }

    /// <summary>
    /// 更新游戏数据
    /// </summary>
    /// <param name="gdata"></param>
    private void UpdateGameData(JsonResponse resp, JsonData result, JsonData gdata)
    {
        GiftBagProxy giftBagProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GiftBagProxy>();
        RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        GameDataProxy gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
        // Money goes to RoleProxy as longs, while coupon is also stored in GameDataProxy as an
        // int.
        roleProxy.UpdateMoney(gdata["chip"].ToLong(), gdata["diamond"].ToLong(), gdata["coupon"].ToLong());
        gameDataProxy.GetData.coupon = gdata["coupon"].ToInt32();
        gameDataProxy.GetData.exp = gdata["exp"].ToInt32();
        gameDataProxy.GetData.createTime = gdata["createTime"].ToString();
        gameDataProxy.GetData.svrTime = result["svrTime"].ToInt32();
        // cliTime is local clock time in seconds: a tick is 100 ns, so dividing by 10,000,000
        // gives whole seconds since year 1, stored next to svrTime from the server.
        gameDataProxy.GetData.cliTime = DateTime.Now.Ticks / 10000000;
        // The 2v2 group id is written only when a group object already exists.
        if (roomProxy.GetData.room2v2GroupData != null)
        {
            roomProxy.GetData.room2v2GroupData.groupID = gdata["groupId"].ToString();
        }
        gameDataProxy.GetData.vipData = new VIPInfoData()
        {
            level = gdata["vipInfo"]["level"].ToInt32(),
            vipName = gdata["vipInfo"]["name"].ToString(),
            exp = gdata["vipInfo"]["exp"].ToInt32(),
            expCurrent = gdata["vipInfo"]["expCurrent"].ToInt32(),
            expNext = gdata["vipInfo"]["expNext"].ToInt32()
        };
        gameDataProxy.GetData.lvlId = gdata["lvlId"].ToInt32();
        // playGameCount maps fixed mode keys, from 201 to 7220, to typed fields; a new mode needs
        // both a key here and a field in PlayGameCountData.
        gameDataProxy.GetData.playGameCount = new PlayGameCountData()
        {
            type201 = gdata["playGameCount"]["201"].ToInt32(),
            type202 = gdata["playGameCount"]["202"].ToInt32(),
            type203 = gdata["playGameCount"]["203"].ToInt32(),
            type207 = gdata["playGameCount"]["207"].ToInt32(),
            type282 = gdata["playGameCount"]["282"].ToInt32(),
            type7216 = gdata["playGameCount"]["7216"].ToInt32(),
            type7220 = gdata["playGameCount"]["7220"].ToInt32(),
        };

        // displayDailyLogin is optional and updates the daily-login state only when it is not
        // null.
        if (resp.data["result"]["displayDailyLogin"] != null)
        {
            gameDataProxy.UpdateDailyLogin(resp.data["result"]["displayDailyLogin"].ToBool());
        }

        JsonData recommendRoomInfo = resp.data["result"]["recommendRoomInfo"];
        // Count > 0 skips an empty recommendation object, leaving any earlier hallRecommendRoom in
        // place.
        if (recommendRoomInfo != null && recommendRoomInfo.Count > 0)
        {
            RoomItem roomItem = new RoomItem();
            roomItem.name = recommendRoomInfo["name"].ToString();
            roomItem.Desc = recommendRoomInfo["nameDesc"].ToString();
            roomItem.roomId = recommendRoomInfo["roomId"].ToLong();
            roomItem.modeName = recommendRoomInfo["playMode"].ToString();
            roomProxy.GetData.hallRecommendRoom = roomItem;
        }

        // IsNewUser receives the server time and the creation timestamp as strings; on the login
        // path InitRoleData makes the same call, so it runs twice there.
        roleProxy.IsNewUser(resp.data["result"]["svrTime"].ToString(), gdata["createTimeTS"].ToString());

        string firstpayProdId = "";
        // With a firstPayProductId, first-pay state is set to 0 with that id; without one, it is
        // set to 1 with an empty id and HideFirstChargePanel is sent. The later UpdateFirstPay
        // call below then passes gdata's firstPay with the same id and is the last of the two.
        if (gdata["firstPayProductId"] != null)
        {
            firstpayProdId = gdata["firstPayProductId"].ToString();
            gameDataProxy.UpdateFirstPay(0, firstpayProdId);
        }
        else
        {
            gameDataProxy.UpdateFirstPay(1, "");

            SendNotification("HideFirstChargePanel");
        }

        gameDataProxy.UpdateFirstPay(gdata["firstPay"].ToInt32(), firstpayProdId);

        /* 月度礼包信息 */
        if (gdata["displayMonthProduct"] != null)
        {
            // monthlyDisplay keeps its previous value when displayMonthProduct is null.
            gameDataProxy.GetData.monthlyDisplay = gdata["displayMonthProduct"].ToBool();
        }
        if (gdata["monthPayProductInfo"] != null && gdata["monthPayProductInfo"]["productId"] != null)
        {
            string giftProductId = gdata["monthPayProductInfo"]["productId"].ToString();
            // An id missing from giftBagConfig is logged and leaves monthlyGiftBag unchanged.
            if (GameConstDataMgr.giftBagConfig.ContainsKey(giftProductId))
            {
                giftBagProxy.GetGiftBagData.monthlyGiftBag = GameConstDataMgr.giftBagConfig[giftProductId];
            }
            else
            {
                UnityEngine.Debug.LogError("GameConstDataMgr.giftBagConfig do not contain key:" + giftProductId);
            }
        }

        //复活双蛋礼包信息
        if (gdata["generalProductsInfo"] != null)
        {
            // Product ids not in festivalGift are skipped, and hasBought comes from each entry's
            // haveBought.
            List<StoreGiftData> dataList = new List<StoreGiftData>();
            JsonData newUserProductsInfoJs = gdata["generalProductsInfo"];
            for (int i = 0; i < newUserProductsInfoJs.Count; i++)
            {
                JsonData newUserProductJs = newUserProductsInfoJs[i];
                string productId = newUserProductJs["productId"].ToString();
                if (GameConstDataMgr.storeConfig.storeGiftDatas.festivalGift.ContainsKey(productId))
                {
                    StoreGiftData data = new StoreGiftData();
                    data = GameConstDataMgr.storeConfig.storeGiftDatas.festivalGift[productId];
                    data.hasBought = newUserProductJs["haveBought"].ToBool();
                    dataList.Add(data);
                }
            }

            gameDataProxy.GetData.FestivalGiftsInfoList = dataList;
            // RefreshDoubleEggGiftPanel is sent whenever generalProductsInfo is present, even if
            // no id matched and the list is empty.
            SendNotification("RefreshDoubleEggGiftPanel");
        }

        //老玩家礼包任务状态
        if (result["olduserTaskStatus"] != null)
        {
            // Any nonzero olduserTaskStatus counts as true, and a true value also sends a BIReport
            // with 20320.
            gameDataProxy.GetData.olduserTaskStatus = !result["olduserTaskStatus"].ToInt32().Equals(0);
            if (gameDataProxy.GetData.olduserTaskStatus)
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(20320.ToString());
            }
        }

    }

    /// <summary>
    /// 更新皮肤数据
    /// </summary>
    /// <param name="gdata"></param>
    private void UpdateSkinData(JsonData gdata)
    {
        RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        // Skin entries are positional arrays: as InitRoleData's comments mark, [0] is the create
        // time, [1] the item id and [3] the days left. Only the first entry is used.
        if (gdata["avatar"] != null && gdata["avatar"].Count > 0)
        {
            JsonData avatarData = gdata["avatar"][0];
            int serverAvatarId = avatarData[1].ToInt32();
            if (roleProxy.GetData.wearingAvatarData == null)
            {
                Debug.LogError("roleProxy.GetData.wearingAvatarData is null");
            }
            else
            {
                // The avatar is replaced only when the server id is valid and differs from the
                // worn one, so repeated responses with the same avatar send no notifications.
                if (roleProxy.isValidAvatarId(serverAvatarId))
                {
                    if (!roleProxy.isSameAvatar(serverAvatarId))
                    {
                        // UpdateAvatarData takes [3] before [2], the reverse of the array order.
                        roleProxy.UpdateAvatarData(avatarData[0].ToInt32(), avatarData[1].ToInt32(), avatarData[3].ToInt32(), avatarData[2].ToInt32(), null);
                        roleProxy.GetData.ChangeAvatarPrefab(serverAvatarId);
                        // Which screen refreshes depends on WearTypeProperty: main refreshes the
                        // main UI and the room avatar, shop refreshes the bag and the store, and
                        // any other value updates the data without notifying.
                        if (roleProxy.WearTypeProperty == RoleProxy.WearType.main)
                        {
                            SendNotification("WearAvatarInMainUI", serverAvatarId);
                            SendNotification("RoomShowAvatar");
                        }
                        else if (roleProxy.WearTypeProperty == RoleProxy.WearType.shop)
                        {
                            SendNotification("BagUIWear", serverAvatarId);
                            SendNotification("WearStoreAvatar", "item:" + serverAvatarId);
                        }
                    }
                }
            }
        }


        if (gdata["tableSkin"] != null && gdata["tableSkin"].Count > 0)
        {
            JsonData tableData = gdata["tableSkin"][0];
            int sererTableId = tableData[1].ToInt32();
            if (roleProxy.isValidTableId(sererTableId))
            {
                if (!roleProxy.isSameTable(sererTableId))
                {
                    string itemName = "item:" + sererTableId;
                    // The table receives [0], [1] and [3] but not [2], unlike the background
                    // below.
                    roleProxy.UpdateTableData(itemName, tableData[0].ToInt32(), tableData[1].ToInt32(), tableData[3].ToInt32());

                    // StoreTableProxy is fetched without registering and skipped when null, so the
                    // use-state refresh happens only if that proxy already exists.
                    StoreTableProxy storeTableProxy = Facade.RetrieveProxy("StoreTableProxy") as StoreTableProxy;
                    if(storeTableProxy != null)
                    {
                        storeTableProxy.AfterEquipUpdateTableUseState();
                    }

                    SendNotification("BagUIWearTable", roleProxy.GetData.wearingTableData.itemKindId.ToString());
                }
            }

        }

        if (gdata["backgroundSkin"] != null && gdata["backgroundSkin"].Count > 0)
        {
            JsonData bgData = gdata["backgroundSkin"][0];
            int serverBgId = bgData[1].ToInt32();


            if (roleProxy.GetData.wearingBGData.itemKindId != serverBgId)
            {
                // Background ids outside 4701 to 4799 end the method without an update: 4700 or
                // 4800 is ignored, while 4750 is applied. This is the last block, so the early
                // return skips nothing else.
                if(!(serverBgId >= 4701 && serverBgId <=4799)){
                    return;
                }
                string itemName = "item:" + serverBgId;
                roleProxy.UpdateBgData(itemName, bgData[0].ToInt32(), bgData[1].ToInt32(), bgData[3].ToInt32(), bgData[2].ToInt32());
                StoreTableProxy storeTableProxy = Facade.RetrieveProxy("StoreTableProxy") as StoreTableProxy;
                if(storeTableProxy != null)
                {
                    storeTableProxy.AfterEquipUpdateBGUseState();
                }
                SendNotification("BagUIWearBG", roleProxy.GetData.wearingBGData.itemKindId.ToString());
            }
        }
    }

    /// <summary>
    /// 初始化角色数据
    /// </summary>
    /// <param name="gdata"></param>
    private void InitRoleData(JsonResponse resp, JsonData gdata)
    {
        RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        TeachGuideProxy teachGuideProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TeachGuideProxy>();

        // 刷新需要获取的新手礼包
        SendNotification("RefreshIsFinishFirstPay");
        
        //用户等级
        SendNotification("user_levelCliCmd");

        if (gdata["avatar"] != null && gdata["avatar"].Count > 0)
        {
            JsonData avatarData = gdata["avatar"][0];
            // The prefab path is the item id with an "item:" prefix; for example, id 1203 gives
            // "item:1203".
            string prefabpath = "item:" + avatarData[1].ToInt32();
            int serverID = avatarData[1].ToInt32();
            int createtime = avatarData[0].ToInt32();
            int leftday = avatarData[3].ToInt32();
            roleProxy.InitAvatarData(prefabpath, createtime, serverID, leftday, AvatarAnimType.start2MainAnim);
        }
        else
        {
            // Unlike UpdateSkinData, a missing skin here only logs an error, and the role keeps
            // whatever data it already had.
            UnityEngine.Debug.LogError("server avatar is null");
        }

        if (gdata["tableSkin"] != null && gdata["tableSkin"].Count > 0)
        {
            JsonData tableData = gdata["tableSkin"][0];
            string prefabpath = "item:" + tableData[1].ToInt32();//prefab name
            int serverID = tableData[1].ToInt32();//true ID
            int createtime = tableData[0].ToInt32();//create time
            int leftday = tableData[3].ToInt32();//left days

            roleProxy.UpdateTableData(prefabpath, createtime, serverID, leftday);
        }
        else
        {
            UnityEngine.Debug.LogError("server tableSkin is null");
        }

        if (gdata["backgroundSkin"] != null && gdata["backgroundSkin"].Count > 0)
        {
            JsonData bgData = gdata["backgroundSkin"][0];
            string prefabpath = "item:" + bgData[1].ToInt32();//prefab name
            int serverID = bgData[1].ToInt32();//true ID
            int createtime = bgData[0].ToInt32();//create time
            int leftday = bgData[3].ToInt32();//left days
            // The background receives a fixed 1 where UpdateSkinData passes [2].
            roleProxy.UpdateBgData(prefabpath, createtime, serverID, leftday, 1);
        }
        else
        {
            UnityEngine.Debug.LogError("server backgroundSkin is null");
        }

        JsonData clientDatas = resp.data["result"]["clientDatas"];
        // viewId and processId are parallel arrays flattened in pairs: viewId [3,5] with processId
        // [1,2] gives steps [3,1,5,2], so processId needs at least as many entries as viewId.
        if (clientDatas != null && clientDatas.Count > 0)
        {
            if (clientDatas["viewId"] != null && clientDatas["processId"] != null)
            {
                List<int> teachSteplist = new List<int>();
                for (int i = 0; i < clientDatas["viewId"].Count; i++)
                {
                    teachSteplist.Add(clientDatas["viewId"][i].ToInt32());
                    teachSteplist.Add(clientDatas["processId"][i].ToInt32());
                }
                teachGuideProxy.LoadteachGuideStep(teachSteplist);
            }
        }

        // 新用户奖励获取
        if (gdata["new_user_reward5"] != null)
        {
            NewUserProxy newUserProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<NewUserProxy>();
            newUserProxy.GetData.chip = gdata["new_user_reward5"]["chip"].ToLong();
            newUserProxy.GetData.nday = gdata["new_user_reward5"]["nday"].ToInt32();

            List<NewUserRewardData> rewardDataList = new List<NewUserRewardData>();
            JsonData rewardDataListJsonData = gdata["new_user_reward5"]["data"];
            int rewardDataCount = rewardDataListJsonData.Count;
            for (int i = 0; i < rewardDataCount; i++)
            {
                NewUserRewardData rewardData = new NewUserRewardData()
                {
                    type = rewardDataListJsonData[i][0].ToString(),
                    total = rewardDataListJsonData[i][1].ToInt32(),
                    delta = rewardDataListJsonData[i][1].ToInt32(),
                    num = rewardDataListJsonData[i][1].ToInt32(),
                };
                rewardDataList.Add(rewardData);
            }
            newUserProxy.GetData.data = rewardDataList;

            List<NewUserRewardData> rewardHistoryDataList = new List<NewUserRewardData>();
            rewardDataListJsonData = gdata["new_user_reward5"]["rewardHistory"];
            rewardDataCount = rewardDataListJsonData.Count;
            for (int i = 0; i < rewardDataCount; i++)
            {
                NewUserRewardData historyRewardData = new NewUserRewardData()
                {
                    type = rewardDataListJsonData[i][0].ToString(),
                    total = rewardDataListJsonData[i][1].ToInt32(),
                };
                rewardHistoryDataList.Add(historyRewardData);
            }
            newUserProxy.GetData.rewardHistory = rewardHistoryDataList;
        }
        else
        {
            // The guide changes only when new_user_reward5 is absent. A clientDatas missing either
            // id list adds a MainUI step, and a complete one adds it only while the MainUI step is
            // still 0, so at most one step is added.
            if (clientDatas != null)
            {
                if (clientDatas["viewId"] == null || clientDatas["processId"] == null)
                {
                    // 当前界面没有完成
                    teachGuideProxy.AddStep(TeachGuideViewType.MainUI);
                }

                // 只有只完成了其中一种情况才导入数据
                if (clientDatas.Count > 0 && clientDatas["viewId"] != null && clientDatas["processId"] != null && teachGuideProxy.GetCurStep(TeachGuideViewType.MainUI) == 0)
                {
                    teachGuideProxy.AddStep(TeachGuideViewType.MainUI);
                }
            }
        }
        roleProxy.IsNewUser(resp.data["result"]["svrTime"].ToString(), gdata["createTimeTS"].ToString());
    }

    /// <summary>
    /// 进入大厅
    /// </summary>
    private void EnterHall()
    {
        SendNotification("EnterHall");
    }

}

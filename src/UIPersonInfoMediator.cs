/*
 * Drives a player-info panel. It resolves a user's details from one of three sources, places a 3D
 * avatar model inside the panel, and sends magic items thrown at the target. openFrom selects the
 * source: 0 reads the game table's player list, 1 reads the local role data, and 2 sends
 * Send_game_info and waits for the reply to arrive as RefreshPersonInfo. CurSourceInfo remembers
 * the last request, so money and card refreshes are skipped for source 2. The avatar objects are
 * replaced on each load and released when the panel is disposed.
 */
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using UnityEngine;

public class UIPersonInfoMediator : Mediator
{
    public static string UIPersonInfoMediatorName = "UIPersonInfoMediatorName";
    protected UIPersonInfoPanel GetUIPersonInfoPanel { get { return ViewComponent as UIPersonInfoPanel; } }

    RoleProxy roleProxy;
    GameTableProxy gameTableProxy;

    /// <summary>
    /// Wrapper root created on each load; ClearAvator destroys it with DestroyImmediate.
    /// </summary>
    GameObject wearingAvatar;//穿戴的形象
    /// <summary>
    /// Prefab instance from AvatarResManager, which ClearAvator hands back with Despawn instead of
    /// destroying it.
    /// </summary>
    GameObject wearingAvatarBody;//穿戴的身体

    /// <summary>
    /// Set on each ShowPersonInfo. An openFrom of 2 here makes the handlers wait for
    /// RefreshPersonInfo instead of using local data.
    /// </summary>
    ShowPersonInfoData CurSourceInfo;//当前数据来源信息

    public UIPersonInfoMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent == null)
        {
            return;
        }
        GetUIPersonInfoPanel.OnDisposeCallback += () =>
        {
            ClearAvator();
        };
        GetUIPersonInfoPanel.CloseCallBack += () => {
            SendNotification("ClosePop");
            // endCall runs at most once per open, because the param is cleared right after.
            // NotifyRoom2v2GroupIdSuccess clears the param first, so that close skips the
            // callback.
            if (GetUIPersonInfoPanel.startEndParam != null)
            {
                //关闭的时候调用回调
                if (GetUIPersonInfoPanel.startEndParam.endCall != null)
                {
                    GetUIPersonInfoPanel.startEndParam.endCall();
                }
                GetUIPersonInfoPanel.startEndParam = null;
            }
            SendNotification("ShowMainCenterRoot");
        };
        GetUIPersonInfoPanel.OnBtnMagicClickCall += (int id) =>
        {
            int magicId = id;
            int seat = -1;
            // Looks up the target's seat. If several entries match, the last one's seat is used;
            // with no match, seat stays -1 and nothing is sent.
            gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
            for (int i = 0; i < gameTableProxy.playerDatasList.Count; i++)
            {
                if (gameTableProxy.playerDatasList[i].userId == GetUIPersonInfoPanel.targetUserId)
                {
                    seat = gameTableProxy.playerDatasList[i].seatId;
                }
            }
            if (seat == -1)
            {
                return;
            }
            RequestTableChatData requestTableChatData = new RequestTableChatData();
            requestTableChatData.type = "magic";
            requestTableChatData.msgId = magicId;//表示玩家点击的道具id  
            requestTableChatData.targetLocalSeatId = seat;//表示玩家操作的对象(其他玩家的座位id) 
            SendNotification("sendTableChat", requestTableChatData);

            //BIc埋点[21010]       1v1-对局中-他人个人信息-抛物线   带通用参数ruleid,matchType,gameType
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(21010.ToString(),new System.Collections.Generic.List<string>
            {
                magicId.ToString(),
            });
            GetUIPersonInfoPanel.CloseCommon();
        };

    }

    public override void OnRegister()
    {
        base.OnRegister();
        // GetDetail reads roleProxy for source 1 and UpdateMoney reads it too, so registration
        // fails without it.
        roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
            throw new Exception("RoleProxyis null.");
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        return new string[]
        {
            "ShowPersonInfo",
            "HidePersonInfo",

            "InitPersonInfo",

			"RoundResult",//本轮结算
			"EndTableGame",//游戏结算事件

			"RefreshPersonCard",
            "UpdateMoney",
            "RefreshPersonInfo",

            "NotifyRoom2v2GroupIdSuccess",
        };
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "EndTableGame":
                GetUIPersonInfoPanel.CloseCommon();
                break;
            case "RoundResult":
                GetUIPersonInfoPanel.CloseCommon();
                break;
			case "NotifyRoom2v2GroupIdSuccess":
				//加入对战房间之后 关掉界面
				GetUIPersonInfoPanel.startEndParam = null;
				GetUIPersonInfoPanel.CloseCommon();
				break;
            case "ShowPersonInfo":
                ShowPersonInfoData showPersonInfoData = notification.Body as ShowPersonInfoData;
                // A null or wrong-type body is ignored and keeps the previous CurSourceInfo. Show
                // runs before CurSourceInfo is updated.
                if (showPersonInfoData == null)break;
				GetUIPersonInfoPanel.Show(true);
				CurSourceInfo = showPersonInfoData;
                if (showPersonInfoData.openFrom == 2)
                {
                    // Source 2 has no local data, so the panel is shown now and filled later when
                    // RefreshPersonInfo arrives.
                    SendNotification("Send_game_info", (int)showPersonInfoData.userId);
                }
                else
                {
                    gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
                    // With no game table, playMode is empty. This assignment also supplies
                    // gameTableProxy to GetDetail for the source-0 lookup and chat_chip.
                    string playMode = ((gameTableProxy == null) ? "" : gameTableProxy.GetGameTableData.playMode);
                    GetUIPersonInfoPanel.ShowPersonInfo(GetDetail(showPersonInfoData), playMode, showPersonInfoData.openFrom);
                }
                break;
            case "HidePersonInfo":
                GetUIPersonInfoPanel.CloseCommon();
                break;
            case "RefreshPersonCard":
                // Cards and money come from table or local data, so a source-2 view is not
                // refreshed.
                if (CurSourceInfo != null && CurSourceInfo.openFrom == 2) break;
                GetUIPersonInfoPanel.RefreshCard(notification.Body as BagData);
                break;
            case "RefreshPersonInfo":
                UserDetailInfo userDetailInfo = notification.Body as UserDetailInfo;
                // Only for source 2: the fetched body goes into GetDetail as preUserDetailInfo.
                if (userDetailInfo!=null && CurSourceInfo!=null  && CurSourceInfo.openFrom == 2) {
                    //最后用户信息详情详情层显示的时候 是根据上方代码已经作出判断的传了正确参数 明细信息的判断也是多个逻辑处理的【详情定义为三种情况】
                    //这里在获取详情的时候 传递详情数据用于数据搜集【因为从其他界面获取的userDetailInfo只是一个被包括的数据集合 专门用于详情的显示使用】
                    GetUIPersonInfoPanel.ShowPersonInfo(GetDetail(CurSourceInfo,userDetailInfo), "", 2);
                }
                break;
            case "UpdateMoney":
                if (CurSourceInfo != null && CurSourceInfo.openFrom == 2) break;
                GetUIPersonInfoPanel.RefreshTxt((roleProxy.GetData.GetChipTx));
                break;
        }
    }

    //根据来源获取详情
    public UserDetailInfo GetDetail(ShowPersonInfoData showPersonInfoData,UserDetailInfo preUserDetailInfo = null)
    {
        // Picks the detail and the first avatar item by openFrom. Sources 0 and 1 return the
        // stored detail object after writing chip, picture URL and chat chip into it, so other
        // holders of that object see the changes. Source 2 needs a non-null preUserDetailInfo. Any
        // other openFrom value returns null.
        BagDetail goodsDetail = null;//获取用户形象信息
        UserDetailInfo detailInfo = null;
        if (showPersonInfoData.openFrom == 0)
        {
            // This early return skips WearAvator, so the previous avatar stays shown.
            if (gameTableProxy == null)
            {
                Debug.LogError("gameTableProxy is null ");
                return null;
            }
            var dataList = gameTableProxy.playerDatasList;//获取牌桌详情信息
            for (int i = 0; i < dataList.Count; i++)
            {
                if (showPersonInfoData.userId == dataList[i].userId)
                {
                    detailInfo = dataList[i].userDetailInfo;
                    // Copies sex from the table entry. A missing detail or an empty avatar list
                    // stops the search at the first matching player.
                    if (detailInfo == null)break;
                    detailInfo.udata.sex = dataList[i].sex;
                    if (dataList[i].avatar.Count <= 0)break;
                    goodsDetail = dataList[i].avatar[0];
                    break;
                }
            }
            if (detailInfo != null)
            {
                detailInfo.udata.chip = showPersonInfoData.chipNum;
                detailInfo.udata.purl = showPersonInfoData.picUrl;
                if (gameTableProxy != null)
                {
                    detailInfo.chatChip = gameTableProxy.GetGameTableData.chat_chip;
                }
            }
        }
        else if(showPersonInfoData.openFrom == 1)
        {
            // Returning here also skips WearAvator, so the previous avatar stays.
            if (roleProxy.GetData.userDetailInfo == null)
            {
                return null;
            }
            detailInfo = roleProxy.GetData.userDetailInfo;

            if (roleProxy.GetData.wearingAvatarData != null)
            {
                goodsDetail = new BagDetail()
                {
                    itemId = roleProxy.GetData.wearingAvatarData.itemId,
                    itemKindId = roleProxy.GetData.wearingAvatarData.itemKindId,
                    itemNum = roleProxy.GetData.wearingAvatarData.itemNum,
                    time = roleProxy.GetData.wearingAvatarData.time
                };
            }

            if (detailInfo != null)
            {
                detailInfo.udata.chip = showPersonInfoData.chipNum;
                detailInfo.udata.purl = showPersonInfoData.picUrl;
                if (gameTableProxy != null)
                {
                    detailInfo.chatChip = gameTableProxy.GetGameTableData.chat_chip;
                }
            }
        }
        else if (showPersonInfoData.openFrom == 2)
        {
            detailInfo = preUserDetailInfo;
            // Only the first avatar item is worn. An empty list leaves goodsDetail null, which
            // clears the model.
            if (preUserDetailInfo.avatar != null && preUserDetailInfo.avatar.Count > 0)
            {
                goodsDetail = preUserDetailInfo.avatar[0];
            }
        }
        // Runs even when detailInfo is null; a null goodsDetail then clears any worn model.
        WearAvator(goodsDetail);
        if(detailInfo == null){
            return null;
        }
        return detailInfo;
    }

    //穿戴
    void WearAvator(BagDetail avatarData)
    {
        if (avatarData != null)
        {
            // The config key is "item:" plus the kind id, so kind 12 gives "item:12". An unknown
            // key never reaches ClearAvator, so the current model stays.
            string key = "item:" + avatarData.itemKindId;
            AvatarConfig itemDetail = null;
            if (GameConstDataMgr.avatarConfig.ContainsKey(key))
            {
                itemDetail = GameConstDataMgr.avatarConfig[key];
            }

            if (itemDetail != null)
            {
                // The old model is cleared before the load starts, and the callback builds a fresh
                // root under the panel's Content.
                ClearAvator();
                Singleton<AvatarResManager>.instance.GetAvatorPrefab(itemDetail.type, delegate (string name, object obj, object arg)
                {
                    if (obj == null)
                    {
                        Debug.LogError("Load module error!!! name == Body");
                        return;
                    }

                    // The wrapper root carries the panel placement (fixed offset, 180° yaw, slight
                    // tilt), while the body keeps its own scale.
                    GameObject avatarRoot = new GameObject("avatarRoot");
                    avatarRoot.transform.SetParent(GetUIPersonInfoPanel.Content.transform);

                    wearingAvatarBody = obj as GameObject;
                    wearingAvatarBody.transform.SetParent(avatarRoot.transform, true);
                    GameObject.DontDestroyOnLoad(avatarRoot);

                    wearingAvatarBody.name = "Body_Person" + name;
                    wearingAvatarBody.transform.localPosition = Vector3.zero;

                    Transform[] tfs = wearingAvatarBody.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < tfs.Length; i++)
                    {
                        // Moves every child of the model onto Unity's built-in UI layer, 5.
                        tfs[i].gameObject.layer = 5;
                    }

                    avatarRoot.transform.localScale = Vector3.one;
                    avatarRoot.transform.localEulerAngles = new Vector3(3f, 180, 0f);
                    avatarRoot.transform.localPosition = new Vector3(-338f, -220f, -100);
                    Vector3 avatarScale = new Vector3(260, 260, 260);
                    // Models flagged fiveHeads are scaled by 420 on each axis instead of 260.
                    if (itemDetail.fiveHeads)
                    {
                        avatarScale = new Vector3(420, 420, 420);
                    }
                    wearingAvatarBody.transform.localScale = avatarScale;

                    // Each successful load adds a BodyItem to RoleRotate and gives it the new
                    // body.
                    GetUIPersonInfoPanel.personInfoMgr.Get("RoleRotate").gameObject.AddComponent<BodyItem>().SetAvatar(wearingAvatarBody);

                    // Stored only after the body is set up, so a failed load leaves wearingAvatar
                    // null.
                    wearingAvatar = avatarRoot;

                    AvatarAniBehaviorTree avatarAniBT = wearingAvatarBody.gameObject.GetComponent<AvatarAniBehaviorTree>();
                    if (avatarAniBT == null)
                    {
                        avatarAniBT = wearingAvatarBody.gameObject.AddComponent<AvatarAniBehaviorTree>();
                    }
                    //设置到等待状态
                    avatarAniBT.SetBTAnimationArgu(AnimStateName.Idle01.ToString(), false);
                    // Sorting order 800 on the panel's sorting layer fixes where the model draws
                    // among the panel's UI.
                    Singleton<UIManager>.instance.SetFxOrder(wearingAvatarBody, 800, GetUIPersonInfoPanel.personInfoMgr.mSortingLayerName);
                }, null);
            }
        }
        else
        {
            // A null avatar clears any worn model.
            ClearAvator();
        }
    }

    //清除形象
    void ClearAvator()
    {
        // Despawn runs first while the body is still under the root. Destroying the root first
        // would destroy the body along with it, since Unity destroys children with their parent.
        if (wearingAvatarBody != null)
        {
            Singleton<AvatarResManager>.instance.Despawn(wearingAvatarBody.transform);
            wearingAvatarBody = null;
        }
        if (wearingAvatar != null)
        {
            GameObject.DestroyImmediate(wearingAvatar);
            wearingAvatar = null;
        }
    }
}

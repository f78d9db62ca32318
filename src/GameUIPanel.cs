/*
 * Builds the in-game table panel and controls which notification commands are live during a table
 * session. InitModule creates one shared root module and hangs child UI modules under it, picking
 * the set from the friend-room flag, the 2v2 flag and the mode name. RegisterCommond wires
 * client-send commands and the few server messages needed before table info arrives.
 * TableInfoSvrFinish later adds the remaining server messages through RegisterMsgCommand, which
 * records each name in msgCommandMap so that EndGameUnRegisterCmd removes exactly that set.
 */
using LGui;
using LitJson;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUIPanel : BaseUI
{
    public const string GameUIPanelMediatorName = "GameUIPanelMediatorName";
    /// <summary>
    /// Used as the owner key for every child module and as the inner key into
    /// GameMsgMgr.Instance.NetProtoDic, so changing it affects both lookups.
    /// </summary>
    public const string Name = "GameUIPanel";
    /// <summary>
    /// Stays null until InitModule runs, so the child-module creation and the Get calls there
    /// depend on that call.
    /// </summary>
    public LGuiRootMgr mgr;
    /// <summary>
    /// Invoked after base.Show on every Show; it may be left null.
    /// </summary>
    public Action OnShowCall;

    /// <summary>
    /// Holds the server messages from the post-table-info phase with their factories. Names
    /// registered directly in RegisterCommond are not recorded here, so they survive
    /// EndGameUnRegisterCmd.
    /// </summary>
    Dictionary<string, Func<ICommand>> msgCommandMap = new Dictionary<string, Func<ICommand>>();

    public override int TypeZ()
    {
        return 11000;
    }

    public override CanvasType GetCanvasType()
    {
        return CanvasType.GameCanvas;
    }

    public void InitModule(GameTypeData data)
    {
        string gameMode = data.modeName;
        // Every module below is parented to this root's gameObject and is handed mgr, so this call
        // must come first.
        this.mgr = this.CreateBaseUIModule(this.Root, "Playing_Common", 0, this.SortingLayerName);

        //初始化飘分
        ApplicationFacade.Instance.CreateUIModule("UIFlyScoreMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);

        // These modules are created for every table, whatever the mode or room type.
        ApplicationFacade.Instance.CreateUIModule("UIMatchMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        ApplicationFacade.Instance.CreateUIModule("UIGameStartMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        ApplicationFacade.Instance.CreateUIModule("UIOptionMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        ApplicationFacade.Instance.CreateUIModule("UITipsMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        // Non-friend tables only; friend tables skip the loading, enter and task modules.
        if (!data.isFriendType())
        {
            ApplicationFacade.Instance.CreateUIModule("UILoadingMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
            ApplicationFacade.Instance.CreateUIModule("UIJBPGameEnterMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
            ApplicationFacade.Instance.CreateUIModule("UIGameTaskMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        }

        ApplicationFacade.Instance.CreateUIModule("UITableInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        ApplicationFacade.Instance.CreateUIModule("UITingInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        ApplicationFacade.Instance.CreateUIModule("UIUserInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        ApplicationFacade.Instance.CreateUIModule("UIGiveUpMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        ApplicationFacade.Instance.CreateUIModule("UIFXpanelMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        ApplicationFacade.Instance.CreateUIModule("UIGameKaiMaMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        if (data.isFriendType())
        {
            ApplicationFacade.Instance.CreateUIModule("UIFriendRoomInfoPanel", mgr.gameObject, mgr, GameUIPanel.Name);
            ApplicationFacade.Instance.CreateUIModule("UIYuyinPanel", mgr.gameObject, mgr, GameUIPanel.Name);

            // Friend tables also hide these two nodes of the shared root, since the matching
            // loading and task modules were not created for them.
            mgr.Get("Playing_Loding").gameObject.SetActive(false);
            mgr.Get("btn_task").gameObject.SetActive(false);
        }

        // These four modes share HuanSanZhangProxy and four modules; the mode-specific blocks
        // below add more. A mode name matched by no branch gets only the common modules above.
        if (gameMode == "xueliu" || gameMode == "xuezhan" || gameMode == "xueliuhongzhong" || gameMode == "xueliuhongzhong6")
        {
            ApplicationFacade.Instance.RetrieveProxyAndRegister<HuanSanZhangProxy>();
            ApplicationFacade.Instance.CreateUIModule("UIPlayingStyleMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
            ApplicationFacade.Instance.CreateUIModule("UIDingQueMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);

            ApplicationFacade.Instance.CreateUIModule("UIHuanSanZhangMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
            ApplicationFacade.Instance.CreateUIModule("UITilesMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        }

        // For "xueliu" both this block and the shared block above run. Example: with is2v2Type
        // true, the table gets the four shared modules plus the 2v2 choice and 2v2 table-info
        // modules.
        if (gameMode == "xueliu")
        {
            if (data.is2v2Type())
            {
                ApplicationFacade.Instance.CreateUIModule("UIUser2v2ChoiceMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
                ApplicationFacade.Instance.CreateUIModule("XueLiu2v2UITableInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
            }
            else
            {
                ApplicationFacade.Instance.CreateUIModule("UIUserChoiceMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
                ApplicationFacade.Instance.CreateUIModule("XueLiuUITableInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
            }
        }
        // "xuezhan" uses its own table-info module instead of the XueLiu one.
        if (gameMode == "xuezhan")
        {
            ApplicationFacade.Instance.CreateUIModule("XueZhanUITableInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
            ApplicationFacade.Instance.CreateUIModule("UIUserChoiceMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        }
        if (gameMode == "xueliuhongzhong" || gameMode == "xueliuhongzhong6")
        {
            ApplicationFacade.Instance.CreateUIModule("UIUserChoiceMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
            ApplicationFacade.Instance.CreateUIModule("XueLiuUITableInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        }
        // The mode checks are independent ifs on distinct strings, so each of these single-mode
        // blocks runs only for its own name.
        if (gameMode == "erren")
        {
            ApplicationFacade.Instance.CreateUIModule("XueLiuUITableInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        }
        if (gameMode == "jipinghu")
        {
            ApplicationFacade.Instance.CreateUIModule("XueLiuUITableInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        }
        if (gameMode == "dazhong")
        {
            ApplicationFacade.Instance.CreateUIModule("XueLiuUITableInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        }
        // "huaibei" and "beifangtuidaohu" add UIPlayingStyleMediatorName without the HuanSanZhang
        // proxy and modules.
        if (gameMode == "huaibei")
        {
            ApplicationFacade.Instance.CreateUIModule("UILaPaoChoiceMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
            ApplicationFacade.Instance.CreateUIModule("XueLiuUITableInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
            ApplicationFacade.Instance.CreateUIModule("UIPlayingStyleMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        }
        if (gameMode == "beifangtuidaohu")
        {
            ApplicationFacade.Instance.CreateUIModule("XueLiuUITableInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
            ApplicationFacade.Instance.CreateUIModule("UIPiaoChoosePanelName", mgr.gameObject, mgr, GameUIPanel.Name);
            ApplicationFacade.Instance.CreateUIModule("UIPlayingStyleMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        }

        if(gameMode == "guiyang")
        {
            ApplicationFacade.Instance.CreateUIModule("XueLiuUITableInfoMediatorName", mgr.gameObject, mgr, GameUIPanel.Name);
        }
    }

    protected override void Start()
    {
        base.Start();
        // Only the Record value starts message recording here; other non-None values do nothing in
        // Start.
        if (TestReGameMgr.Instance.GetRecordType() != TestReGameMgr.Record.None)
        {
            if (TestReGameMgr.Instance.GetRecordType() == TestReGameMgr.Record.Record)
            {
                TestReGameMgr.Instance.RecordMsgStart();
            }
        }
    }

    protected override void InitPanel()
    {
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void RegisterProxy()
    {
        base.RegisterProxy();
        // Registered after the base proxies under RoundResultProxy.NAME.
        this.AddProxy(RoundResultProxy.NAME, new RoundResultProxy());
    }

    protected override void RegisterComponent()
    {
    }

    /// <summary>
    /// Client-side commands are registered for the whole table session. Server commands that arrive
    /// before table_info is done are limited to table_info, notifyTimeOut, location and
    /// table_call_ack, plus any per-variant entries flagged OnInit.
    /// </summary>
    public void RegisterCommond(GameTypeData data)
    {
        // Server messages registered directly through the facade, outside msgCommandMap, stay
        // registered after EndGameUnRegisterCmd.
        ApplicationFacade.Instance.RegisterCommand("table_info", () => new table_infoSvrCmd());
        ApplicationFacade.Instance.RegisterCommand("PlayLittleTaskFx", () => new GameLitleTaskRewdCmd());

        ApplicationFacade.Instance.RegisterCommand("notifyTimeOut", () => new notifyTimeOutSvrCmd());
        ApplicationFacade.Instance.RegisterCommand("location", () => new locationCmd());

        ApplicationFacade.Instance.RegisterCommand("table_call_ack", () => new TableCallAckSvrCmd());

#region register

        // Client-send commands registered directly, for the whole session, as the summary above
        // states.
        ApplicationFacade.Instance.RegisterCommand("SendTuoGuan", () => new remove_trusteeCliCmd());
        ApplicationFacade.Instance.RegisterCommand("SendDiceDone", () => new dice_doneCliCmd());
        ApplicationFacade.Instance.RegisterCommand("SendPlay", () => new playCliCmd());
        ApplicationFacade.Instance.RegisterCommand("Send_ask_huanPai", () => new ask_huanPaiCliCmd());
        ApplicationFacade.Instance.RegisterCommand("Send_ding_absence", () => new ding_absenceCliCmd());
        ApplicationFacade.Instance.RegisterCommand("Send_peng", () => new pengCliCmd());
        ApplicationFacade.Instance.RegisterCommand("Send_chi", () => new chiCliCmd());
        ApplicationFacade.Instance.RegisterCommand("Send_client_game_over", () => new client_game_overCliCmd());
        ApplicationFacade.Instance.RegisterCommand("Send_hu", () => new huCliCmd());
        ApplicationFacade.Instance.RegisterCommand("Send_gang", () => new gangCliCmd());
        ApplicationFacade.Instance.RegisterCommand("Send_ting", () => new tingCliCmd());
        ApplicationFacade.Instance.RegisterCommand("Send_guo", () => new guoCliCmd());
        ApplicationFacade.Instance.RegisterCommand("LeaveTable", () => new leaveCliCmd());
        ApplicationFacade.Instance.RegisterCommand("ReadyRequest", () => new ReadyCliCmd());
        ApplicationFacade.Instance.RegisterCommand("DissolutionTable", () => new DissolutionCliCmd());
        ApplicationFacade.Instance.RegisterCommand("BackInFriendRoom", () => new FriendRoomBackCmd());

        ApplicationFacade.Instance.RegisterCommand("BackInFriendRoomEndUI", () => new FriendRoomEndUIBackCmd());
        ApplicationFacade.Instance.RegisterCommand("SendSetTrustee", () => new set_trusteeCliCmd());
        ApplicationFacade.Instance.RegisterCommand("sendTableChat", () => new table_chatCliCmd());
        ApplicationFacade.Instance.RegisterCommand("GrabHuGang", () => new grabHuGang_CliCmd());

        ApplicationFacade.Instance.RegisterCommand("Send_pre_huanPai", () => new preHszTilesCliCmd());

        ApplicationFacade.Instance.RegisterCommand("sendLaPaoZuo", () => new send_laPaoZuoCliCmd());
        ApplicationFacade.Instance.RegisterCommand("LaPaoZuoDone", () => new laPaoZuoDoneCliCmd());

        ApplicationFacade.Instance.RegisterCommand("SendPiaoScore", () => new Tuidaohu_PiaoCliCmd());
        ApplicationFacade.Instance.RegisterCommand("DaPiaoDone", () => new Tuidaohu_PiaoDoneCliCmd());
        ApplicationFacade.Instance.RegisterCommand("SendRequest", () => new HaiDiLaoYueCliCmd());
        ApplicationFacade.Instance.RegisterCommand("ChickenAnimDone", () => new ShowChickenAnimDoneCliCmd());

#endregion

        // Per-variant entries flagged OnInit are registered here, while those flagged
        // OnTableInfoFinish wait for TableInfoSvrFinish.
        string GameType = data.GetGameType();
        foreach (var item in GameMsgMgr.Instance.NetProtoDic[GameType][GameUIPanel.Name])
        {
            if (item.addCmdType == AddCmdType.OnInit)
            {
                // Registered directly, not through RegisterMsgCommand, so EndGameUnRegisterCmd
                // does not remove these.
                ApplicationFacade.Instance.RegisterCommand(item.netProto, () => item.cmd());
            }
        }
    }

    /// <summary>
    /// Second registration phase. It adds the shared server messages and then the variant entries
    /// flagged OnTableInfoFinish, all tracked for removal, and then reports the "InitFinishAddCmd"
    /// transition.
    /// </summary>
    public void TableInfoSvrFinish(GameTypeData data)
    {
        string GameType = data.GetGameType();

        // Shared messages go in first. A variant entry with the same name, for example "play",
        // therefore overwrites the shared factory in msgCommandMap.
        OnTableFinishAddCmd();

        foreach (var item in GameMsgMgr.Instance.NetProtoDic[GameType][GameUIPanel.Name])
        {
            if (item.addCmdType == AddCmdType.OnTableInfoFinish)
            {
                RegisterMsgCommand(item.netProto, () => item.cmd());
            }
        }

        // Reported only after both loops, so anything waiting on this transition runs with the
        // full command set registered.
        Singleton<TransMgr>.instance.TransCompleted("InitFinishAddCmd");
    }

    /// <summary>
    /// Public and repeatable: a second call re-registers the same names, and each map entry is
    /// overwritten rather than duplicated.
    /// </summary>
    public void OnTableFinishAddCmd()
    {
        RegisterMsgCommand("leave", () => new leave_SvrCmd());
        RegisterMsgCommand("round_result", () => new round_resultSvrCmd());
        RegisterMsgCommand("gaming_leave_display_budget", () => new GamingLeaveDisplayBudgetSvrCmd());
        RegisterMsgCommand("create_table_dissolution", () => new CreateTableDissolutionSvrCmd());
        RegisterMsgCommand("user_leave_vote", () => new UserLeaveVoteSvrCmd());
        RegisterMsgCommand("sit", () => new sitSvrCmd());
        RegisterMsgCommand("table_game_start", () => new table_game_startSvrCmd());
        RegisterMsgCommand("init_tiles", () => new init_tilesSvrCmd());
        RegisterMsgCommand("table_event", () => new table_eventSvrCmd());
        RegisterMsgCommand("remove_trustee", () => new remove_trusteeSvrCmd());
        RegisterMsgCommand("table_call", () => new table_callSvrCmd());
        RegisterMsgCommand("table_chat", () => new table_chatSvrCmd());
        RegisterMsgCommand("showtips", () => new showtipsSvrCmd());
        RegisterMsgCommand("game_over", () => new game_overSvrCmd());
        RegisterMsgCommand("notify_absence", () => new notify_absenceSvrCmd());
        RegisterMsgCommand("absence_end", () => new absence_endSvrCmd());
        RegisterMsgCommand("ding_absence", () => new ding_absenceSvrCmd());
        RegisterMsgCommand("ask_absence", () => new ask_absenceSvrCmd());
        RegisterMsgCommand("set_trustee", () => new set_trusteeSvrCmd());
        RegisterMsgCommand("send_tile", () => new send_tileSvrCmd());
        RegisterMsgCommand("play", () => new playSvrCmd());
        RegisterMsgCommand("score", () => new scoreSvrCmd());
        RegisterMsgCommand("chi", () => new chiSvrCmd());
        RegisterMsgCommand("peng", () => new pengSvrCmd());
        RegisterMsgCommand("gang", () => new gangSvrCmd());
        RegisterMsgCommand("ting", () => new tingSvrCmd());
        RegisterMsgCommand("win", () => new winSvrCmd());
        RegisterMsgCommand("lose", () => new loseSvrCmd());
        RegisterMsgCommand("detailInfo", () => new detailInfoSvrCmd());
        RegisterMsgCommand("detail_change_score", () => new detail_change_scoreSvrCmd());
        RegisterMsgCommand("grabGangHu", () => new grabGangHuSvrCmd());
        RegisterMsgCommand("grabGangHuGang", () => new grabGangHuGangSvrCmd());
        RegisterMsgCommand("notifyGrabGang", () => new notifyGrabGang_SvrCmd());
        RegisterMsgCommand("all_bu_flowers", () => new all_bu_flowerSvrCmd());
        RegisterMsgCommand("guo_hu", () => new guo_huSvrCmd());
        RegisterMsgCommand("show_laizi_tiles", () => new show_laizi_tilesSvrCmd());
        RegisterMsgCommand("show_start_horse", () => new show_start_horseSvrCmd());
        RegisterMsgCommand("useMagicDetail", () => new useMagicDetailSvrCmd());
        RegisterMsgCommand("haidilaoyue", () => new HaiDiLaoYueSvrCmd());
    }

    public void EndGameUnRegisterCmd()
    {
        // Removes only what RegisterMsgCommand tracked; commands from RegisterCommond remain.
        RemoveMsgCommand();
    }

    /// <summary>
    /// Records the factory, then registers it with the facade. Registering one name twice leaves a
    /// single map entry holding the latest factory.
    /// </summary>
    private void RegisterMsgCommand(string notificationName, Func<ICommand> commandFunc)
    {
        if (!msgCommandMap.ContainsKey(notificationName))
        {
            msgCommandMap.Add(notificationName, commandFunc);
        }
        else
        {
            msgCommandMap[notificationName] = commandFunc;
        }
        ApplicationFacade.Instance.RegisterCommand(notificationName, commandFunc);
    }
    /// <summary>
    /// Unregisters each tracked name and then clears the map, so a later TableInfoSvrFinish starts
    /// from empty and a repeated call with nothing registered does nothing.
    /// </summary>
    private void RemoveMsgCommand()
    {
        foreach (var msg in msgCommandMap)
        {
            ApplicationFacade.Instance.RemoveCommand(msg.Key);
        }
        msgCommandMap.Clear();
    }

    public override void Show()
    {
        base.Show();
        // Runs after the base show logic, so callbacks see the panel already shown.
        OnShowCall?.Invoke();
    }

    public override void Hide()
    {
        base.Hide();
    }

    protected override void RegisterMediator()
    {
        // The mediator receives this panel and is registered under GameUIPanelMediatorName.
        this.AddMediator(new GameUIPanelMediator(GameUIPanelMediatorName, this));
    }

    public override void OnCreate(ShowUIArg createUIMsg)
    {
    }
}

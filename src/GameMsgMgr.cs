/*
 * Forwards a fixed set of server protocol names from ProtoManager to the PureMVC facade, and
 * builds a lookup table of per-game-type command factories. RegistMsg fills mMsgList and then
 * hands every name to ProtoManager, so each matching Response is re-sent by Response as a
 * notification named after its protocol. NetProtoDic builds its table on first read through
 * RegisterGameTypeFunCommamd. The table maps a game-type key to a panel name, and the panel name
 * to PanelObserveCmd entries. Each entry pairs a protocol name with a factory for that game's
 * command and a stage, OnInit or OnTableInfoFinish. The two halves share no state; they meet only
 * through the protocol names they both use.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using PureMVC.Patterns;


/// <summary>
/// Singleton&lt;GameMsgMgr&gt; supplies the inherited instance field that the Instance property
/// reads.
/// </summary>
public class GameMsgMgr : Singleton<GameMsgMgr>
{
    /// <summary>
    /// Nothing is released here, so mMsgList, the registered delegates and netProtoDic all stay as
    /// they are after Dispose.
    /// </summary>
    public override void Dispose()
    {
    }

    /// <summary>
    /// Only reads the inherited instance field; how and when that field is set is decided by the
    /// Singleton base.
    /// </summary>
    public static GameMsgMgr Instance
    {
        get { return instance; }
    }
    /// <summary>
    /// Protocol names in the order RegistMsg adds them. Nothing stops duplicates, so a second
    /// RegistMsg call appends every name again. AddRspDelete then registers each name once more.
    /// </summary>
    public List<string> mMsgList = new List<string>();
    /// <summary>
    /// Outer key is a game-type name such as "xueliu", inner key is a panel name ("GameUIPanel" for
    /// every type here). Null until NetProtoDic is first read or RegisterGameTypeFunCommamd is
    /// called.
    /// </summary>
    private Dictionary<string,Dictionary<string,List<PanelObserveCmd>>> netProtoDic;

    /// <summary>
    /// Lazy getter: the first read builds the table, and later reads return that same object. A
    /// direct call to RegisterGameTypeFunCommamd swaps in a new table, so references taken from an
    /// earlier read keep the old lists.
    /// </summary>
    public Dictionary<string,Dictionary<string,List<PanelObserveCmd>>> NetProtoDic
    { 
        get
        {
            // Only null triggers a build, so a table that is present but edited by a caller is
            // returned as it is, never rebuilt.
            if (netProtoDic == null)
            {
                // Assigns netProtoDic as a side effect; the getter relies on that, not on a return
                // value.
                RegisterGameTypeFunCommamd();
            }
            return netProtoDic;
        }
    }


    //注册服务器数据协议
    public void RegistMsg()
    {

        //非游戏界面

        //退出登录
        mMsgList.Add("logout5");
        //公告
        mMsgList.Add("notice5");
        //物品兑换
        mMsgList.Add("exchange5");
        //点游戏
        mMsgList.Add("game5");
        //领取活动奖励
        mMsgList.Add("hall_activity");
        //领取月签
        mMsgList.Add("monthly_sign");
        //领取日签
        mMsgList.Add("daily_login");
        //用户信息
        mMsgList.Add("user_info5");
        //七天签到
        mMsgList.Add("sevendays_checkin");
        //新用户礼包
        mMsgList.Add("new_user_reward5");
        //版本更新
        mMsgList.Add("client");
        //光明杠选择胡牌
        mMsgList.Add("grabGangHu");
        //光明杠选择光明杠
        mMsgList.Add("grabGangHuGang");
        //光明杠通知
        mMsgList.Add("notifyGrabGang");
        //选择具体物品
        mMsgList.Add("prod_delivery5");
        //获取商店中物品信息
        mMsgList.Add("store5");
        //牌局中的游戏结束
        mMsgList.Add("game_over");
        //强制更新
        mMsgList.Add("update_notify5");
        //充值列表
        mMsgList.Add("coin_buy_info");
        //房间列表
        mMsgList.Add("room_list");
        //客户端执行检查更新
        mMsgList.Add("game_data5");
        //各玩法等级
        mMsgList.Add("user_level");
        //快速开始
        mMsgList.Add("quick_start");
        //取消快速开始
        mMsgList.Add("cancel_start5");
        //游戏准备完
        mMsgList.Add("table_game_start");
        //服务器分配座位信号
        mMsgList.Add("sit");
        //服务器发送牌桌信息
        mMsgList.Add("table_info");
        //推送游戏逻辑服务器进程
        mMsgList.Add("location");
        //客户端发送语音聊天的授权
        mMsgList.Add("table_call5");
        // Both "table_call5" and "table_call" reach the same Response method, but they arrive as
        // two separate notification names. Observers must listen for whichever one they need.
        mMsgList.Add("table_call");
        //发40张牌
        mMsgList.Add("init_tiles");
        //服务器发牌
        mMsgList.Add("send_tile");
        //request托管结果
        mMsgList.Add("ask_absence");
        //有人请求托管
        mMsgList.Add("notify_absence");
        //托管状态结束
        mMsgList.Add("absence_end");
        //回应请求托管结果的确认信息
        mMsgList.Add("ding_absence");
        //通知出牌超时
        mMsgList.Add("notifyTimeOut");
        //出牌信号
        mMsgList.Add("play");
        //吃牌信号
        mMsgList.Add("chi");
        //听牌信号
        mMsgList.Add("ting");
        //碰信号
        mMsgList.Add("peng");
        //杠牌信号
        mMsgList.Add("gang");
        //胡牌信号
        mMsgList.Add("win");
        //出局信号
        mMsgList.Add("lose");
        //游戏特殊事件通知
        mMsgList.Add("detailInfo");
        //累积结算信息
        mMsgList.Add("round_result");
        //用户托管设置
        mMsgList.Add("set_trustee");
        //用户托管取消
        mMsgList.Add("remove_trustee");
        //离开房间
        mMsgList.Add("leave");
        //宝箱事件桌子广播
        mMsgList.Add("table_event");
        //玩家得分改变
        mMsgList.Add("score");
        //新任务或任务进度
        mMsgList.Add("todo_tasks");
        mMsgList.Add("todo_tasks5");
        //用户发聊天
        mMsgList.Add("table_chat");
        //重连进入游戏局
        mMsgList.Add("goto_table5");
        //补花前，发送所有的补花
        mMsgList.Add("all_bu_flowers");
        //补花开始提示
        mMsgList.Add("begin_bu_flower");
        //已经补玩的花
        mMsgList.Add("bu_flower_tiles");
        //补花广播信息
        mMsgList.Add("flower_tiles_broadcast");
        //房间陌生人房间信息
        mMsgList.Add("create_table_info5");
        //游戏中的提示信息
        mMsgList.Add("showtips");

        //修改分数详细
        mMsgList.Add("detail_change_score");
        //领取免费物资 
        mMsgList.Add("daily_free_give");
        //福袋广播消息
        mMsgList.Add("happybag5");
        //福利领取回复
        mMsgList.Add("lottery_checkin");
        //替换成情形物品背包推送
        mMsgList.Add("user5");
        //替换成情形物品背包推送
        mMsgList.Add("item5");
		//广州麻将固定过胡
		mMsgList.Add ("guo_hu");

        // Among the game types in RegisterGameTypeFunCommamd, this protocol is mapped only for
        // "xueliuhongzhong" and "xueliuhongzhong6", where it uses
        // XueliuhongzhongShowLaiziTilesSvrCmd.
        mMsgList.Add("show_laizi_tiles");

        // No game type in RegisterGameTypeFunCommamd maps this name. It still reaches the facade
        // as a plain notification.
        mMsgList.Add("show_start_horse");

        //好友房
        //金币开始面板数据
        mMsgList.Add("useMagicDetail");
        //房间列表及服务器时间
        mMsgList.Add("hall_room");
        //创建房间ack
        mMsgList.Add("create_table");
		//全局消息通知
        mMsgList.Add("message5");
        // Uses the same path as every other entry: Response turns it into a "jubaopen"
        // notification.
        mMsgList.Add("jubaopen");
        //老玩家回归，任务完成推送
        mMsgList.Add("olduser_task");
        //新的推送房间内容
        mMsgList.Add("game");
        //创建牌桌成功返回
        mMsgList.Add("create_table_ok");
        //加入好友房
        mMsgList.Add("join_custom_table");
        //游戏中离开可能结算提示
        mMsgList.Add("gaming_leave_display_budget");
        //创建房间陌生人进入房间
        mMsgList.Add("table_call_ack");
        //还在牌局中，点离开，给自己推送好友房解散王的信息
        mMsgList.Add("create_table_dissolution");
        //还在牌局中，点离开按钮，非发起人界面，点“申请解散房间”
        mMsgList.Add("user_leave_vote");
        //嗨底捞月
        mMsgList.Add("haidilaoyue");
        //获得破产货币
        mMsgList.Add("piecewise_reward");
        //月卡福利
        mMsgList.Add("monthcard");
        // Last name added. Anything appended to mMsgList after the AddRspDelete call below is not
        // registered with ProtoManager.
        mMsgList.Add("hall_friend");

        // Must run after every Add above, because AddRspDelete registers only the names present in
        // mMsgList at the moment it runs.
        AddRspDelete();
    }

    /// <summary>
    /// Registers each list entry with ProtoManager, making one AddRespDelegate call per entry. All
    /// of those delegates point at the same Response method. An empty list registers nothing.
    /// </summary>
    private void AddRspDelete()
    {
        // Walks the list by index from the start each time, so calling this twice registers every
        // name twice.
        for (int i = 0; i < mMsgList.Count; i++)
        {
            // A new delegate object is created on every pass. Each one wraps this instance's
            // Response method.
            ProtoManager.Instance.AddRespDelegate(mMsgList[i], new ProtoManager.responseDelegate(Response));
        }
    }

    //响应服务器数据 进行分发消息
    private void Response(Response r)
    {
        // The protocol string becomes the notification name unchanged. For example, a Response
        // whose protocol is "win" is sent as notification "win", with the Response object as its
        // body.
        string msg = r.GetProtocol();
        // The third argument is the notification type, left null. Listeners can only tell messages
        // apart by name and by the body they carry.
        ApplicationFacade.Instance.SendNotification(msg, r, null);
    }
    /// <summary>
    /// Builds a new lookup table every time it is called. The table has 13 game-type keys, each
    /// with one "GameUIPanel" list. For each game type, one or two local maps link a protocol name
    /// to a lambda that creates a new command on each call. Maps whose entries the loops at the end
    /// mark OnInit are applied during initialisation; the rest are marked OnTableInfoFinish. The
    /// stored value is the lambda, not a command, so every use produces a fresh command object.
    /// </summary>
    public void RegisterGameTypeFunCommamd()
    {
        // Replaces any earlier table outright. Lists handed out before this call are not updated.
        netProtoDic = new Dictionary<string, Dictionary<string, List<PanelObserveCmd>>>();
        // Uses the indexer, so the key is set whether or not it already exists. Every inner
        // dictionary starts empty here.
        netProtoDic["xueliu"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["xuezhan"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["erren"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["jipinghu"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["xueliuhongzhong"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["xueliuhongzhong6"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["xueliu2v2_room"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["dazhong"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["huaibei"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["beifangtuidaohu"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["guiyang"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["xueliufriend_room"] = new Dictionary<string, List<PanelObserveCmd>>();
        netProtoDic["xuezhanfriend_room"] = new Dictionary<string, List<PanelObserveCmd>>();

        //血流
        netProtoDic["xueliu"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // Dictionary.Add throws on a repeated key, so each protocol name may appear only once in a
        // given map.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> xueliufunMap =  new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        // Only three protocols get xueliu-specific commands. Other protocols have no entry in this
        // game type's list.
        xueliufunMap.Add("win", () => { return new xueliu_winSvrCmd(); });
        xueliufunMap.Add("gang", () => { return new xueliu_gangSvrCmd(); });
        xueliufunMap.Add("grabGangHuGang", () => { return new xueliu_grabGangHuGangSvrCmd(); });


        ////血战
        netProtoDic["xuezhan"]["GameUIPanel"] = new List<PanelObserveCmd>();
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> xuezhan = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        xuezhan.Add("win", () => { return new xuezhan_winSvrCmd(); });
        xuezhan.Add("gang", () => { return new xuezhan_gangSvrCmd(); });
        xuezhan.Add("grabGangHuGang", () => { return new xuezhan_grabGangHuGangSvrCmd(); });



        //二人
        netProtoDic["erren"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // All ten erren entries are later marked OnTableInfoFinish; erren has no OnInit map.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> erren = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();


        erren.Add("win", ()=>{ return new erren_winSvrCmd();});
        erren.Add("send_tile", ()=>{ return new erren_send_tileSvrCmd();});
        erren.Add("lose", ()=>{ return new erren_loseSvrCmd();});
        erren.Add("play", ()=>{ return new erren_playSrvCmd();});
        erren.Add("all_bu_flowers", ()=>{ return new erren_all_bu_flowersSvrCmd();});
        erren.Add("init_tiles", ()=>{ return new erren_init_tilesSvrCmd();});
        erren.Add("chi", ()=>{ return new erren_chiSvrCmd();});
        erren.Add("gang", ()=>{ return new erren_gangSrvCmd();});
        erren.Add("peng", ()=>{ return new erren_pengSrvCmd();});
        erren.Add("ting", ()=>{ return new erren_tingSrvCmd();});

        //鸡平胡
        netProtoDic["jipinghu"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // Despite its name, this map fills the "jipinghu" key (see the loop over guangdong below).
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> guangdong = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
             

        guangdong.Add("win", ()=>{ return new guangdong_winSvrCmd();});
        guangdong.Add("lose", ()=>{ return new guangdong_loseSvrCmd();});
        guangdong.Add("gang", ()=>{ return new guangdong_gangSvrCmd();});
        guangdong.Add("send_tile", ()=>{ return new guangdong_send_tileSvrCmd();});
        guangdong.Add("grabGangHuGang", ()=>{ return new guangdong_grabGangHuGangSvrCmd();});
        guangdong.Add("game_over", ()=>{ return new guangdong_game_overSvrCmd();});
        guangdong.Add("leave", ()=>{ return new guangdong_leave_SvrCmd();});

        //血流红中
        netProtoDic["xueliuhongzhong"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // Holds only "table_info". The loop below marks it OnInit, while XueliuhongzhongAfter
        // entries are marked OnTableInfoFinish.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> Xueliuhongzhong = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        Xueliuhongzhong.Add("table_info", ()=>{ return new XueliuhongzhongTableInfoSvrCmd();});

        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> XueliuhongzhongAfter = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        XueliuhongzhongAfter.Add("init_tiles",()=>{return new Xueliuhongzhong_InitTilesSvrCmd(); });
        XueliuhongzhongAfter.Add("win",()=>{return new Xueliuhongzhong_winSvrCmd(); });
        XueliuhongzhongAfter.Add("show_laizi_tiles",()=>{return new XueliuhongzhongShowLaiziTilesSvrCmd(); });
        XueliuhongzhongAfter.Add("detailInfo",()=>{return new XueliuhongzhongDetailInfoSvrCmd(); });


        //血流红中麻将6个麻将
        netProtoDic["xueliuhongzhong6"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // Fills "xueliuhongzhong6", not "xueliu2v2_room", and uses the same command types as
        // xueliuhongzhong. Each lambda still creates its own instance.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> xueliu2v2_sixBefore = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        xueliu2v2_sixBefore.Add("table_info", ()=>{ return new XueliuhongzhongTableInfoSvrCmd();});

        // Same four protocols and command types as XueliuhongzhongAfter, in the same order.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> xueliu2v2_sixAfter = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        xueliu2v2_sixAfter.Add("init_tiles",()=>{return new Xueliuhongzhong_InitTilesSvrCmd(); });
        xueliu2v2_sixAfter.Add("win",()=>{return new Xueliuhongzhong_winSvrCmd(); });
        xueliu2v2_sixAfter.Add("show_laizi_tiles",()=>{return new XueliuhongzhongShowLaiziTilesSvrCmd(); });
        xueliu2v2_sixAfter.Add("detailInfo",()=>{return new XueliuhongzhongDetailInfoSvrCmd(); });

        //麻将中的游戏界面

        //血流2v2
        netProtoDic["xueliu2v2_room"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // "table_info" here creates xueliu2v2_table_infoSvrCmd and is marked OnInit. All entries
        // in xueliu2v2After are marked OnTableInfoFinish.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> xueliu2v2Before = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        xueliu2v2Before.Add("table_info",()=>{ return new xueliu2v2_table_infoSvrCmd();});

        // The largest map for this game type, with nine protocols, "table_call" and "absence_end"
        // among them.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> xueliu2v2After = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        xueliu2v2After.Add("play",()=>{ return new xueliu2v2_playSvrCmd();});
        xueliu2v2After.Add("init_tiles",()=>{ return new xueliu2v2_init_tilesSvrCmd();});
        xueliu2v2After.Add("game_over",()=>{ return new xueliu2v2_game_overSvrCmd();});
        xueliu2v2After.Add("round_result",()=>{ return new xueliu2v2_round_resultSvrCmd();});

        xueliu2v2After.Add("win",()=>{ return new xueliu2v2_winSvrCmd();});
        xueliu2v2After.Add("gang",()=>{ return new xueliu2v2_gangSvrCmd();});
        xueliu2v2After.Add("grabGangHuGang",()=>{ return new xueliu2v2_grabGangHuGangSvrCmd();});

        xueliu2v2After.Add("table_call",()=>{ return new xueliu2v2_table_callSvrCmd();});
        xueliu2v2After.Add("absence_end",()=>{ return new xueliu2v2_absence_endSvrCmd();});


        //大众麻将任务栏
        netProtoDic["dazhong"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // This map fills the "dazhong" key, and its loop marks every entry OnTableInfoFinish. None
        // of them runs at the OnInit stage, table_info included, as it is absent.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> huaibeiBefore = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        huaibeiBefore.Add("win", () => { return new dazhong_winSvrCmd(); });
        huaibeiBefore.Add("lose", () => { return new dazhong_loseSvrCmd(); });
        huaibeiBefore.Add("chi", () => { return new dazhong_chiSvrCmd(); });
        huaibeiBefore.Add("peng", () => { return new dazhong_pengSvrCmd(); });
        huaibeiBefore.Add("send_tile", () => { return new dazhong_send_tileSvrCmd(); });
        huaibeiBefore.Add("gang", () => { return new dazhong_gangSvrCmd(); });
        huaibeiBefore.Add("play", () => { return new dazhong_playSvrCmd(); });
        huaibeiBefore.Add("all_bu_flowers", () => { return new dazhong_all_bu_flowersSvrCmd(); });    
        huaibeiBefore.Add("game_over", () => { return new dazhong_game_overSvrCmd(); });
        huaibeiBefore.Add("table_game_start", () => { return new dazhong_table_game_startSvrCmd(); });



        //合肥麻将
        netProtoDic["huaibei"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // Fills the "huaibei" key. Its only entry, "table_info", is marked OnInit.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> huaibeiBefores = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        huaibeiBefores.Add("table_info", ()=>{ return new huaibei_table_infoSvrCmd();});

        // Eight protocols for huaibei, all marked OnTableInfoFinish by their loop.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> huaibeiAfter = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        huaibeiAfter.Add("table_call", () => { return new huaibei_table_callSvrCmd(); });
        huaibeiAfter.Add("gang", () => { return new huaibei_gangSvrCmd(); });
        huaibeiAfter.Add("grabGangHuGang", () => { return new huaibei_grabGangHuGangSvrCmd(); });
        huaibeiAfter.Add("win", () => { return new huaibei_winSvrCmd(); });
        huaibeiAfter.Add("lose", () => { return new huaibei_loseSvrCmd(); });
        huaibeiAfter.Add("send_tile", () => { return new huaibei_send_tileSvrCmd(); });
        huaibeiAfter.Add("peng", () => { return new huaibei_pengSvrCmd(); });
        huaibeiAfter.Add("round_result", () => { return new huaibei_round_resultSvrCmd(); });

        //南宁推倒胡
        netProtoDic["beifangtuidaohu"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // Fills the "beifangtuidaohu" key, with "table_info" creating Tuidaohu_TableInfoSvrCmd at
        // the OnInit stage.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> beifangtuidaoBefores = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        beifangtuidaoBefores.Add("table_info", ()=>{ return new Tuidaohu_TableInfoSvrCmd();});

        // Six Tuidaohu command factories, all marked OnTableInfoFinish.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> beifangtuidaoAfters = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        beifangtuidaoAfters.Add("init_tiles", () => { return new Tuidaohu_InitTilesSvrCmd(); });
        beifangtuidaoAfters.Add("table_call", () => { return new Tuidaohu_TableCallSvrCmd(); });
        beifangtuidaoAfters.Add("win", () => { return new Tuidaohu_WinSvrCmd(); });
        beifangtuidaoAfters.Add("round_result", () => { return new Tuidaohu_RoundresultSvrCmd(); });
        beifangtuidaoAfters.Add("send_tile", () => { return new Tuidaohu_SendTileSvrCmd(); });
        beifangtuidaoAfters.Add("gang", () => { return new Tuidaohu_GangSvrCmd(); });


        //贵阳晃晃麻将
        netProtoDic["guiyang"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // Fills the "guiyang" key. Gyzj_TableInfoSvrCmd is its only OnInit entry.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> guiyangBefores = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();

        guiyangBefores.Add("table_info", ()=>{ return new Gyzj_TableInfoSvrCmd();});

        // Seven protocols, including "play" and "game_over", marked OnTableInfoFinish.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> guiyangAfters = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        guiyangAfters.Add("round_result", () => { return new Gyzj_RoundResultSvrCmd(); });
        guiyangAfters.Add("send_tile", () => { return new Gyzj_SendTileSvrCmd(); });
        guiyangAfters.Add("table_call", () => { return new Gyzj_TableCallSvrCmd(); });
        guiyangAfters.Add("win", () => { return new Gyzj_WinSvrCmd(); });
        guiyangAfters.Add("lose", () => { return new Gyzj_LoseSvrCmd(); });
        guiyangAfters.Add("game_over", () => { return new Gyzj_GameOverSvrCmd(); });
        guiyangAfters.Add("play", () => { return new Gyzj_PlaySvrCmd(); });


        ////血流，好友房
        netProtoDic["xueliufriend_room"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // Friend-room "table_info" uses FriendTableInfoSvrCmd, the same command type the xuezhan
        // friend room uses.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> xueliuFriendBefore = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        xueliuFriendBefore.Add("table_info", ()=>{ return new FriendTableInfoSvrCmd();});

        // Reuses the plain xueliu commands for win, gang and grabGangHuGang. It adds friend-room
        // commands for leave, absence_end and table_game_start.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> xueliuFriendAfter = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        xueliuFriendAfter.Add("win",()=>{ return new xueliu_winSvrCmd();});
        xueliuFriendAfter.Add("gang",()=>{ return new xueliu_gangSvrCmd();});
        xueliuFriendAfter.Add("grabGangHuGang",()=>{ return new xueliu_grabGangHuGangSvrCmd();});
        xueliuFriendAfter.Add("leave",()=>{ return new FriendRoomLeaveSvrCmd();});
        xueliuFriendAfter.Add("absence_end",()=>{ return new FriendRoomAbsenceEndSvrCmd();});
        xueliuFriendAfter.Add("table_game_start",()=>{ return new FriendTableGameStartSvrCmd();});


        ////血战，好友房
        netProtoDic["xuezhanfriend_room"]["GameUIPanel"] = new List<PanelObserveCmd>();
        // Same OnInit command as the xueliu friend room.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> xuezhanFriendBefore = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        xuezhanFriendBefore.Add("table_info", ()=>{ return new FriendTableInfoSvrCmd();});

        // Like xueliuFriendAfter, but the first three entries create xuezhan commands instead of
        // xueliu ones.
        Dictionary<string, Func<PureMVC.Interfaces.ICommand>> xuezhanFriendAfter = new Dictionary<string, Func<PureMVC.Interfaces.ICommand>>();
        xuezhanFriendAfter.Add("win",()=>{ return new xuezhan_winSvrCmd();});
        xuezhanFriendAfter.Add("gang",()=>{ return new xuezhan_gangSvrCmd();});
        xuezhanFriendAfter.Add("grabGangHuGang",()=>{ return new xuezhan_grabGangHuGangSvrCmd();});
        xuezhanFriendAfter.Add("leave",()=>{ return new FriendRoomLeaveSvrCmd();});
        xuezhanFriendAfter.Add("absence_end",()=>{ return new FriendRoomAbsenceEndSvrCmd();});
        xuezhanFriendAfter.Add("table_game_start",()=>{ return new FriendTableGameStartSvrCmd();});


        // The loops below turn each map into PanelObserveCmd entries. A game type's OnInit map is
        // looped before its OnTableInfoFinish map, so its OnInit entries come first in the list.
        foreach (var keyValue in xueliufunMap)
        {
            // Copies the key into netProto and stores the lambda itself in cmd. The command is
            // only created when something later calls cmd.
            netProtoDic["xueliu"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }

        foreach (var keyValue in xuezhan)
        {
            netProtoDic["xuezhan"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }


        foreach (var keyValue in erren)
        {
            netProtoDic["erren"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }

        foreach (var keyValue in guangdong)
        {
            netProtoDic["jipinghu"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }

        // Only map looped here with OnInit for xueliuhongzhong. That type's list ends with one
        // OnInit entry followed by four OnTableInfoFinish entries.
        foreach (var keyValue in Xueliuhongzhong)
        {
            netProtoDic["xueliuhongzhong"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnInit, netProto = keyValue.Key, cmd = keyValue.Value });
        }
        foreach (var keyValue in XueliuhongzhongAfter)
        {
            netProtoDic["xueliuhongzhong"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }

        // Same pattern as xueliuhongzhong, applied to the "xueliuhongzhong6" key.
        foreach (var keyValue in xueliu2v2_sixBefore)
        {
            netProtoDic["xueliuhongzhong6"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnInit, netProto = keyValue.Key, cmd = keyValue.Value });
        }
        foreach (var keyValue in xueliu2v2_sixAfter)
        {
            netProtoDic["xueliuhongzhong6"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }

        // Gives "xueliu2v2_room" one OnInit entry ahead of its nine OnTableInfoFinish entries.
        foreach (var keyValue in xueliu2v2Before)
        {
            netProtoDic["xueliu2v2_room"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnInit, netProto = keyValue.Key, cmd = keyValue.Value });
        }
        foreach (var keyValue in xueliu2v2After)
        {
            netProtoDic["xueliu2v2_room"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }

        // Reads huaibeiBefore but writes into "dazhong", marking everything OnTableInfoFinish.
        foreach (var keyValue in huaibeiBefore)
        {
            netProtoDic["dazhong"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }


        // Each game type has its own list, so the order of these loops across game types changes
        // nothing.
        foreach (var keyValue in beifangtuidaoBefores)
        {
            netProtoDic["beifangtuidaohu"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnInit, netProto = keyValue.Key, cmd = keyValue.Value });
        }
        foreach (var keyValue in beifangtuidaoAfters)
        {
            netProtoDic["beifangtuidaohu"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }

        // Reads huaibeiBefores, with the trailing s, not huaibeiBefore; the two maps feed
        // different game-type keys.
        foreach (var keyValue in huaibeiBefores)
        {
            netProtoDic["huaibei"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnInit, netProto = keyValue.Key, cmd = keyValue.Value });
        }
        foreach (var keyValue in huaibeiAfter)
        {
            netProtoDic["huaibei"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }


        // The "guiyang" list ends up with one OnInit entry and seven OnTableInfoFinish entries.
        foreach (var keyValue in guiyangBefores)
        {
            netProtoDic["guiyang"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnInit, netProto = keyValue.Key, cmd = keyValue.Value });
        }
        foreach (var keyValue in guiyangAfters)
        {
            netProtoDic["guiyang"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }

        // The xueliu friend room gets its own PanelObserveCmd objects, even where the command
        // types match plain xueliu.
        foreach (var keyValue in xueliuFriendBefore)
        {
            netProtoDic["xueliufriend_room"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnInit, netProto = keyValue.Key, cmd = keyValue.Value });
        }
        foreach (var keyValue in xueliuFriendAfter)
        {
            netProtoDic["xueliufriend_room"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }

        // Same OnInit entry as the xueliu friend room, stored in a separate list.
        foreach (var keyValue in xuezhanFriendBefore)
        {
            netProtoDic["xuezhanfriend_room"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnInit, netProto = keyValue.Key, cmd = keyValue.Value });
        }
        // Last loop. After it returns, every one of the 13 game-type keys has a filled
        // "GameUIPanel" list.
        foreach (var keyValue in xuezhanFriendAfter)
        {
            netProtoDic["xuezhanfriend_room"]["GameUIPanel"].Add(new PanelObserveCmd() { addCmdType = AddCmdType.OnTableInfoFinish, netProto = keyValue.Key, cmd = keyValue.Value });
        }
    }
}

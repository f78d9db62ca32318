/*
 * Serves as the game's PureMVC facade singleton: it binds notification names to command factories,
 * registers proxies and mediators under their type's short name, and forwards UI-opening requests.
 * The Initialize overrides add no commands, so RegisterCmd (or RegisterBaseCmd alone) must be
 * called before any of these names is sent. Each registration stores a lambda, so a fresh command
 * object is built whenever its notification is sent. The generic retrieve, register and remove
 * helpers all key by typeof(T).Name, so a proxy or mediator can be found again without a name
 * string.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Facade;
using UnityEngine;

public class ApplicationFacade : Facade
{
	// Notification names the activity and 2v2 record panels name through the facade.
	public const string happyBag = "happyBag";
	public const string CreateActivityPanel = "CreateActivityPanel";
	public const string RefreshActivityPanel = "RefreshActivityPanel";
	public const string ShowDuiJuPanel = "ShowDuiJuPanel";
	public const string HideDuiJuPanel = "HideDuiJuPanel";
	public const string RefreshUserRecord = "RefreshUserRecord";

	/// <summary>
	/// Hides the base Instance with new so callers get the derived type; the first read creates the
	/// facade through GetInstance with this class's constructor, and later reads reuse the stored
	/// instance.
	/// </summary>
	public static new ApplicationFacade Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GetInstance(() => new ApplicationFacade());
			}

			return instance as ApplicationFacade;
		}
	}

	//Register Command
	protected override void InitializeController()
	{
		// Adds no commands of its own; the game's commands come from RegisterCmd, which must be
		// called explicitly after the facade exists.
		base.InitializeController();
	}

	/// <summary>
	/// Registers the core set: UI creation, socket events and heartbeat, login results, the native_
	/// callbacks, and the store, charge and quit commands. RegisterCmd calls this first, so calling
	/// RegisterCmd alone registers both sets.
	/// </summary>
	public void RegisterBaseCmd()
	{
		// CreateUIModule below sends the CreateUIModuleCmd registered here, so module creation
		// works even when only this base set is registered.
		RegisterCommand("CreateUI", () => new CreateUICommand());
		RegisterCommand("CreateUIModuleCmd", () => new CreateUIModuleCmd());		//创建界面模块
		RegisterCommand("SendHeartBeatCmd", () => new SendHeartbeatCmd());
		RegisterCommand("GameMsg", () => new RecvGameMsgCmd());
		RegisterCommand("AppMsg", () => new AppMsgCommand());
		RegisterCommand("logout5", () => new logout5SvrCmd());
		RegisterCommand("OnConnect", () => new socketConnectCmd());
    	RegisterCommand("OnSocketCloseMsg", () => new socketCloseCmd());
    	RegisterCommand("OnSocketFirstMsg", () => new socketFirstMsgCmd());
    	RegisterCommand("HandleConnectSuccess", () => new HandleConnectSuccessCmd());

    	RegisterCommand("LoginSuc", () => new LoginSucCmd());
    	RegisterCommand("EnterHall", () => new EnterHallCmd());
    	RegisterCommand("LoginSerFail", () => new LoginFailSerCmd());

		// Names are matched as exact, case-sensitive strings, so a sender must use each native_
		// name exactly as written here, spelling included.
		RegisterCommand("native_get_wxinstall", () => new native_getwxlogin());
		RegisterCommand("native_get_systemverison", () => new native_getSystemVersion());
		RegisterCommand("native_share_failed", () => new native_share_failSdkCmd());
		RegisterCommand("native_login_success", () => new LoginSucSdkCmd());
		RegisterCommand("native_login_failed", () => new LoginFailSdkCmd());
		RegisterCommand("native_survey_success", () => new native_survey_successCmd());
		RegisterCommand("native_survey_failed", () => new native_survey_failCmd());
		RegisterCommand("native_resurvey_success", () => new native_resurvey_successCmd());
		RegisterCommand("native_resurvey_failed", () => new native_resurvey_failCmd());
		RegisterCommand("native_login_get_survey_info", () => new native_login_get_survey_info());
		RegisterCommand("native_survey_info_update", () => new native_survey_info_update());
		RegisterCommand("native_bind_account_success", () => new native_bind_account_successCmd());
		RegisterCommand("native_bind_account_failed", () => new native_bind_account_failCmd());
		RegisterCommand("native_smscode_success", () => new native_get_smsCode_successCmd());
		RegisterCommand("native_smscode_failed", () => new native_get_smsCode_failCmd());

		// The universal_link names map to the deeplink command classes, so the class names do not
		// follow the notification names here.
		RegisterCommand("native_open_from_universal_link", () => new native_open_from_deeplink());
  		RegisterCommand("native_get_universal_link", () => new native_get_deeplink());
 		RegisterCommand("native_get_device_uuid", () => new native_get_device_uuidCmd());
 		RegisterCommand("native_pay_failed", () => new native_pay_failSdkCmd());
 		RegisterCommand("native_pay_success", () => new native_pay_successCmd());
    	RegisterCommand("GoOnSocketConnect", ()=> new GoOnSocketConnectCmd());

    	// 登录
        RegisterCommand("LoginCommand", () => new LoginCommand());        
        RegisterCommand("user5", () => new user5SvrCmd());
        RegisterCommand("GetUserLogoutSginCmd", () => new GetUserLogoutSginCmd());

        RegisterCommand("store5", () => new store5SvrCmd());
        RegisterCommand("prod_delivery5", () => new prod_delivery5SvrCmd());
        
        RegisterCommand("coin_buy_info", () => new coin_buy_infoSvrCmd());

        RegisterCommand("ChargedQuit", () => new ChargedQuit_CliCmd());
        RegisterCommand("ChargeCommand", () => new ChargeCmd());
		
		RegisterCommand("QuitGame", () => new QuitGameCmd());
    }

	/// <summary>
	/// Registers the base set first and then the hall and table commands. Calling it more than once
	/// repeats every registration with the same names and factories.
	/// </summary>
	public void RegisterCmd()
	{
		RegisterBaseCmd();
        RegisterCommand("user_level", () => new user_levelSvrCmd());
		RegisterCommand("update_notify5", () => new update_notify5SvrCmd());
        RegisterCommand("game_data5", () => new game_data5SvrCmd());
        RegisterCommand("notice5", () => new notice5SvrCmd());
		RegisterCommand("quick_start", () => new quick_startSvrCmd());
		RegisterCommand("goto_table5", () => new goto_table5SvrCmd());
		RegisterCommand("room_list", () => new room_listSvrCmd());

		RegisterCommand("EnterGameTable", () => new EnterGameTableCommand());
		// QuickStartCliSend and ReqQuickStartCliSend go to different classes, and the Req prefix
		// sits on opposite sides in each pair, so check the class here before choosing which name
		// to send.
		RegisterCommand("QuickStartCliSend", () => new ReqQuickStartCommand());
		RegisterCommand("ReqQuickStartCliSend", () => new quick_startCliCmd());
		RegisterCommand("EndTableGame", () => new EndTableGameCommand());
		RegisterCommand("Reconnect", () => new ReconnectCmd());
		RegisterCommand("CliComeBackDailyLogin", () => new OldUserCliCmd());
		RegisterCommand("olduser_task", () => new OldUserSvrCmd());

		RegisterCommand("TransferToHallRoom", () => new TransferToHallRoomCmd());
		RegisterCommand("OpenRoomUI", () => new OpenRoomUICmd());
		RegisterCommand("QuitGameCheck", () => new QuitGameCheckCmd());
		RegisterCommand("GetRoomOnLine", () => new user5RoomOnline_CliCmd());
		RegisterCommand("GetUserLoc", () => new user5loc_CliCmd());


		RegisterCommand("store5CliCmd", () => new store5CliCmd());
		RegisterCommand("room_listCliCmd", () => new room_listCliCmd());
		RegisterCommand("user_levelCliCmd", () => new user_levelCliCmd());
		RegisterCommand("game_dataCliCmd", () => new game_dataCliCmd());
		// QueryDailyGive, GetDailyGive and SendDailyFreeGive all build the same
		// daily_free_giveCliCmd, so the command can tell these requests apart only by the
		// notification's name, body or type.
		RegisterCommand("QueryDailyGive", () => new daily_free_giveCliCmd());
		RegisterCommand("GetDailyGive", () => new daily_free_giveCliCmd());
		// happybag5 and happyBag differ only in case and are separate keys: the first builds
		// happyBagSvrCmd, the second happyBagCliCmd.
		RegisterCommand("happybag5", () => new happyBagSvrCmd());
		RegisterCommand("lottery_checkin", () => new lotterySvrCmd());
		RegisterCommand("daily_free_give", () => new dailyFreeGiveSvrCmd());

		RegisterCommand("todo_tasks", () => new todo_tasksSvrCmd());
		RegisterCommand("item5", () => new item5SvrCmd());
		RegisterCommand("happyBag", () => new happyBagCliCmd());
		RegisterCommand("lotteryCheckin", () => new lotteryCliCmd());

		RegisterCommand("Send_game_info", () => new game_infoCliCmd());
		RegisterCommand("SendDailyFreeGive", () => new daily_free_giveCliCmd());
		RegisterCommand("item5List", () => new item5CliCmd());

		RegisterCommand("QuitTableCheck", () => new QuitTableCheckCmd());
		RegisterCommand("RoundResult", () => new RoundResultCommand());

		RegisterCommand("in_app_diamond_buy", () => new in_app_diamond_buyCliCmd());

		RegisterCommand("user_info5", () => new user_info5SvrCmd());
		
		RegisterCommand("client", () => new clientSvrCmd());
		RegisterCommand("SaveClientData", () => new save_dataCliCmd());
		RegisterCommand("GetClientData", () => new getSaveDataCliCmd());
		RegisterCommand("receive_finish_teach", () => new finishTeachGuideCliCmd());
		RegisterCommand("query_finish_teach", () => new queryFinishRewardCliCmd());
		RegisterCommand("new_user_reward5", () => new new_user_reward5SvrCmd());

		// 每日签到
		RegisterCommand("DailyLoginChekin", () => new dailyloginCliCmd());
		RegisterCommand("daily_login", () => new dailyloginSvrCmd());
		// 吉祥物签到
		RegisterCommand("MascotDailyChekin", () => new monthlysign5CliCmd());
		RegisterCommand("monthly_sign", () => new monthlysignSvrCmd());

		// game5 here and game under the friend-room heading are separate keys with separate server
		// commands.
		RegisterCommand("SendShuangbeiBoapei", () => new game5CliCmd());
		RegisterCommand("game5", () => new game5SvrCmd());

		// 超值特惠
		RegisterCommand("HallActivityCliCmd", () => new hall_activityCliCmd());
		RegisterCommand("hall_activity", () => new hall_activitySvrCmd());
		
		RegisterCommand("TicketCliCmd", () => new exchange5CliCmd());
		RegisterCommand("TicketChargeCliCmd", () => new ExchangeChargeCliCmd());
        RegisterCommand("exchange5", () => new exchange5SvrCmd());

        // 2v2好友房
        RegisterCommand("RequestEnter2v2Room", () => new Room2v2EnterCliCmd());
        RegisterCommand("RequestLeave2v2Room", () => new Room2v2LeaveCliCmd());
        RegisterCommand("RequestChat2v2Room", () => new Room2v2ChatCliCmd());
        RegisterCommand("RequestReady2v2Room", () => new Room2v2ReadyCliCmd());
        RegisterCommand("RequestChangeRoom2v2Room", () => new Room2v2ChangeRoomCliCmd());
        RegisterCommand("RequestCheckGroupId", () => new Room2v2VerifyGroupIdCliCmd());
        RegisterCommand("RequestTeamUp2v2Room", () => new Room2v2TeamUpCliCmd());
        RegisterCommand("ReqTableRecord", () => new Room2v2ReqRecordCliCmd());
        RegisterCommand("hall_room", () => new Room2v2SvrCmd());

        // create_table, placed with the 2v2 entries, goes to RoomRecordSvrCmd, while
        // create_table_ok under friend rooms goes to CreateTableOkSvrCmd.
        RegisterCommand("create_table", () => new RoomRecordSvrCmd());

     	// 开好友房
     	RegisterCommand("SendFriendRoomRequest", () => new GameCliCmd());
     	RegisterCommand("SendAddRobotRequest", () => new AddRobotCliCmd());
     	RegisterCommand("game", () => new GameSvrCmd());
     	RegisterCommand("create_table_ok", () => new CreateTableOkSvrCmd());
    	RegisterCommand("join_custom_table", () => new JoinCustomTableSvrCmd());
		RegisterCommand("ShowTotalResult", () => new TotalRoundResultCmd());

		RegisterCommand("message5", () => new messageSvrCmd());	// 邮箱系统推送通知

		// 邮箱
        RegisterCommand("RequestSystemMails", () => new request_mailCliCmd());
        RegisterCommand("RequestReceiveMailAward", () => new receive_mail_awardCliCmd());
        RegisterCommand("RequestDeleteMail", () => new delete_mailCliCmd());

        // 报警
        RegisterCommand("speedUpNotice5", () => new speedUpNotice5CliCmd());
        RegisterCommand("PermissionRejectAnyTime", () => new permissionRejectAnyTimeCmd());

        RegisterCommand("QueryJubaopenMessage", () => new queryJubaopenCliCmd());
        RegisterCommand("AddSaveJubaopenMessage", () => new addSaveJubaopenCliCmd());
        RegisterCommand("AddPeakJubaopenMessage", () => new addPeakJubaopenCliCmd());
        RegisterCommand("GetAwardJubaopenMessage", () => new getAwardJubaopenCliCmd());
        RegisterCommand("jubaopen", ()=> new jubaopenSvrCmd());

        // 奖励
		RegisterCommand("HandleHuFlyScoreOver", () => new HuFlyScoreOverCmd());
		RegisterCommand("piecewise_reward", () => new SAReceiveServerMsgCmd());
		RegisterCommand("ShakeAwardRequestStatus", () => new SARequestStatusCmd());
  		RegisterCommand("ShakeAwardRequestAward", () => new SARequestAwardCmd());

  		// 月卡
    	RegisterCommand("monthcard", () => new VIPReceiveServerMsgCmd());
    	RegisterCommand("VIPRequestState", () => new VIPRequestStateCmd());
    	RegisterCommand("VIPRequestAward", () => new VIPRequestAwardCmd());

    	// 好友
   		RegisterCommand("hall_friend", ()=> new FriendSystemSvrCmd());
   		RegisterCommand("SendAgreeApplyFriend", ()=> new AgreeApplyFriendCliCmd());
   		RegisterCommand("SendApplyAddFriend", ()=> new ApplyFriendCliCmd());
   		RegisterCommand("SendDeleteFriend", ()=> new DeleteFriendCliCmd());
   		RegisterCommand("SendInviteFriend", ()=> new InviteFriendGameCliCmd());
   		RegisterCommand("SendQueryFriendInfo", ()=> new QueryFriendInfoCliCmd());
   		RegisterCommand("SendRefuseApplyFriend", ()=> new RefuseApplyFriendCliCmd());
   		RegisterCommand("SendSearchFriends", ()=> new SearchFriendsCliCmd());
	}

	//Register Model
	protected override void InitializeModel()
	{
		// Adds no proxies; proxies are created on demand by RetrieveProxyAndRegister.
		base.InitializeModel();
	}

	/// <summary>
	/// Looks up the proxy by the type's short Name, without namespace, and creates and registers
	/// one only when the lookup misses. Later calls find that proxy only if it registered under the
	/// same name. Two proxy types with one short name in different namespaces share the key.
	/// </summary>
	public IProxyType RetrieveProxyAndRegister<IProxyType>() where IProxyType : class, IProxy, new()
	{
		string proxyName = typeof(IProxyType).Name;
		IProxyType retP = RetrieveProxy(proxyName) as IProxyType;
		if (retP == null)
		{
			retP = new IProxyType();
			RegisterProxy(retP);
		}

		return retP;
	}

	public void RemoveProxy<IProxyType>() where IProxyType : IProxy, new()
	{
		// Uses the same short type-name key as RetrieveProxyAndRegister, so it removes what that
		// method registered under the type's name.
		string proxyName = typeof(IProxyType).Name;
		RemoveProxy(proxyName);
	}

	/// <summary>
	/// Builds a new mediator on each call, names it after its type and attaches the view component
	/// before registering. Code that runs at registration can therefore use both, and
	/// RemoveMediator&lt;T&gt; finds the mediator by that name.
	/// </summary>
	public MediatorType RegisterMediatorEx<MediatorType>(object viewComponent) where MediatorType : MediatorEx, new()
	{
		MediatorType med = new MediatorType();
		med.MediatorName = typeof(MediatorType).Name;
		med.ViewComponent = viewComponent;
		RegisterMediator(med);
		return med;
	}

	/// <summary>
	/// Removes by the short type name that RegisterMediatorEx assigns; a mediator registered under
	/// another name is not touched.
	/// </summary>
	public void RemoveMediator<IMediatorType>() where IMediatorType : IMediator, new()
	{
		string medName = typeof(IMediatorType).Name;
		RemoveMediator(medName);
	}

	/// <summary>
	/// Packs the arguments into a ShowUIArg and opens the window directly through UIManager, with
	/// no notification. By default it passes DestorySameLayer and isReCreateOnOpen false; UIManager
	/// decides the effect of both.
	/// </summary>
	public void CreateUIHandle(string uiName, object showArg = null, UIManager.UIOpenAction uIOpenAction = UIManager.UIOpenAction.DestorySameLayer, bool isReCreate = false)
	{
		ShowUIArg arg = new ShowUIArg()
		{
			showArg = showArg,
			openAction = uIOpenAction,
			isReCreateOnOpen = isReCreate,
		};

		UIManager.OpenUIWindow(uiName, arg);
	}

	/// <summary>
	/// 创建UI模块化界面
	/// </summary>
	/// <param name="moduleName">模块名</param>
	/// <param name="root">该UI模块的物体</param>
  	/// <param name="arg">生成的参数</param>
	/// <param name="baseUIName">UIModule存在的父引UI名称</param>
	public void CreateUIModule(string moduleName, GameObject root, object arg, string baseUIName = null)
	{	
		ModuleMsg msg = new ModuleMsg();
		msg.RootObj = root;
		msg.Arg = arg;
		msg.baseUIName = baseUIName;

        // The module name travels as the notification type and the message as its body.
        // CreateUIModuleCmd from RegisterBaseCmd must be registered for this to build anything.
        SendNotification("CreateUIModuleCmd", msg, moduleName);
	}
}

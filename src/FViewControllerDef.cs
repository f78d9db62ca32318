
/*
 * Shared enums and string constants for the client: notification names, state and type codes for
 * animations, friends, chat channels, activities and table actions. The nodes above compare their
 * state names with AnimStateName.ToString() and send notifications by plain string names. For that
 * reason, enum member names and constant values both act as runtime keys here.
 */
#region HomeClient扩展

/// <summary>
/// No explicit values: Activity is 0 and Notice is 1.
/// </summary>
public enum ActModuleType
{   
    Activity,
    Notice,
}

/// <summary>
/// Implicit values run from 0 for Qiandao to 4 for Happy2v2.
/// </summary>
public enum ActType
{
    Qiandao, //签到
    DailyTask,//日常任务
    Invite,//邀请奖励
    GiftBag,//礼包
    Happy2v2,//2V2
}

#endregion

/// <summary>
/// Numbering starts at 1, so HeCha is 15 and 0 has no name. A default-initialised AnimType field
/// holds that unnamed 0.
/// </summary>
public enum AnimType
{
    KaiJi = 1,// 开骰子
    ChuPai,// 出牌
    TuiPai,// 推牌
    ChaPai,// 叉牌
    GangPai,// 杠牌
    HuPai,// 胡牌
    MoPai,// 摸牌
    EndTuiPai, // 结束后推牌
    HSZPut, //确认换三张放牌
    BuGang, //补杠
    BuFlowers, //补花
    DianZan,//点赞
    FenNu,//愤怒
    CuiPai, //催牌
    HeCha, //合插
}

/// <summary>
/// SPEECH is 0, DTX 1 and DTX_MUTE 2.
/// </summary>
public enum DTXStateType
{
    SPEECH,
    DTX,
    DTX_MUTE,
}

/// <summary>
/// Only 1 and 2 are named, so default(BIReceiveType) is an unnamed 0. The trailing semicolon after
/// the brace is allowed by C#.
/// </summary>
public enum BIReceiveType
{
    SDK = 1,
    Hall = 2
};

#region  AddCmd

/// <summary>
/// OnInit is 0, which is also the value of any unassigned field of this type.
/// </summary>
public enum AddCmdType
{
    OnInit,

    OnTableInfoFinish,
}

#endregion

#region  AnimBT

/// <summary>
/// NULL is 0, so a new field of this type starts as NULL. The other members run from Idle at 1 to
/// Win at 8.
/// </summary>
public enum AnimState
{
    NULL,
    Idle,
    Idleing,
    GroupA_Show,
    GroupA_Showing,
    GroupA_Idle,
    GroupA_Random,
    Change,
    Win,
}

#endregion

#region AvatarAni

/// <summary>
/// Main is 0, Win 1 and Idleing 2.
/// </summary>
public enum AvatarBTType
{
    Main,
    Win,
    Idleing,
}

/// <summary>
/// NULL is 0 and the default; the others run from main2RoomAnim at 1 to main2Other at 12.
/// </summary>
public enum AvatarAnimType
{
    NULL,
    main2RoomAnim,
    start2MainAnim,
    room2MainAnim,
    main2BagAnim,
    bag2mainAnim,
    game2RoomAnim,
    hand2Other,
    other2Hand,
    hand2Main,
    main2Hand,
    other2Main,
    main2Other,
}

#endregion

#region  ChargeCmd

/// <summary>
/// NULL is 0 and the default value, Change 1 and Charge 2.
/// </summary>
public enum ChargeRequestType
{
    NULL,
    Change,
    Charge,//计费
}

#endregion

#region  EnterLoadingCMD

/// <summary>
/// No explicit values: STATE_NO_PERMISSION is 0 and STATE_NEED_TO_REQUEST is 6.
/// </summary>
public enum CheckState
{
    STATE_NO_PERMISSION,            
    STATE_RECORDING,                
    STATE_SUCCESS,                 
    STATE_NOT_ALLOW,                
    STATE_DENY_ANY_TIME,            
    STATE_REQUEST_SUCCESS,         
    STATE_NEED_TO_REQUEST,         
}

#endregion

#region EnumStatic

/// <summary>
/// Each value repeats its identifier, so a listener registered with the literal string and one
/// registered with the constant use the same key. Because these are const, their values are
/// compiled into each caller, and code in other assemblies must be rebuilt after a change.
/// </summary>
public static class FriendSystemNotificaion
{
    public const string SendQueryFriendInfo = "SendQueryFriendInfo";
    public const string SendDeleteFriend = "SendDeleteFriend";
    public const string SendApplyAddFriend = "SendApplyAddFriend";
    public const string SendAgreeApplyFriend = "SendAgreeApplyFriend";
    public const string SendRefuseApplyFriend = "SendRefuseApplyFriend";
    public const string SendSearchFriends = "SendSearchFriends";
    public const string SendInviteFriend = "SendInviteFriend";

    public const string RefreshQueryFriendList = "RefreshQueryFriendList";
    public const string NotifyDeleteFriend = "NotifyDeleteFriend";
    public const string NotifyApplyAddFriendState = "NotifyApplyAddFriendState";
    public const string NotifyAgreeApplyFriend = "NotifyAgreeApplyFriend";
    public const string NotifyRefuseApplyFriend = "NotifyRefuseApplyFriend";
    public const string RefreshSearchInfo = "RefreshSearchInfo";
    public const string RefreshGameRecentlyList = "RefreshGameRecentlyList";
    public const string RefreshApplyFriendsList = "RefreshApplyFriendsList";

    public const string ShowSearchFriendView = "ShowSearchFriendView";
    public const string HideSearchFriendView = "HideSearchFriendView";
    public const string ShowInviteFriendView = "ShowInviteFriendView";
    public const string HideInviteFriendView = "HideInviteFriendView";

    public const string NotifyApplyAddFriendSuccess = "NotifyApplyAddFriendSuccess";
    public const string ClickFriendStopEvent = "ClickFriendStopEvent";
    public const string CheckFriendPersonalInfo = "CheckFriendPersonalInfo";
}

#endregion

#region FViewControllerDef

/// <summary>
/// Values are explicit from 0 to 3. NULL is last rather than 0, so default(ColorType) is wan, not
/// NULL.
/// </summary>
public enum ColorType
{
    wan = 0,        
    tong = 1,       
    tiao = 2,       
    NULL = 3,        
}

#endregion

#region FViewControllerDef

/// <summary>
/// Starts at 2, so 0 and 1 are unnamed; casting them yields values that ToString prints as plain
/// numbers.
/// </summary>
public enum ApplyAddFriendType
{
    GameRecently = 2,
    Search = 3,
}

/// <summary>
/// 0 is the only non-negative member; the other two are -1 and -2.
/// </summary>
public enum FriendReqErrorCode
{
    ENTER_FRIEND_OK = 0,
    ROOM_NOT_EXIST = -1,
    NOT_SUPPORT_PLUGIN = -2,
}

/// <summary>
/// Internal, so visible only inside its own assembly. Each code from 0 down to -10 has exactly one
/// name.
/// </summary>
internal enum FriendQueryCode
{
    SUCCESS = 0,
    USER_DOESNT_EXIST = -1,
    USER_NOT_IN_FRIENDS_LIST = -2,
    OPPOSITE_FRIEND_LIST_FULL = -3,
    USER_IS_FRIEND_ALREADY = -4,
    SEND_FRIEND_APPLY_ALREADY = -5,
    USER_NOT_IN_FRIEND_APPLY = -6,
    FRIEND_APPLY_EMPTY = -7,
    MY_FRIEND_LIST_FULL = -8,
    ALL_AGREE_APPLY_FAIL = -9,
    PART_AGREE_APPLY_FAIL = -10,
}

/// <summary>
/// NO_START is 0 and the default, PLAYING 1 and END 2.
/// </summary>
public enum FriendRoomrRoundState
{
    NO_START = 0,
    PLAYING = 1,
    END = 2,
}

/// <summary>
/// FriendList is 0 and the default view value; ApplyFriend is 2.
/// </summary>
public enum FriendViewType
{
    FriendList = 0,
    AddFriend = 1,
    ApplyFriend = 2,
}
#endregion

#region GameTableDef

/// <summary>
/// Notification keys for the mahjong table. Each value is spelled exactly like its identifier,
/// including the spelling of names such as SetDiretion. Sender and listener must use the same
/// string, so a change to a value has to reach both.
/// </summary>
public static class GameTableNotificationDef
{

    public const string CreateWall = "CreateWall";
    public const string RebuildWall = "RebuildWall";

    public const string SetDiretion = "SetDiretion";
    public const string HideSetDiretion = "HideSetDiretion";
    public const string SetCurDiretion = "SetCurDiretion";

    public const string HandInit = "HandInit";
    public const string HandAction = "HandAction";

    public const string Diceing = "Diceing";
    public const string FaPaiWall = "FaPaiWall";
    public const string FastFaPaiWall = "FastFaPaiWall"; 
    public const string FaPaiOwn = "FaPaiOwn";
    public const string PlayAinmAfterFaPaiOwn = "PlayAinmAfterFaPaiOwn";

    public const string DeleteWallMJ = "DeleteWallMJ";
    public const string DeleteLastWallMJ = "DeleteLastWallMJ";

    public const string CountTimeDown = "CountTimeDown";
    public const string StopCountTimeDown = "StopCountTimeDown";
    public const string ResumeCountTimeDown = "ResumeCountTimeDown";
    public const string ResetCountDown = "ResetCountDown";

    public const string ShowOptionInfo = "ShowOptionInfo";

    public const string DeleteOwnOneCard = "DeleteOwnOneCard";
    public const string DeleteOwnHuaCard = "DeleteOwnHuaCard";
    public const string MutilDeleteOwnHuaCard = "MutilDeleteOwnHuaCard";

    public const string DisCardsHandMJ = "DisCardsHandMJ";
    public const string DisCardsOpenly = "DisCardsOpenly";


    public const string HideAllArrow = "HideAllArrow";

    public const string DeleteMJOpenly = "DeleteMJOpenly";
    public const string SetSameMJ = "SetSameMJ";

    public const string SetLastDropMJ = "SetLastDropMJ";

    public const string ArrangeMJ = "ArrangeMJ";
    public const string ArrangeInsertMJ = "ArrangeInsertMJ";

    public const string TwoVsTwoArrangeMJ = "TwoVsTwoArrangeMJ";

    public const string SetCanClickMJ = "SetCanClickMJ";
    public const string SetIsHuanPaiOverState = "SetIsHuanPaiOverState";
    public const string SetIsHuanPaiState = "SetIsHuanPaiState";
    public const string SetIsAskAbsenceState = "SetIsAskAbsenceState";

    public const string DrawMJ = "DrawMJ";
    public const string DrawMJs = "DrawMJs";
    public const string SortMj = "SortMj";

    public const string ChiMJ = "ChiMJ";
    public const string PengMJ = "PengMJ";
    public const string GangMJ = "GangMJ";
    public const string TingMj = "TingMj";

    public const string ShowUnGangMJ = "ShowUnGangMJ";
    public const string AllShowUnGangMJ = "AllShowUnGangMJ";

    public const string MakeBuFlowerMJ = "MakeBuFlowerMJ";
    public const string PlayBuFlowerHand = "PlayBuFlowerHand";
    public const string DrawFlowersMJs = "DrawFlowersMJs";

    public const string PlayMaiMaHand = "PlayMaiMaHand";
    public const string MakeMaiMaMJs = "MakeMaiMaMJs";

    public const string StartHSZ = "StartHSZ";
    public const string EndHSZ = "EndHSZ";
    public const string SureHSZ = "SureHSZ";
    public const string DisCardExchange = "DisCardExchange";
    public const string AddCardExchange = "AddCardExchange";
    public const string DisCardHSZHand = "DisCardHSZHand";
    public const string NotifyDingQue = "NotifyDingQue";

    public const string HuHideOwnCard = "HuHideOwnCard";
    public const string HuGrayOwnCard = "HuGrayOwnCard";
    public const string HuPos = "HuPos";
    public const string PlayHandHuPos = "PlayHandHuPos";

    public const string PlayHandMultiHuPos = "PlayHandMultiHuPos";


    public const string PushCard = "PushCard";


    public const string MjClick = "MjClick";


    public const string NextGame = "NextGame";
    public const string EndTableGame = "EndTableGame";
    public const string OutToMainUI = "OutToMainUI";

    public const string ResetWallMj = "ResetWallMj";
    public const string ResetChiPengGangMj = "ResetChiPengGangMj";
    public const string ResetOpenlyMj = "ResetOpenlyMj";
    public const string ResetHuMj = "ResetHuMj";

    public const string OwnSureHSZHand = "OwnSureHSZHand";
    public const string PreSureHSZTiles = "PreSureHSZTiles";

    public const string PlayHandCPG = "PlayHandCPG";
    public const string PlayHandChupai = "PlayHandChupai";
    public const string PlayHandMoPai = "PlayHandMoPai";


    public const string Reconnect = "Reconnect";
    public const string ReconSpawnMJInHand = "ReconSpawnMJInHand";
    public const string RefreshLastMJ = "RefreshLastMJ";
    public const string RefreshHuMJ = "RefreshHuMJ";

    public const string DingQueGrayCard = "DingQueGrayCard";
    public const string HuOwnCamera = "HuOwnCamera";
    public const string ResetOwnCamera = "ResetOwnCamera";
    public const string RoundResultChangeOtherTiles = "RoundResultChangeOtherTiles";

    public const string NotifyChangeToNearCamera = "NotifyChangeToNearCamera";
    public const string ChangeToNearCamera = "ChangeToNearCamera";
    public const string ReFreshFocusState = "ReFreshFocusState";

    public const string SetWinStatus = "SetWinStatus";
    public const string SetTingStatus = "SetTingStatus";
    public const string SetAllMjClickStatus = "SetAllMjClickStatus";

    public const string HSZComplete = "HSZComplete";

    public const string UserHide = "UserHide";
    public const string UserLeave = "UserLeave";

    public const string PutDownCard = "PutDownCard";

    public const string GrabDeleteGang = "GrabDeleteGang";

    public const string GameOver = "GameOver";

    public const string HuGrayOrHideCard = "HuGrayOrHideCard";
    public const string SetMultiPlayerWinStatus = "SetMultiPlayerWinStatus";

    public const string UnRegisterAllAnimCallBack = "UnRegisterAllAnimCallBack";

    public const string ChangeOtherTiles = "ChangeOtherTiles";

    public const string TingMingPaiMj = "TingMingPaiMj";
    public const string SetWallMJToAlpha = "SetWallMJToAlpha";

    public const string CommonDelayNotify = "CommonDelayNotify";
    public const string CommonInstantlyNotify = "CommonInstantlyNotify";
    public const string WallFanMaPai = "WallFanMaPai";
    public const string RefreshLaiziHandMJ = "RefreshLaiziHandMJ";

    public const string ShowBuyHorseResult = "ShowBuyHorseResult";
    public const string HideHorseResult = "HideHorseResult";
    public const string FanHorseMJs = "FanHorseMJs";

    public const string ChangeSelfTiles = "ChangeSelfTiles";
    public const string StandUpTiles = "StandUpTiles";

    public const string ResetFriendHandlerTiles = "ResetFriendHandlerTiles";
    public const string NotifyResetFriendHandlerTiles = "NotifyResetFriendHandlerTiles";

    public const string InitTwoVsTwoHandler = "InitTwoVsTwoHandler";
    public const string InitGameTablePanel = "InitGameTablePanel";
    public const string Hide3DTable = "Hide3DTable";
    public const string Show3DTable= "Show3DTable";
    public const string CenterOwnMjPosi = "CenterOwnMjPosi";

   /// <summary>
   /// Same pattern as the rest: the value equals the name.
   /// </summary>
   public const string CountOneMjLenRatio = "CountOneMjLenRatio";
    public const string CountRightRatio = "CountRightRatio";

    public const string HideSelfDragFingerOption = "HideSelfDragFingerOption";

    public const string ClearSelectedCard = "ClearSelectedCard";

    public const string RefreshOpenlyChickenTile = "RefreshOpenlyChickenTile";
    public const string RefreshChiPenGangChickenTile = "RefreshChiPenGangChickenTile";
    public const string PutChickenFactorTiles = "PutChickenFactorTiles";
    public const string RefreshAllChickenMjs = "RefreshAllChickenMjs";
    public const string ResetOwnMJMat = "ResetOwnMJMat";
    public const string SetHuanPaiLimitState = "SetHuanPaiLimitState";









}

#endregion

#region GameTransDef
/// <summary>
/// Transition names built the same way as the table notifications, one string per step of a round.
/// </summary>
public static class GameTransDef
{
    public const string ShowGameStartTrans = "ShowGameStartTrans";
    public const string ShowWaterInfoTrans = "ShowWaterInfoTrans";
    public const string UpdateWallNumTrans = "UpdateWallNumTrans";
    public const string MengFengTrans = "MengFengTrans";
    public const string CreateWallTrans = "CreateWallTrans";
    public const string HandDiesTrans = "HandDiesTrans";
    public const string RollDiesTrans = "RollDiesTrans";
    public const string DealTrans = "DealTrans";

    public const string StartChoicePaiTrans = "StartChoicePaiTrans";
    public const string EndChoicePaiTrans = "EndChoicePaiTrans";
    public const string NotifyChoicePaiTrans = "NotifyChoicePaiTrans";

    public const string StartChoiceDingQueTrans = "StartChoiceDingQueTrans";
    public const string EndChoiceDingQueTrans = "EndChoiceDingQueTrans";
    public const string NotifyChoiceDingQueTrans = "NotifyChoiceDingQueTrans";

    public const string ChoicePlayCardTrans = "ChoicePlayCardTrans";
    public const string DoPlayCardTrans = "DoPlayCardTrans";
    public const string ChoicOptionTrans = "ChoicOptionTrans";
    public const string ChiTrans = "ChiTrans";
    public const string PengTrans = "PengTrans";
    public const string GangTrans = "GangTrans";

    public const string CountDownTrans = "CountDownTrans";
    /// <summary>
    /// Trans holds the same string as CountDownTrans, so either constant matches a handler
    /// registered under the other.
    /// </summary>
    public const string Trans = "CountDownTrans";

}
#endregion

#region GameTaskBt

/// <summary>
/// peng is 0, gang 1 and chi 2.
/// </summary>
public enum FlipType
{
    peng,
    gang,
    chi,
}
#endregion

/// <summary>
/// Powers of two, so values combine bitwise: Scale | ColorYellow is 3. Without [Flags], ToString on
/// a combination prints the number. ButtonAnimItem plays Scale, the two colours and the two
/// effects; the flags from Zoom5 on it does not play. All is every flag.
/// </summary>
public enum BtnAnimType
{ 
    None = 0,
    Scale = 1,
    ColorYellow = 2,
    ColorBlack = 4,
    StartsEffect = 8,
    EmotionFX = 16,
    Zoom5 = 32,
    ScaleShake = 64,
    HighLight = 128,
    Scale1114 = 256,
    Pulse = 512,
    ColorBlueWhite = 1024,
    Rotate = 2048,
    Hybrid = 4096,
    Icon = 8192,
    ScaleSmall = 16384,
    /// <summary>
    /// 32767 is 2^15 - 1, the sum of the fifteen values from 1 to 16384. A new flag at 32768 would
    /// fall outside All unless this value is raised too.
    /// </summary>
    All = 32767,
}
#region HomeNotification2

/// <summary>
/// Numbering starts at 1 and runs to GROUP_CHANNEL at 4; 0 has no name.
/// </summary>
public enum BROADCAST_TYPE_CHAT
{
    MARQUEEN_CHANNEL = 1,         
    FRIEND_CHANNEL,             
    WORLD_CHANNEL,               
    GROUP_CHANNEL,               
}

#endregion

/// <summary>
/// jiesuan3 is 0 and jiesuan4 is 1.
/// </summary>
public enum FontType
{
    jiesuan3,
    jiesuan4,
}

/// <summary>
/// Encourage, Redress and Target are 0 to 2. NewyearQiandao restarts counting at 5, so the last
/// four members are 6 to 9, and 3 and 4 have no names.
/// </summary>
public enum ActivityType
{
    Encourage,   
    Redress,     
    Target,      
    NewyearQiandao = 5,  
    NewyearDailyTask, 
    NewyearInvite,     
    Newyear2v2,    
    ShuiPian,  
}

/// <summary>
/// Normal is the only member and has value 0, the same as the default.
/// </summary>
public enum ActivityUIType
{
    Normal,   
}

/// <summary>
/// PicTeach is 0, the only named value.
/// </summary>
public enum GameStep
{
    PicTeach,
}

/// <summary>
/// Values are explicit from 0 to 5. The animation nodes compare these names, through ToString, with
/// Animator state names, so renaming a member changes the strings they match.
/// </summary>
public enum AnimStateName
{
    Idle01 = 0,
    Show01 = 1,
    Show02 = 2,
    Change01 = 3,
    Win = 4,
    Shibai = 5,
}

/// <summary>
/// JuBaoPenSelect is 0, the only member.
/// </summary>
public enum GameEndStep
{
    JuBaoPenSelect
}

/// <summary>
/// 玩家状态
/// </summary>
public enum PlayerState
{
    NULL = 0,
    NotReady = 1,
    Ready = 2,
    Leave = 3,
    Playing = 4,
    Win = 5,
    GiveUp = 6
}

/// <summary>
/// Values start at 1, so 0 is not an error code here.
/// </summary>
public enum QuickStartReqErrorCode
{
    ROOM_IS_FULL = 1,
}

#region Room2V2

/// <summary>
/// 创建二人房断线重连后，服务器返回的状态
/// 对应ServerStateDefine文件中的值
/// </summary>
public enum Room2v2Step
{
    Start = 0,
    Choose = 1,
    QuickStart = 2,
    Invite = 3,
    Zhaoji = 4
}

/// <summary>
/// 跟服务器通讯的 2v2步骤 期望得到
/// </summary>
public enum RoomStep
{
    Select = 0,
}

public enum MianPeiStep
{
    Select = 0,
}


public enum ShuangBeiStep
{
    Select = 0,
}

/// <summary>
/// 房间请求 2v2错误码
/// </summary>
public enum Room2V2ReqErrorCode
{
    NO_ERR = 0,                  //没有错误
    GROUP_FULL = -1,             //房间已满
    GROUP_NOT_EXIST = -2,        //房间不存在
    USER_ALREADY_IN_GROUP = -3,  //用户已经在队伍里（处于 RedisDefine.Client_Ready_Status_ReadyGroup状态）
    INVALID_PARAM = -4,          //无效的参数
    FELLOW_NOT_READY = -5,       //队友未处于准备状态
    ALREADY_IN_OTHER_GAME = -6,  //已经在其他游戏中
    CHIP_NOT_ENOUGH = -7,        //筹码不足
    FELLOW_CHIP_NOT_ENOUGH = -8, //队友筹码不足
    NOT_CAPTAIN = -9,            //非队长
    NO_ROOM_SELECTED = -10,      //房间未选择
    GROUP_IN_GAME = -11,         //组已经开始游戏
    FELLOW_ALREADY_IN_OTHER_GAME =  -13,//队友已经在其他游戏中
    SYSTEM_ERR = -999            //系统错误
}

#endregion

/// <summary>
/// 房间消息
/// </summary>
public static class RoomNotification
{
    public const string RoomDestory = "RoomDestory";

    /// <summary>
    /// 改变了某一房间的在线人数
    /// </summary>
    public const string RefreshRoomList = "RefreshRoomList";

    /// <summary>
    /// 进入游戏
    /// </summary>
    public const string EnterGame = "EnterGame";

    public const string ReqEnterGame = "ReqEnterGame";

    public const string RoomMoreEnterGame = "RoomMoreEnterGame";

    /// <summary>
    /// 重置RoomMore界面改变等待服务器返回进入桌子请求的状态
    /// </summary>
    public const string ResetWaitForResult = "ResetWaitForResult";

    public const string GetLockReturn = "GetLockReturn";


    /// <summary>
    /// 房间数据前端逻辑分离
    /// </summary>
    public const string InitRoomMore = "InitRoomMore";
    //进入房间后得到的信息
    public const string InitRoomRight = "InitRoomRight";
    /// <summary>
    /// 重置RoomMore界面中得教学引导气泡
    /// </summary>
    public const string RoomTeachPopReset = "TeachPopReset";

    /// <summary>
    /// 取消进入房间请求
    /// </summary>

    public const string CancelEnterRoom = "CancelEnterRoom";
    /// <summary>
    /// 退回到主界面
    /// </summary>
    public const string Room2v2BackToMain = "Room2v2BackToMain";

    /// <summary>
    /// 显示换装国标立绘
    /// </summary>
    public const string RoomShowAvatar = "RoomShowAvatar";
}

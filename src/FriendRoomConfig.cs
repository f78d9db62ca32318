/*
 * 好友房配置。
 * */
public class FriendRoomConfig
{
    /// <summary>
    /// Game the play mode belongs to; it is sent back as gameId in the options and create requests.
    /// </summary>
    public int gameId;
    public int id;  //服务器用于标记可选能玩法的唯一id，在选择玩法的接口使用
    public string name;
    public string playMode;  //同一游戏唯一，服务器用这个在create参数中组装协议
}

/*
 * 好友房语音点击聊天数据。
 * */
public class FriendRoomYuyinArgu
{
    /// <summary>
    /// Length of the voice clip in seconds.
    /// </summary>
    public float duraion;   //语音秒数
    public int localSeatId;   //座位id
}

using UnityEngine;

/// <summary>
/// Where the info panel was opened from decides which request is sent and how the panel closes.
/// </summary>
public class ShowPersonInfoData
{
    public long userId;
    public int openFrom; 
    //1-房间大厅 selectseat2 seatInfo 发送请求，
    //2-游戏内部，坐下后，getseatinfo 发送请求,
    // 3-游戏内部快速开始，getseatinfo 发送请求，
    // 4-客户端弹窗，需要强制关闭，
    //5-房间大厅 showinfo 发送请求，
    // 6-游戏内部切回后台，主动打开，
    // 7-邮件打开带用户信息
    // -1:签到之后点击一下屏幕
    // 9-房间大厅的落水狗的恭喜信息

    public string chipNum;
    public string picUrl;
    public int seatId;
}

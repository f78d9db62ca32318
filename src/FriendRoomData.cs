/*
 * 好友房全局数据
 * */
using PureMVC.Patterns;

/// <summary>
/// Holds the current friend room. The create-table reply and the join_custom_table request each
/// install a fresh instance in the room proxy.
/// </summary>
public class FriendRoomData
{
    public int gameId;      //大厅的协议中添加的服务器字段，用于标记游戏id --- 需求：换桌的时候需要带上好友房的gameId
    public long roomId;     //用于标记123456厅   -----换桌的时候需要带上
    public long tableId;    //用于标记牌桌id   -----换桌的时候需要带上
    public string ftId = "";   //加入好友房的时候需要用到
    public int curCount;    //当前局数
    public int totalCount;  //总的局数
    public string playMode = ""; //血战到底或者血流成河的playMode
    public bool firstPlayQue;   //是否手动选缺写的
    public bool showLiuShui = true; //下局开始按钮显示

    public bool showBudgetByVote;   //发送百人闯三关后[3]会服务器个客户端分别发一个小结算面板需要被投票调用中的如果已经出了小结算面板就不能再次被调用。

    /// <summary>
    /// Write this only through roundState. The setter broadcasts RefreshFriendRoomRoundState with
    /// the new value on every set, even when the value is unchanged.
    /// </summary>
    private FriendRoomrRoundState mRoundState;
    public FriendRoomrRoundState roundState    //血战到底和血流成河通用的一个状态，本身只是一个好友房状态的状态机，该状态也不会广播，需求：当游戏没有开始的时候显示结算面板，游戏开始的时候就关
    {
        get
        {
            return mRoundState;
        }
        set
        {
            mRoundState = value;
            ApplicationFacade.Instance.SendNotification(FriendRoomNotification.RefreshFriendRoomRoundState, mRoundState);
        }
    }
}

public static class GameLocalResConfig
{
    #region 节日活动开关与倍数读取

    /// <summary>
    /// 2v2开关
    /// </summary>
    public static bool game2v2Switch = false;

    /// <summary>
    /// 2v2日期
    /// </summary>
    public static string game2v2Date = string.Empty;

    /// <summary>
    /// 2v2邀请好友分享URL
    /// </summary>
    public static string game2v2InviteFriendUrl = string.Empty;


    /// <summary>
    /// 分饺子活动开关
    /// </summary>
    public static bool doubleEggSwitch = false;

    /// <summary>
    /// 分饺子活动开始日期
    /// </summary>
    public static string doubleEggTime = string.Empty;

    /// <summary>
    /// 分饺子活动开始时间戳
    /// </summary>
    public static long doubleEggTimeStamp = 0;

    /// <summary>
    /// 分饺子活动结束时间戳
    /// </summary>
    public static long doubleEggDivideTimestamp = 0;

    /// <summary>
    /// 是否展示分饺子活动Button
    /// </summary>
    public static bool IsShowDoubleEgg
    {
        // True only while the switch is on and now is earlier than doubleEggTimeStamp. If that
        // stamp is 1000, now 999 shows the button and 1000 hides it. A stamp of 0 always hides it.
        get { return doubleEggSwitch && (FormatUtil.GetTimeStamp() < doubleEggTimeStamp && doubleEggTimeStamp != 0); }
    }

    /// <summary>
    /// 是否已经过分饺子活动
    /// </summary>
    public static bool IsAleadyDivideTime
    {
        // Does not check doubleEggSwitch. It is true once now passes the stamp, and always false
        // while the stamp is 0.
        get { return FormatUtil.GetTimeStamp() > doubleEggDivideTimestamp && doubleEggDivideTimestamp != 0; }
    }


    /// <summary>
    /// 问卷调查是否开启
    /// </summary>
	public static bool surveySwtich = false;

    #endregion
}

public enum SettleType
{
    WIN,
    LOSE
}
/// <summary>
/// AdBtnNeedClick is 4, so NormalBtnNeedClick (2) and AdBtnNeedClick can be combined as bits in one
/// int with no overlap.
/// </summary>
public enum PrizeTipsType//弹出框类型
{
    NULL = 0,
    CountDown = 1,
    NormalBtnNeedClick,
    AdBtnNeedClick = 4, //用级数，因为客户端只发一个状态...
    // Other names the callers use: without a button the pop-up closes itself by the countdown.
    NoBtn = CountDown,
    NullBtn = CountDown,
    NewBtnNeed = NormalBtnNeedClick,
    Reward = NormalBtnNeedClick,
    Fixed = NormalBtnNeedClick,
}

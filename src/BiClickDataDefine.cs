/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public enum BiClickDataDefine
{
    FirstMainMajiangProvinceRecord = 19987,
    ClickTryMajiang = 19988,
    ClickTryXL = 20006,
    ClickTryXZ = 20007,
    ClickMore = 20013,
    FirstMainbagitemBtn = 20027,
    FirstMaintaskBtn = 20028,
    FirstMainbonusBtn = 20029,
    FirstMainheadMask = 20030,
    FirstMainquityBtn = 20031,
    FirstmainRoomxueliuBtn = 20034,
    FirstmainRoomxuezhanBtn = 20035,
    FirstmainRoomFastBtn = 20036,
    FirstmainRoommoreBtn = 20037,
    FirstMainDouBtn = 20062,
    来电活动总入口 = 20322,
    hall_my_friend_btn_click = 23401,
}

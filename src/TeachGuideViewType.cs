/// <summary>
/// The screen a tutorial belongs to; the server keeps each one's step as a (view, step) int pair
/// (TeachGuideProxyEx.LoadteachGuideStep).
/// </summary>
public enum TeachGuideViewType
{
    MainUI,
    RoomUI,
    GameUI,
    GameEnd,
    Room2v2UI,
    ShuangBei,
    MianPei,
    RoomXueliuhongzhong,
    NewComer,
    NewComerLeiDa,
    GuangDong,
    YouXue,
    ErReng,
    HongZhong,
}

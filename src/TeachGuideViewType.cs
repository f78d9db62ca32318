/// <summary>
/// The screen a tutorial belongs to; the server keeps each one's step as a (view, step) int pair
/// (TeachGuideProxyEx.LoadteachGuideStep). GameConstDataMgr.Init lists the steps under the older
/// names: NewComer's 0,1,4,3 are the hall's MainStep steps, GuangDong's 0-4 the 2v2 room's and
/// HongZhong's 0-2 the red-dragon room's, so they are those views. The one-step names fit
/// several one-step views and stay apart.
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
    NewComerLeiDa,
    YouXue,
    ErReng,
    NewComer = MainUI,
    GuangDong = Room2v2UI,
    HongZhong = RoomXueliuhongzhong,
}

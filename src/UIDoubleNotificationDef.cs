/*
 * Holds the notification names the double-card mediators send and listen for; PureMVC matches
 * these strings, not the field names.
 */
using UnityEngine;

public class UIDoubleNotificationDef
{
    //消耗双倍卡
    public const string ConsumeDoubleCard = "ProductDeliverySucc";
    //购买双倍卡
    public const string BuyDoubleCard = "BuyDoubleCard";
    //视频加倍
    public const string DoubleByVieo = "DoubleByVieo";

    //设置显示隐藏
    public const string SetDoublePanelActive = "SetDoublePanelActive";
    //刷新面板
    public const string RefreshDoublePanel = "RefreshDoublePanel";
}

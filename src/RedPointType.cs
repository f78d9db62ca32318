using UnityEngine;

/// <summary>
/// NULL = 0 means no marker; the others count up from 1 in declaration order.
/// </summary>
public enum RedPointType//红点类型
{
    NULL = 0,
    kelingIcon,         //右下角的可领取图标，一般绑定到入口，不能播放透明隐藏动画
    kelingQipao,        //可领取的气泡，一般绑定到界面上，可以播放透明隐藏动画
    redPoint,       //右上角的红点
    number,         //数字 ic_task_number_1 ( 0 - 9 )
    newTab,         //new标记
}

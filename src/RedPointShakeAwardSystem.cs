/*
 * Updates the main UI shake award button's red point from piecewise_reward responses. When
 * result.action is get, the point shows only if both showpanel and canreceive are true.
 */
using UnityEngine;
using LGui;
using LitJson;
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// 摇奖系统
/// </summary>
public class RedPointShakeAwardSystem : RedPointSystemBase
{
    public const string Name = "RedPointShakeAwardSystem";
    public RedPointShakeAwardSystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        observeEventList.Add("piecewise_reward");
    }
    public override void ReceiveSeverMsg(INotification data)
    {
        // The notification name is not checked; every call is treated as a JsonResponse.
        JsonData action = ((JsonResponse)data.Body).data["result"];
        if (action != null && action["action"] != null && action["action"].ToString() == "get")//摇奖游戏结果
        {
            SetNodeState("MainUI/btn_shakeaward", action["showpanel"].ToBool() && action["canreceive"].ToBool());
        }
    }
}

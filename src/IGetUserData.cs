using UnityEngine;

/// <summary>
/// 此接口提供获取 UserData 的属性，设置 SDK 用户信息用
/// </summary>
public interface IGetUserData
{
    UserData GetUserData();
}

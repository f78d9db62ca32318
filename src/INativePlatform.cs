using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 查询状态
/// </summary>
public enum PermissionState
{
    Success,    //获取权限成功，继续操作
    Failed,     //获取权限失败，可以尝试再次请求权限或者引导用户进入设置页去打开权限
    DennyAnyTime //获取权限失败，且以后都不能申请权限了，必须引导用户进入设置页去打开权限
}

/// <summary>
/// 此接口中，if 后可以直接 return 出
/// </summary>
public interface INativePlatform
{
    IGetUserData UserDataGetter { get; set; }
    void Init(IGetUserData userDataGetter, ISDKMsgDispatcher sDKMsgDispatcher);
    /// <summary>
    /// 获取 CPU 名字 如 "Android Qualcomm snapdragon 653"
    /// </summary>
    string GetCPUName();

    /// <summary>
    /// 获取 IMEI 码
    /// </summary>
    string GetIMEIName();

    /// <summary>
    /// 是否需要从重启 scheme中拿参数
    /// </summary>
    bool IsExcuteGroupIdFromSchemeParam();

    /// <summary>
    /// 开战招集 获取 classfy 数据
    /// </summary>
    string GetGroupIdFromSchemeParam();

    /// <summary>
    /// 好友房招集 获取 teamId 数据
    /// </summary>
    string GetftIdFromSchemeParam();
    /// <summary>
    /// 微信跳转APP(三端分享) 拿apply标识 匹配验证是微信授权登录还是召集验证登录
    /// </summary>
    string GetApplyUidFromSchemeParam();
    /// <summary>
    /// 调用 Jsb_User 中 LoginSucess
    /// </summary>
    void OnLoginSuccess();
    /// <summary>
    /// 切换线路 只针对安卓
    /// </summary>
    void ChangeSvr(string svr);

    /// <summary>
    /// 目的：弹窗
    /// 例如：getVipGiftPackage
    /// </summary>
    void onCallNativeFunction(SDKCallBase sDKCallBase);

    /// <summary>
    /// 事件上(打点)
    /// </summary>
    void BIReport(string eventId, List<string> extend);

    /// <summary>
    /// Clears the values that the GetXxxFromSchemeParam methods read.
    /// </summary>
    void ClearParamFromScheme();

    string GetInstanceScheme();

    /// <summary>
    /// Checks whether the device install wx.
    /// </summary>
    void CheckWxInstall();

    /// <summary>
    /// Obtains the deep link url.
    /// </summary>
    void GetDeepLinkUrl();

    /// <summary>
    /// GetNotchHeight is read alongside IsNotchScreen.
    /// </summary>
    bool IsNotchScreen();
    int GetNotchHeight();

    //是否 有录音权限
    CheckState CheckAudioPermission();

    /// <summary>
    /// 获取Wifi信息
    /// </summary>
    string ObtainWifiInfo();

    PermissionState IsOwnRequiredPermissions();
    void RequestRecordPermission();
    void RequestPermissons();
    void RequestToSystemSeting();

    /// <summary>
    /// 是否安装了微信
    /// </summary>
    bool IsWxInstall { get; set; }

    string DeviceUUID { get; set; }

    string UniversalLink { get; set; }

    ISDKMsgDispatcher SDKMsgDispatcher { get; set; }
}

/*
 * Implements the native platform for iOS. It builds LitJson commands whose "cmd" field names the
 * native operation, wraps them in SDKCallBase subclasses and hands their ToString() text to
 * IOSSDKBase.onCallNativeFunction. Init must set SDKMsgDispatcher and UserDataGetter before any
 * command is sent, because every command is built with the dispatcher and BIReport reads the user
 * id. Scheme parameters are parsed from the UniversalLink string held in this object. Several
 * Android-only features return fixed defaults here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class SDKNativeIOS:INativePlatform
{

    public IGetUserData UserDataGetter { get; set; }

    public bool IsWxInstall { get; set; }

    public string DeviceUUID { get; set; }

    /// <summary>
    /// Starts out empty, so the split and the emptiness checks below work before any link is set.
    /// </summary>
    private string _universalLink = "";

    public string UniversalLink { get { return _universalLink; } set { _universalLink = value; } }

    public ISDKMsgDispatcher SDKMsgDispatcher { get; set; }

    /// <summary>
    /// Only stores the collaborators, and no native call happens here.
    /// </summary>
    public void Init(IGetUserData userDataGetter, ISDKMsgDispatcher sDKMsgDispatcher)
    {
        this.UserDataGetter = userDataGetter;
        this.SDKMsgDispatcher = sDKMsgDispatcher;
    }

    void GetUUID()
    {
        // Asks native code for the device UUID with a getDeviceUUID command. The method itself
        // returns nothing.
        JsonData jd = JsonData.New();
        jd["cmd"] = "getDeviceUUID";
        onCallNativeFunction(new GetDeviceUUIDCmd(jd, SDKMsgDispatcher));
    }

    void GetSystemInfo()
    {
        // Sends a getSystemVersion command and returns nothing.
        JsonData jd = JsonData.New();
        jd["cmd"] = "getSystemVersion";
        onCallNativeFunction(new GetSystemVersionCmd(jd, SDKMsgDispatcher));
    }

    /// <summary>
    /// app注册
    /// </summary>
    [Obsolete("更新至XYSDK3.0,该方法已弃用，初始化放到了UnityAppController.mm文件XYApi initWithConfig方法", true)]
    void registerApp()
    {
        // Marked Obsolete with error set to true, so any call to this method fails to compile.
        JsonData jd = new JsonData();
        jd["cmd"] = "registerApp";
        onCallNativeFunction(new RegisterAppCmd(jd, SDKMsgDispatcher));
    }

    /// <summary>
    /// ios sdk初始化
    /// </summary>
    [Obsolete("更新至XYSDK3.0,该方法已弃用，初始化放到了UnityAppController.mm文件XYApi initWithConfig方法", true)]
    void initIosSdk()
    {
        // Also obsolete as an error, so this command cannot be sent from compiled code.
        JsonData jd = JsonData.New();
        jd["cmd"] = "initSdk";
        jd["appID"] = 9999;
        jd["clientId"] = GameConnectDef.clientId;
        jd["serverUrl"] = GameConnectDef.domainIp;
        onCallNativeFunction(new InitSdkCmd(jd, SDKMsgDispatcher));
    }

    public void CheckWxInstall()
    {
        // Asks native code whether WeChat is installed, and the answer does not come back through
        // this call.
        JsonData jd = JsonData.New();
        jd["cmd"] = "isWxInstall";
        onCallNativeFunction(new IsWxInstallCmd(jd, SDKMsgDispatcher));
    }

    /// <summary>
    /// Requires Init to have run, since the user id comes from UserDataGetter.
    /// </summary>
    JsonData IOSBIReport(string eventId, List<string> extend)
    {
        string userID = UserDataGetter.GetUserData().userId.ToString();
        JsonData report = JsonData.New();
        report["cmd"] = "biReport";
        report["eventId"] = eventId;
        report["userId"] = userID;
        // count starts at 0 and changes only when extra values exist, so a null or empty list
        // still sends a count of 0.
        report["count"] = 0;
        if (extend != null && extend.Count > 0)
        {
            report["count"] = extend.Count;
            for (int i = 0; i < extend.Count; i++)
            {
                // Each key is "param0" plus the 1-based index. Three values give param01, param02
                // and param03, and a tenth value gives param010.
                report["param0" + (i + 1)] = extend[i];
            }
        }
        return report;
    }

    public void BIReport(string eventId, List<string> extend)
    {
        JsonData report = IOSBIReport(eventId, extend);
        onCallNativeFunction(new BiReportCmd(report, SDKMsgDispatcher));
    }

    public void ChangeSvr(string svr)
    {

    }

    public void ClearParamFromScheme()
    {
        // The local link is cleared before native code is told to drop its copy, so the scheme
        // getters find no link from here on.
        UniversalLink = "";
        ClearDeepLinkUrl();
    }

    void ClearDeepLinkUrl()
    {
        JsonData jd = JsonData.New();
        jd["cmd"] = "clearDeepLinkurl";
        onCallNativeFunction(new ClearDeepLinkurlCmd(jd, SDKMsgDispatcher));
    }

    public string GetInstanceScheme()
    {
        // iOS has no intent scheme here, and links are read from UniversalLink instead.
        return string.Empty;
    }

    public void onCallNativeFunction(SDKCallBase sDKCallBase)
    {
        // Every command goes to native code as its ToString() text through the statically linked
        // entry point.
        IOSSDKBase.onCallNativeFunction(sDKCallBase.ToString());
    }

    public void GetDeepLinkUrl()
    {
        JsonData jd = JsonData.New();
        jd["cmd"] = "getDeepLinkurl";
        onCallNativeFunction(new GetDeepLinkurlCmd(jd, SDKMsgDispatcher));
    }

    public bool IsNotchScreen()
    {
        return false;
    }

    public int GetNotchHeight()
    {
        return 0;
    }

    public PermissionState IsOwnRequiredPermissions()
    {
        return PermissionState.Failed;
    }

    /// <summary>
    /// An explicit interface implementation, so it can only be reached through an INativePlatform
    /// reference.
    /// </summary>
    string INativePlatform.ObtainWifiInfo()
    {
        return null;
    }

    public CheckState CheckAudioPermission()
    {
        // The native int is cast straight to CheckState, so both sides must use the same values.
        return (CheckState)IOSSDKBase.CallCheckAudioPermission();
    }

    public void RequestRecordPermission()
    {
        IOSSDKBase.CallRequestRecordPermission();
    }

    public void RequestPermissons()
    {

    }

    public void RequestToSystemSeting()
    {

    }

    public string GetApplyUidFromSchemeParam()
    {
       // Parsed from UniversalLink with StringUtils.getUniversalLinkParam, not from an intent as
       // on Android.
       return StringUtils.getUniversalLinkParam(UniversalLink, "applyUid");
    }

    public string GetftIdFromSchemeParam()
    {
        return StringUtils.getUniversalLinkParam(UniversalLink, "ftId");
    }

    public string GetGroupIdFromSchemeParam()
    {
        // UniversalLink must not be null here. Only the text between the first and second '?' is
        // parsed, so "app/path?groupid=5&a=1" yields "groupid=5&a=1", and a link with no '?'
        // returns empty.
        string[] split = UniversalLink.Split('?');
        if (split.Length >= 2)
        {
            string groupid = "groupid";
            string GroupId = StringUtils.getQueryVariable(split[1], groupid);
            Debug.Log("groupid:" + GroupId);
            return GroupId;
        
        }
        return string.Empty;
    }

    public bool IsExcuteGroupIdFromSchemeParam()
    {
         // Unlike the Android version, any non-empty link counts here, whether or not it carries a
         // groupid.
         if (string.IsNullOrEmpty(UniversalLink))
        {
            return false;
        }
        return true;
    }

    public string GetIMEIName()
    {
        return string.Empty;
    }

    public string GetCPUName()
    {
        return string.Empty;
    }

    public void OnLoginSuccess()
    {

    }
}

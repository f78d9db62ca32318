/*
 * Bridges the game to the Android activity through JNI. Init fetches currentActivity from
 * UnityPlayer and keeps it in SDKJo, and each later method calls a Java method on that object by
 * name. Every method that calls Java checks SDKJo first. Before Init, or when there is no
 * activity, those methods skip the call and return a fixed default such as an empty string, 0,
 * false, Failed or null. SDK commands travel to onCallJavaFunction as the command's ToString()
 * text. Scheme parameters are picked by key out of the launch intent's scheme string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;

public class SDKNativeAndroid : INativePlatform
{
    /// <summary>
    /// Java class and static field that Init reads to reach the running activity.
    /// </summary>
    private const string javaClassName = "com.unity3d.player.UnityPlayer";
    private const string javaObjectName = "currentActivity";
    /// <summary>
    /// Both stay null until Init runs, and every Java call below is guarded on SDKJo.
    /// </summary>
    private AndroidJavaClass SDKJc;
    private AndroidJavaObject SDKJo;

    public IGetUserData UserDataGetter { get; set; }

    /// <summary>
    /// These properties only hold values for callers, and this class itself reads none of them.
    /// </summary>
    public bool IsWxInstall { get; set; }

    public string DeviceUUID { get; set; }

    public string UniversalLink { get; set; }

    public ISDKMsgDispatcher SDKMsgDispatcher { get; set; }

    /// <summary>
    /// Must run first. Until it does, SDKJo is null and the Java-backed methods return their
    /// defaults.
    /// </summary>
    public void Init(IGetUserData userDataGetter, ISDKMsgDispatcher sDKMsgDispatcher)
    {
        this.UserDataGetter = userDataGetter;
        this.SDKMsgDispatcher = sDKMsgDispatcher;
        SDKJc = new AndroidJavaClass(javaClassName);
        SDKJo = SDKJc.GetStatic<AndroidJavaObject>(javaObjectName);

    }

    /// <summary>
    /// extend--String array of any variable parameters
    /// </summary>
    public void BIReport(string eventId, List<string> extend)
    {
        if (SDKJo == null)
        {
            return;
        }

        if (extend == null)
        {

            // A null list is replaced by a one-element placeholder array, so the Java method
            // always receives a non-null string array.
            SDKJo.Call("BIReport", eventId, new[] { "NaLL" });
            return;
        }

        // The list is copied into a string array and passed along with eventId.
        SDKJo.Call("BIReport", eventId, extend.ToArray());
    }

    public void ChangeSvr(string svr)
    {
        if (SDKJo == null)
        {
            return;
        }

        SDKJo.Call("ChangeServerTest", svr);
    }

    public CheckState CheckAudioPermission()
    {


        if (SDKJo != null)
        {
            // The Java int is cast straight to CheckState, so the codes on the Java side must
            // match the enum's values.
            return (CheckState)SDKJo.Call<int>("CheckAudioPermission");
        }

        // With no activity, the audio permission is reported as missing.
        return CheckState.STATE_NO_PERMISSION;
    }

    public void CheckWxInstall()
    {

    }

    public void ClearParamFromScheme()
    {
        if (SDKJo != null)
        {
            SDKJo.Call("ClearParamFromScheme");
        }
    }

    public void GetDeepLinkUrl()
    {

    }

    public string GetInstanceScheme()
    {
        if (SDKJo != null)
        {
            // Raw scheme string from the launching intent, which GetParamFromScheme parses by key.
            return SDKJo.Call<string>("GetIntentSchemeParam");
        }
        return string.Empty;
    }


    /// <summary>
    /// Looks up one query key in the launch scheme. A null or empty scheme returns empty at once,
    /// with no parsing.
    /// </summary>
    string GetParamFromScheme(string param) {
        string scheme = GetInstanceScheme();
        Debug.Log("GetParamFromScheme:"+ scheme);
        if (string.IsNullOrEmpty(scheme))
        {
            return string.Empty;
        }
        return StringUtils.getQueryVariable(scheme, param);
    }

    public string GetApplyUidFromSchemeParam()
    {
       return GetParamFromScheme("applyUid");
    }

    public int GetNotchHeight()
    {
        if (SDKJo != null)
        {
            // Java returns the height as text. A reply of "80" gives 80, while "" or null fails
            // TryParse and gives 0.
            string r = SDKJo.Call<string>("getNotchHeight");
            int h;
            if (Int32.TryParse(r, out h))
            {
                return h;
            }
            return 0;
        }
        return 0;
    }

    public bool IsNotchScreen()
    {
        if (SDKJo != null)
        {
            string r = SDKJo.Call<string>("isNotchScreen");
            int tmp = 0;
            // True only when the reply parses to 1, so "1" is true and "0", "true" or null are
            // false.
            if (Int32.TryParse(r, out tmp) && tmp == 1)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public PermissionState IsOwnRequiredPermissions()
    {
        if (SDKJo != null)
        {
            // The reply must not be null, since Equals is called on it.
            string result = SDKJo.Call<string>("IsOwnRequiredPermissions");
            Debug.Log("unity IsOwnRequiredPermissions: " + result);
            // "1" maps to Success, "0" to Failed, and any other text to DennyAnyTime.
            if (result.Equals("1"))
            {
                return PermissionState.Success;
            }
            else if (result.Equals("0"))
            {
                return PermissionState.Failed;
            }
            else
            {
                return PermissionState.DennyAnyTime;
            }
        }
        // With no activity the state is Failed, not DennyAnyTime.
        return PermissionState.Failed;
    }


    public void onCallNativeFunction(SDKCallBase sDKCallBase)
    {
        if (SDKJo == null)
        {
            return;
        }
        // Before Init the command is dropped with no error and no reply.
        SDKJo.Call("onCallJavaFunction", sDKCallBase.ToString());
    }

    public void RequestPermissons()
    {
        if (SDKJo != null)
        {
            // The Java method is called by this exact name, spelling included.
            SDKJo.Call("RequstPermissions");
        }
        else
        {
            Debug.Log("SDKJo is null");
        }

    }

    public void RequestRecordPermission()
    {
        if (SDKJo != null)
        {
            SDKJo.Call("RequestRecordPermission");
        }
    }

    public void RequestToSystemSeting()
    {
        Debug.Log("RequestToSystemSeting");
        if (SDKJo != null)
        {
            SDKJo.Call("OpenSettingIntentForResult");
        }
        else
        {
            Debug.Log("SDKJo is null");
        }
    }

    public string ObtainWifiInfo()
    {
        if (SDKJo == null)
        {
            // With no activity this returns null, unlike the other getters, which return an empty
            // string.
            return null;
        }
        return SDKJo.Call<string>("ObtainWifiInfo");
    }

    public string GetftIdFromSchemeParam()
    {
        return GetParamFromScheme("ftId");
    }

    public string GetGroupIdFromSchemeParam()
    {
        return GetParamFromScheme("groupid");
    }

    public bool IsExcuteGroupIdFromSchemeParam()
    {
        // True only when the scheme has a non-empty groupid value. GetGroupIdFromSchemeParam
        // parses the scheme again to fetch that value.
        string uuid = GetParamFromScheme("groupid");
        if (string.IsNullOrEmpty(uuid))
        {
            return false;
        }
        return true;
    }

    public string GetIMEIName()
    {
        if (SDKJo != null)
        {
            try
            {
                // Asking the activity for the "phone" system service yields the TelephonyManager,
                // and both SIM slots are then read from it.
                AndroidJavaObject telephonyManager = SDKJo.Call<AndroidJavaObject>("getSystemService", "phone");
                if (telephonyManager != null)
                {
                    string imeiSlot0 = telephonyManager.Call<string>("getImei", 0);
                    string imeiSlot1 = telephonyManager.Call<string>("getImei", 1);
                    // With no value in slot 1, slot 0 is returned as it is, which may itself be
                    // null or empty.
                    if (string.IsNullOrEmpty(imeiSlot1))
                    {
                        return imeiSlot0;
                    }
                    else if (!string.IsNullOrEmpty(imeiSlot0))
                    {
                        string imei = "";
                        // With both slots set, the one that sorts first by CompareTo wins, so the
                        // choice does not change from call to call. For example "222" and "111"
                        // give "111", and equal values give slot 0.
                        if (imeiSlot0.CompareTo(imeiSlot1) <= 0)
                            imei = imeiSlot0;
                        else
                            imei = imeiSlot1;
                        return imei;
                    }
                }
            }
            catch (Exception e)
            {
                // Failures on the Java side arrive here as exceptions, which are logged and turned
                // into an empty result.
                Debug.LogException(e);
            }
            // Also reached when slot 1 is set but slot 0 is empty, which likewise gives an empty
            // string.
            return string.Empty;
        }
        return string.Empty;
    }

    public string GetCPUName()
    {
        if (SDKJo != null)
        {
            return SDKJo.Call<string>("getCPUName");
        }
        return string.Empty;
    }

    public void OnLoginSuccess()
    {
    }
}

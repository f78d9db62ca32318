/*
 * Caches device and graphics details from SystemInfo at Init and answers device-adaptation
 * questions. The curved-screen and bottom-bar checks compare the cached model, ignoring case, with
 * model lists read once from the Config/ModelAdaptationConfig JSON resource. Notch and permission
 * queries are forwarded to the TalnotiaSDK singleton. The anti-aliasing check matches the CPU name
 * that TalnotiaSDK reports against GameConstDataMgr.openAntiAliasingModelDic, and that result sets
 * the quality for the scene camera.
 */
using LitJson;
using MiniPool;
using System.Collections.Generic;
using UnityEngine;

public class DeviceInfoManager : MonoSingleton<DeviceInfoManager>
{
    public string deviceName;
    public string deviceModel;
    public string deviceUniqueIdentifier;
    public int systemMemorySize;
    public string graphicsDeviceName;
    public int graphicsMemorySize;
    public bool graphicsMultiThreaded;
    public string graphicsDeviceVersion;
    public int graphicsShaderLevel;
    public int processorCount;
    public int processorFrequency;
    public string processorType;
    public UnityEngine.Rendering.GraphicsDeviceType graphicsDeviceType;
    public int appleVer;

    List<string> mCurvedScreenModels = new List<string>();
    List<string> mBottomBarModels = new List<string>();
    /// <summary>
    /// Set after the first complete parse, so the JSON is read only once. Both model lists are
    /// filled in that single pass.
    /// </summary>
    private bool mIsParse;

    protected override void Init()
    {

        base.Init();
        deviceName = SystemInfo.deviceName;
        //配置信息当前发现是大写并且带空格。需要做相应转换
        //例如 26 CPH1819
        deviceModel = SystemInfo.deviceModel;
        deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
        systemMemorySize = SystemInfo.systemMemorySize;
        graphicsDeviceName = SystemInfo.graphicsDeviceName;
        graphicsMemorySize = SystemInfo.graphicsMemorySize;
        graphicsMultiThreaded = SystemInfo.graphicsMultiThreaded;
        graphicsDeviceVersion = SystemInfo.graphicsDeviceVersion;
        graphicsShaderLevel = SystemInfo.graphicsShaderLevel;
        processorCount = SystemInfo.processorCount;
        processorFrequency = SystemInfo.processorFrequency;
        processorType = SystemInfo.processorType;
        graphicsDeviceType = SystemInfo.graphicsDeviceType;
    }

    public bool IsBottomBar()
    {
        if (!mIsParse)
        {
            ParseSpecialModelParam();
        }
        for (var i = 0; i < mBottomBarModels.Count; i++)
        {
            // Whole-string match that ignores case. A listed CPH1819 matches cph1819, but not a
            // model string with extra text around it.
            if (GetDeviceModel().ToLower().Equals(mBottomBarModels[i].ToLower()))
            {
                return true;
            }

        }
        return false;
    }

    public bool IsCurvedScreen()
    {
        if (!mIsParse)
        {
            ParseSpecialModelParam();
        }
        for (var i = 0; i < mCurvedScreenModels.Count; i++)
        {
            // Uses the same whole-string, case-insensitive comparison as IsBottomBar.
            if (GetDeviceModel().ToLower().Equals(mCurvedScreenModels[i].ToLower()))
            {
                return true;
            }

        }

        return false;
    }

    public bool IsNotchScreen()
    {
        return MonoSingleton<TalnotiaSDK>.Instance.IsNotchScreen();
    }

    public int GetNotchHeight()
    {
        return MonoSingleton<TalnotiaSDK>.Instance.GetNotchHeight();
    }

    private string GetDeviceModel()
    {
        return deviceModel;
    }

    public void CheckReqPermissions(System.Action successCallback = null, System.Action failedCallback = null)
    {
        // Only the exact Success state runs successCallback.
        if (MonoSingleton<TalnotiaSDK>.Instance.IsOwnRequiredPermissions() == PermissionState.Success)
        {
            if(successCallback != null)
            {
                successCallback();
            }
        }
        else
        {
            if(failedCallback != null)
            {
                // The failure callback runs before the permission request, not after its result.
                failedCallback();
            }
            MonoSingleton<TalnotiaSDK>.Instance.RequestPermissons();
        }
    }

    #region 设置场景中的相机的状态

    public void CheckSceneCameraQualityState()
    {
        // Looks the camera up by the object name Camera. If no such object exists, the
        // anti-aliasing setting is left unchanged.
        GameObject cameraObj = GameObject.Find("Camera");
        if (cameraObj != null)
        {
            Camera cameraComponent = cameraObj.GetComponent<Camera>();
            if (cameraComponent != null && CheckCanOpenAntiAliasing())
            {
                cameraComponent.allowMSAA = true;

                // Four-sample MSAA is set for the whole quality level, after MSAA has been allowed
                // on this camera.
                QualitySettings.antiAliasing = 4;
            }
            else
            {
                // A missing Camera component or an unsupported CPU turns anti-aliasing off.
                QualitySettings.antiAliasing = 0;
            }
        }
    }


    /// <summary>
    /// 检查CPU是否支持开启抗锯齿
    /// </summary>
    /// <returns></returns>
    public bool CheckCanOpenAntiAliasing()
    {

        bool mIsIntercepted = false;
        Dictionary<string, List<string>> dic = GameConstDataMgr.openAntiAliasingModelDic;
        // Missing config, or an empty CPU name below, means no anti-aliasing.
        if (dic == null)
        {
            Debug.Log("是否支持的CPU :" + mIsIntercepted);
            return false;
        }

        string cpuName = MonoSingleton<TalnotiaSDK>.Instance.GetCPUName();

        if (string.IsNullOrEmpty(cpuName))
        {
            Debug.Log("是否支持的CPU :" + mIsIntercepted);
            return false;
        }

        // Only the first key found inside the CPU name decides, and the loop stops either way. The
        // result is true only if one of that key's list entries is also in the CPU name. Any other
        // list gives false, even if a later key would have matched.
        foreach (KeyValuePair<string, List<string>> param in dic)
        {
            List<string> value = param.Value;
            if (string.IsNullOrEmpty(param.Key) || value == null)
                continue;

            if (cpuName.Contains(param.Key))
            {
                for (int i = 0; i < value.Count; i++)
                {
                    if (cpuName.Contains(value[i]))
                    {
                        mIsIntercepted = true;
                        break;
                    }
                }
                break;
            }
        }
        Debug.Log("CPU是否支持抗锯齿 :" + mIsIntercepted);
        return mIsIntercepted;
    }

    #endregion

    /// <summary>
    /// 解析曲面屏,底部导航栏机型
    /// </summary>
    void ParseSpecialModelParam()
    {
        TextAsset jsonText = Resources.Load<TextAsset>("Config/ModelAdaptationConfig");
        JsonReader reader = new JsonReader(jsonText.text);
        JsonData jd = JsonMapper.ToObject(reader);
        // The root is read as an array. Each element may carry CurvedScreen and BottomBar arrays,
        // whose entries are copied as strings.
        for (var i = 0; i < jd.Count; i++)
        {
            var item = jd[i];
            if (item != null && item["CurvedScreen"] != null)
            {
                for (var l = 0; l < item["CurvedScreen"].Count; l++)
                {
                    mCurvedScreenModels.Add(item["CurvedScreen"][l].ToString());
                }
            }
            if (item != null && item["BottomBar"] != null)
            {
                for (var j = 0; j < item["BottomBar"].Count; j++)
                {
                    mBottomBarModels.Add(item["BottomBar"][j].ToString());
                }
            }
        }

        // The JsonData goes back to its pool; only the copied strings are kept.
        JsonDataPool.Instance.Push(jd);
        // Set last, so a parse that throws is attempted again on the next query.
        mIsParse = true;
    }

    public override void Dispose() { }
}

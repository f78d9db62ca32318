/*
 * Switches a rig of three child cameras: a main camera, a static own camera and a near camera
 * aimed at a single wall tile. Awake has to run first, because it finds all three by child name
 * and applies the device's anti-aliasing choice. Every public switch ends by reporting its own
 * notification name to TransMgr.Instance.TransCompleted. RegisterMediator attaches the
 * CameraMgrMediator that calls these methods from notifications.
 */
using UnityEngine;
public class CameraMgrPanel : Panel
{
    private float v_angle = 45.0f;
    private float v_distance = 0.5f;
    private float v_Xoffset = 0.25f;
    public const string CameraMgrMediatorName = "CameraMgrPanelMediator";
    /// <summary>
    /// Static, so it is shared across instances and overwritten by each Awake.
    /// </summary>
    public static Camera ownCamera;
    
    private Camera mainCamera;// 组合摄像机
    private Camera nearCamera;

    private void Awake()
    {
        mainCamera = transform.Find("MainCamera").gameObject.GetComponent<Camera>();
        ownCamera = transform.Find("OwnCamera").gameObject.GetComponent<Camera>();
        nearCamera = transform.Find("NearCamera").gameObject.GetComponent<Camera>();

        // When allowed, 4-sample MSAA is turned on for the main and near cameras. ownCamera's
        // allowMSAA is written only in the disabled branch.
        if (MonoSingleton<DeviceInfoManager>.Instance.CheckCanOpenAntiAliasing())
        {
            QualitySettings.antiAliasing = 4;
            mainCamera.allowMSAA = true;
            nearCamera.allowMSAA = true;
        }
        else
        {
            QualitySettings.antiAliasing = 0;
            mainCamera.allowMSAA = false;
            ownCamera.allowMSAA = false;
            nearCamera.allowMSAA = false;
        }
    }

    public void HuOwnCamera()
    {
        if (CameraMgrPanel.ownCamera != null)
        {
            CameraMgrPanel.ownCamera.gameObject.SetActive(false);
        }
        TransMgr.Instance.TransCompleted("HuOwnCamera");
    }

    /// <summary>
    /// 隐藏组合摄像机
    /// </summary>
    public void HideMainCamera()
    {
        mainCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示组合摄像机
    /// </summary>
    public void ShowMainCamera()
    {
        mainCamera.gameObject.SetActive(true);
    }

    /// <summary>
    /// 重置主角摄像机
    /// </summary>
    public void ResetOwnCamera()
    {
        if (ownCamera != null)
        {
            ownCamera.gameObject.SetActive(true);
        }

        if (mainCamera != null && !mainCamera.gameObject.activeSelf)
        {
            mainCamera.gameObject.SetActive(true);
        }
        if (nearCamera != null)
        {
            nearCamera.gameObject.SetActive(false);
        }
        TransMgr.Instance.TransCompleted("ResetOwnCamera");
    }

    public void ChangeToNearCamera(WallMJ target)
    {
        RefreshNearCameraPos(target);
        // Runs even when the refresh returned early on a bad target, so the camera still switches.
        SetNearCameraState(true);
        TransMgr.Instance.TransCompleted("ChangeToNearCamera");
    }

    private void RefreshNearCameraPos(WallMJ target)
    {
        if (target == null||target.wallmj  == null)
        {
            UnityEngine.Debug.LogError(" RefreshNearCameraPos target = null");
            return;
        }
        if (nearCamera == null)
        {
            UnityEngine.Debug.LogError("RefreshNearCameraPos nearCamera = null");
            return;
        }
        var position = target.wallmj.transform.position;
        var wallIndex = target.wallIndex;

        Vector3 temp_vector3d;
        // Degrees to radians: 45 * 2π / 360 ≈ 0.785. With v_distance 0.5, the Z and Y offsets both
        // come to about 0.354.
        float angel = v_angle * Mathf.PI * 2 / 360;
        float v_Zoffset = v_distance * Mathf.Cos(angel);
        float v_Yoffset = v_distance * Mathf.Sin(angel);
        // typeState is 0 for wall indexes 0 and 1 and 1 for indexes 2 and 3. Even indexes offset
        // along x and odd ones along z, with the sign set by typeState.
        int typeState = wallIndex / 2;
        //偶数
        if (wallIndex %2 == 0)
        {
            // typeState sets the x sign for even indexes.
            temp_vector3d.x = typeState == 1 ? position.x + v_Zoffset : position.x - v_Zoffset;
            temp_vector3d.z = position.z;
            temp_vector3d.y = position.y + v_Yoffset;
        }
        else//奇数
        {
            temp_vector3d.x =position.x + v_Xoffset;
            temp_vector3d.z = typeState == 1 ? position.z + v_Zoffset : position.z - v_Zoffset;
            temp_vector3d.y = position.y + v_Yoffset;
        }

        // Example: a tile at (0,0,0) with wallIndex 3 is odd with typeState 1, so the camera lands
        // at (0.25, 0.354, 0.354). With wallIndex 2 it lands at (0.354, 0.354, 0).
        nearCamera.transform.position = temp_vector3d;
        // The camera is aimed after it is placed, so the view direction follows from the chosen
        // offset.
        nearCamera.transform.LookAt(target.wallmj.transform);

    }

    /// <summary>
    /// Makes the near camera exclusive: true shows it and hides the own and main cameras, and false
    /// does the reverse. Each camera is null-checked on its own.
    /// </summary>
    private void SetNearCameraState(bool state)
    {
        if (nearCamera != null)
        {
            nearCamera.gameObject.SetActive(state);
        }
        if (ownCamera != null)
        {
            ownCamera.gameObject.SetActive(!state);
        }

        if (mainCamera != null)
        {
            mainCamera.gameObject.SetActive(!state);
        }

    }
    protected override void InitDataAndSetComponentState()
    {

    }
    protected override void RegisterComponent()
    {

    }
    protected override void RegisterMediator()
    {
        // Passes this panel as view component, which the mediator casts back to call the camera
        // switches.
        AddMediator(new CameraMgrMediator(CameraMgrMediatorName, this));
    }
    protected override void InitPanel()
    {

    }
}

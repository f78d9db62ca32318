/*
 * Loads the "Avatar/MainLight" prefab once through LGuiGlobal.Tool.LoadImmediate and instantiates
 * it as a light that survives scene loads. Callers can then set its world rotation. CreateLight
 * returns early while a light exists. Dispose only drops the reference and leaves the instance in
 * the scene.
 */
using UnityEngine;
using LGui;

public class LightManager : Singleton<LightManager>
{
    private GameObject light;

    public void CreateLight()
    {
        string lightName = "MainLight";
        if (light != null)
        {
            return;
        }

        LGuiGlobal.Tool.LoadImmediate(lightName, "Avatar/" + lightName, (name, obj) =>
        {
            if (obj == null)
            {
                Debug.LogError("Load module error!!! name == " + lightName);
                return;
            }

            light = GameObject.Instantiate(obj as GameObject);
            light.name = "MainLight";
            GameObject.DontDestroyOnLoad(light);
        });
    }

    /// <summary>
    /// 修改光源角度变化
    /// </summary>
    /// <param name="eulerAngle"></param>
    public void ChangeEulerAngle(Vector3 eulerAngle)
    {
        if (light != null)
        {
            // Sets the world rotation in degrees. Nothing happens until the light has loaded.
            light.transform.eulerAngles = eulerAngle;
        }
    }

    public override void Dispose()
    {
        light = null;
    }


}

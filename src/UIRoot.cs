using System.Reflection;
using UnityEngine;

/// <summary>
/// The root of the interface: the "UIRoot" canvas, with the UI camera, under which every screen is
/// placed. Its SelfAdaption fits it to the screen and keeps it across scene loads.
/// </summary>
public static class UIRoot
{
    static GameObject s_root;

    /// <summary>
    /// Made on first use when InitRoot has not run yet.
    /// </summary>
    public static GameObject RootObject
    {
        get
        {
            if (s_root == null)
            {
                InitRoot(false);
            }
            return s_root;
        }
    }

    public static SelfAdaption SelfAdaption
    {
        get { return RootObject.GetComponent<SelfAdaption>(); }
    }

    public static Canvas Canvas
    {
        get { return SelfAdaption.Canvas; }
    }

    public static RectTransform CanvasRectTransform
    {
        get { return SelfAdaption.CanvasTransform; }
    }

    public static Camera RootCamera
    {
        get { return Canvas.worldCamera; }
    }

    /// <summary>
    /// Makes the root if there is none; isClear destroys an existing root, with every screen under
    /// it, and makes a new one.
    /// </summary>
    public static void InitRoot(bool isClear)
    {
        if (s_root != null && isClear)
        {
            Object.Destroy(s_root);
            s_root = null;
        }
        if (s_root != null)
        {
            return;
        }

        // Built inactive, so SelfAdaption wakes and fits the screen once its parts are set.
        var root = new GameObject("UIRoot", typeof(RectTransform));
        root.SetActive(false);
        var camera = new GameObject("UICamera").AddComponent<Camera>();
        camera.orthographic = true;
        camera.transform.SetParent(root.transform, false);
        var canvas = root.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.worldCamera = camera;
        var adaption = root.AddComponent<SelfAdaption>();
        // The parts the root prefab's SelfAdaption is given in the editor.
        SetField(adaption, "m_Camera", camera);
        SetField(adaption, "m_Canvas", canvas);
        SetField(adaption, "m_CanvasTransform", root.transform);
        root.SetActive(true);
        s_root = root;
    }

    static void SetField(SelfAdaption adaption, string name, object value)
    {
        typeof(SelfAdaption).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(adaption, value);
    }
}

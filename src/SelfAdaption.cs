/*
 * Fits an orthographic camera and a canvas to the screen around a standard design resolution. Init
 * keeps the full standard width on screens narrower than the standard aspect, or the full standard
 * height on wider ones, and sizes the canvas to match. SetCamerSize and ResetCamerSize later zoom
 * the camera to a picture and back.
 */
using UnityEngine;

public class SelfAdaption : MonoBehaviour
{
    [SerializeField]
    private int m_StandardWidth = 1280;
    public int StandardWidth
    {
        get { return m_StandardWidth; }
    }
    [SerializeField]
    private int m_StandardHeight = 720;
    public int StandardHeight
    {
        get { return m_StandardHeight; }
    }

    public float Width { get; private set; }
    public float Height { get; private set; }

    [SerializeField]
    private Camera m_Camera;

    [System.NonSerialized]
    private int m_ScreenWidth;
    [System.NonSerialized]
    private int m_ScreenHeight;

    [SerializeField]
    private Canvas m_Canvas;
    public Canvas Canvas
    {
        get { return m_Canvas; }
    }

    [SerializeField]
    private RectTransform m_CanvasTransform;
    public RectTransform CanvasTransform
    {
        get { return m_CanvasTransform; }
    }

    public Vector2 Size
    {
        get { return new Vector2(Width, Height); }
    }

    private void Init()
    {
        m_Camera.farClipPlane = 20000; //增加相机的远裁剪面的距离

        m_ScreenWidth = Screen.width;
        m_ScreenHeight = Screen.height;

        float standardHalfH = StandardHeight / 2f;
        float standardAspect = StandardWidth * 1f / StandardHeight;
        realAspect = m_ScreenWidth * 1f / m_ScreenHeight;

        //以StandardHeight适配							
        float adaptionSizeScale = (float)(standardAspect / realAspect);

        // With 1280x720: a 1024x768 screen (aspect 1.33 < 1.78) gives scale 1.33, half-height 480
        // and a 1280x960 area; a 2560x1080 screen gives scale 0.75, half-height 360 and about
        // 1707x720.
        if (realAspect < standardAspect)//以StandardWidth适配
        {
            m_Camera.orthographicSize = adaptionSizeScale * standardHalfH;
            Width = StandardWidth;
            Height = StandardHeight * adaptionSizeScale;
        }
        else
        {
            m_Camera.orthographicSize = standardHalfH;
            Width = StandardWidth / adaptionSizeScale;
            Height = StandardHeight;
        }

        if (Application.isPlaying)
        {
            //横向，纵向额外添加4个像素，避免关于裁边情况
            CanvasTransform.sizeDelta = Size + Vector2.one * 4;
        }
        else
        {
            CanvasTransform.sizeDelta = Size;
        }
        
        // The size ResetCamerSize returns to.
        originHalfH = m_Camera.orthographicSize;
    }

    private void Awake()
    {
        if (Application.isPlaying)
            DontDestroyOnLoad(gameObject);
        Init();
    }

    private void Update()
    {
        // Outside play mode the layout is recomputed whenever the screen size changes.
        if (Application.isPlaying)
            return;
        if (m_ScreenWidth != Screen.width || m_ScreenHeight != Screen.height)
        {
            Init();
        }
    }

    float realAspect;
    float originHalfH;
    /// <summary>
    /// 当进入一个新的界面时自适应摄像机大小
    /// </summary>
    public void SetCamerSize(float picW, float picH)
    {
        // Reset then returns to the size in use just before this zoom; realAspect comes from Init,
        // which Awake runs.
        originHalfH = m_Camera.orthographicSize;
        //图片的宽高比
        float picRatio = picW / picH;
        // A screen wider than the picture lets its height fill the view, otherwise its width does;
        // on 16:9 a 2000x500 picture gives half-height 2000 / 1.78 / 2 ≈ 562.
        if (realAspect > picRatio)
        {
            m_Camera.orthographicSize = picH / 2f;
        }
        else
        {
            m_Camera.orthographicSize = picW / realAspect / 2f;
        }
    }

    public void ResetCamerSize()
    {
        m_Camera.orthographicSize = originHalfH;
    }
}

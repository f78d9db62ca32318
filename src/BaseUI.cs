/*
 * Base for full-screen UI panels built on Panel. It creates the panel's LGui module, places its
 * dynamic UIs, and runs optional show and hide animations that end with callbacks.
 * CreateBaseUIModule hooks a one-shot pre-render step that parks ShowImmedia dynamic UIs under
 * RootDynamic and hides ShowAfterAnim ones. PlayShowAnim reveals those hidden UIs once Update sees
 * the longest show clip finish, so subclasses must register clips with AddShowAnim/AddHideAnim
 * before playing them. Disposal hides RootDynamic before Panel's cleanup and then destroys
 * CanvasRoot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Object = UnityEngine.Object;
public abstract class BaseUI : Panel
{
    /// <summary>
    /// Flag values, so several canvases can be combined; all is 1|2|4|8 = 15. The named sets
    /// below hold the canvases their screens use (BGRoot is on under, CenterRoot on center, Root
    /// on top, RootDynamic on dynamic).
    /// </summary>
    public enum CanvasType
    {
        NULL = 0,
        under = 1,
        center = 2,
        top = 4,
        dynamic = 8,
        all = under | center | top | dynamic,
        Top = under | top,
        VIP = under | top,
        mainUICanvas = under | top,
        Main = center | top,
        HaiDiLaoYue = center | top,
        Table = top | dynamic,
        LoadingTips = top | dynamic,
        NormalOrder = top,
        GameCanvas = top,
        Common_GameLayerUp = top,
    }

    public enum UIControlType
    {
        Fix,
        notFix
    }

    private class AnimationData
    {
        public Animation animation;
        public string clipName;
    }

    public LGui.LGuiEmpty CanvasRoot;
    public LGui.LGuiCanvas CanvasUnder;
    public LGui.LGuiCanvas CanvasCenter;
    public LGui.LGuiCanvas CanvasTop;
    public LGui.LGuiEmpty CenterRoot;
    public LGui.LGuiEmpty EventStop;
    public LGui.LGuiEmpty BGRoot;
    public LGui.LGuiEmpty UnderRoot;
    public LGui.LGuiEmpty Root;

    //动态
    public LGui.LGuiCanvas CanvasDynamic;
    public LGui.LGuiEmpty RootDynamic;
    /// <summary>
    /// Subclasses override this to choose their canvases; the default is top alone (4), not one of
    /// the combined sets.
    /// </summary>
    public virtual CanvasType GetCanvasType()
    {
        return CanvasType.top;
    }
    public virtual UIControlType GetUIControlType()
    {
        return UIControlType.notFix;
    }

    /// <summary>
    /// The whole show list is played, but only the longest clip, kept in onShowMaxPlayAnim, is
    /// polled to decide when the show ends; the hide fields mirror this.
    /// </summary>
    private List<AnimationData> onShowAnimations = new List<AnimationData>();
    private AnimationData onShowMaxPlayAnim = null;
    private Action onShowPlayEnd;
    private List<AnimationData> onHideAnimations = new List<AnimationData>();
    private AnimationData onHideMaxPlayAnim = null;
    private Action onHidePlayEnd;
    enum PlayAnimType
    {
        NULL,
        Show,
        Hide
    }
    private PlayAnimType _playAnimType = PlayAnimType.NULL;
    private PlayAnimType playAnimType
    {
        get
        {
            return _playAnimType;
        }
        set
        {
            _playAnimType = value;
        }
    }
    /// <summary>
    /// Stays null until the first AddShowAnim, so null means no show clip was registered, which is
    /// not the same as a length of 0.
    /// </summary>
    private float? showAnimLen = null;
    public float? ShowAnimLen
    {
        get
        {
            return showAnimLen;
        }
    }
    private float? hideAnimLen = null;
    public float? HideAnimLen
    {
        get
        {
            return hideAnimLen;
        }
    }
    public string SortingLayerName;


    /// <summary>
    /// Stores the module in lGuiRootMgr, which PlayShowAnim reads later. The callback is kept in a
    /// field so the same delegate can unsubscribe itself from Canvas.willRenderCanvases after its
    /// first run. isCreateDynamic makes the placement run once, and the flag is set even when
    /// RootDynamic is null.
    /// </summary>
    protected LGui.LGuiRootMgr CreateBaseUIModule(LGui.LGuiBase lGuiBase, string name, int canvasIndex, string sortLayerName)
    {
        lGuiRootMgr = LGui.LGuiGlobal.Mgr.CreateModule(lGuiBase, name, canvasIndex, sortLayerName);
        OnCanvasRebuildCallBack = () =>
        {
            if (!isCreateDynamic)
            {
                if (RootDynamic != null)
                {
                    foreach (var item in lGuiRootMgr.GetDynamicUIs)
                    {
                        if (item.GetDynamicType == LGui.DynamicType.ShowImmedia)
                        {
                            item.transform.SetParent(RootDynamic.transform);
                        }
                        else if (item.GetDynamicType == LGui.DynamicType.ShowAfterAnim)
                        {
                            // Stays hidden until PlayShowAnim's end step activates it and
                            // reparents it.
                            item.gameObject.SetActive(false);
                        }
                    }
                }
                isCreateDynamic = true;
                Canvas.willRenderCanvases -= OnCanvasRebuildCallBack;
            }
        };
        Canvas.willRenderCanvases += OnCanvasRebuildCallBack;
        return lGuiRootMgr;
    }
    protected virtual void Update()
    {
        if (playAnimType == PlayAnimType.Show)
        {
            if (onShowMaxPlayAnim != null)
            {
                // The clip counts as finished when it is beyond 97%, or at most 1% while the
                // Animation plays nothing, e.g. a stopped or rewound clip. Only the longest clip
                // is polled because PlayShowAnim starts all clips together; at least one
                // AddShowAnim is needed for this callback to run.
                if ((onShowMaxPlayAnim.animation[onShowMaxPlayAnim.clipName].normalizedTime > 0.97f) ||
                    (onShowMaxPlayAnim.animation[onShowMaxPlayAnim.clipName].normalizedTime <= 0.01f && !onShowMaxPlayAnim.animation.isPlaying))
                {
                    onShowPlayEnd?.Invoke();
                    onShowPlayEnd = null;
                    playAnimType = PlayAnimType.NULL;
                }
            }
        }
        else if (playAnimType == PlayAnimType.Hide)
        {
            if (onHideMaxPlayAnim != null)
            {
                if ((onHideMaxPlayAnim.animation[onHideMaxPlayAnim.clipName].normalizedTime > 0.97f) ||
                    (onHideMaxPlayAnim.animation[onHideMaxPlayAnim.clipName].normalizedTime <= 0.01f && !onHideMaxPlayAnim.animation.isPlaying))
                {
                    onHidePlayEnd?.Invoke();
                    playAnimType = PlayAnimType.NULL;
                }
            }
        }
    }

    protected void AddShowAnim(Animation animation, string clipName)
    {
        // The first call turns null into 0, because comparing a float with a null float? is always
        // false and no clip would ever become the longest.
        showAnimLen = showAnimLen ?? 0;

        var animationData = new AnimationData()
        {
            clipName = clipName,
            animation = animation
        };
        var animLen = animation.GetClip(clipName).length;

        // The test is strictly greater, so ties keep the earlier clip; e.g. lengths 0.5, 1.2, 1.2
        // leave showAnimLen at 1.2 and onShowMaxPlayAnim on the second call's clip.
        if (animLen > showAnimLen)
        {
            showAnimLen = animLen;
            onShowMaxPlayAnim = animationData;
        }

        onShowAnimations.Add(animationData);
    }
    protected void AddHideAnim(Animation animation, string clipName)
    {
        hideAnimLen = hideAnimLen ?? 0;

        var animationData = new AnimationData()
        {
            clipName = clipName,
            animation = animation
        };
        var animLen = animation.GetClip(clipName).length;

        if (animLen > hideAnimLen)
        {
            hideAnimLen = animLen;
            onHideMaxPlayAnim = animationData;
        }

        onHideAnimations.Add(animationData);
    }
    protected void PlayShowAnim(Action onPlayEnd = null)
    {
        // Resetting first drops any end callback left from an earlier show. Only this call's
        // callback and the reveal step below run, and the caller's callback runs before the
        // reveal.
        onShowPlayEnd = null;
        onShowPlayEnd += onPlayEnd;
        onShowPlayEnd += () =>
        {
            if (lGuiRootMgr != null)
            {
                foreach (var item in lGuiRootMgr.GetDynamicUIs)
                {
                    if (item.GetDynamicType == LGui.DynamicType.ShowAfterAnim)
                    {
                        item.gameObject.SetActive(true);
                        item.transform.SetParent(RootDynamic.transform);
                    }
                }
            }
        };
        playAnimType = PlayAnimType.Show;
        for (int i = 0; i < onShowAnimations.Count; i++)
        {
            onShowAnimations[i].animation.Play(onShowAnimations[i].clipName);
        }
    }
    protected void PlayHideAnim(Action onPlayEnd)
    {
        // Hides the dynamic UIs at once instead of leaving them visible while the hide clips play.
        RootDynamic?.gameObject.SetActive(false);
        onHidePlayEnd = null;
        onHidePlayEnd += onPlayEnd;
        playAnimType = PlayAnimType.Hide;
        for (int i = 0; i < onHideAnimations.Count; i++)
        {
            onHideAnimations[i].animation.Play(onHideAnimations[i].clipName);
        }
    }
    public void StopEvent()
    {
        EventStop.AddOnClick((LGui.LGuiBase ReceiveObj, object Arguments, object backArg) => { }, null, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);
    }
    public abstract int TypeZ();

    public bool m_IsLoaded = new bool();
    System.Action m_Call;
    /// <summary>
    /// Resets the flag and stores the callback; other code must set m_IsLoaded to true. A second
    /// call before that replaces m_Call, so every coroutine still waiting ends by invoking the
    /// newest callback.
    /// </summary>
    public void StartCoOnLoadedNextFrame(Action call)
    {
        m_IsLoaded = false;
        m_Call = call;
        StartCoroutine(LoadedCo());
    }
    IEnumerator LoadedCo()
    {
        while (!m_IsLoaded)
        {
            yield return null;
        }

        // After the flag turns true, the callback still waits for the end of that frame, after
        // rendering.
        yield return new WaitForEndOfFrame();
        m_Call?.Invoke();
    }

    protected override void DestoryMethod()
    {
        CanvasRoot.Destroy();
    }

    public string UIName = "";
    private int m_UIID = -1;
    public virtual void OnInit(object initData)
    {
    }
    public virtual void OnOpen(string lastUIName)
    {
    }
    public virtual void OnClose()
    {
    }
    /// <summary>
    /// Hiding also runs Panel.OnReset, which cancels and clears the panel's timers.
    /// </summary>
    public virtual void OnHide()
    {
        OnReset();
    }
    public virtual void OnShow()
    {

    }
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public override void BeforeDispose()
    {
        RootDynamic?.gameObject.SetActive(false);
        base.BeforeDispose();
    }
    /// <summary>
    /// Declared with new, so a call through a Panel reference runs only Panel.Init, without name,
    /// ID or OnInit. Panel.Init sets m_IsInit, so Start will not run the init sequence again.
    /// </summary>
    public new void Init(string UIName, int id, object createArg)
    {
        this.UIName = UIName;
        m_UIID = id;
        Init();
        OnInit(createArg);
    }
    public int UIID { get { return m_UIID; } }
    public abstract void OnCreate(ShowUIArg createUIMsg);

    private bool isCreateDynamic = false;
    private Canvas.WillRenderCanvases OnCanvasRebuildCallBack;
    private LGui.LGuiRootMgr lGuiRootMgr;
}

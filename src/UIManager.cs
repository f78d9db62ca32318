/*
 * Keeps two registries of windows keyed by sorting layer name: one for shown windows and one for
 * windows that are created but hidden. A third registry, keyed by window name, holds sub-modules.
 * CreateUI builds a window's canvases on the layer mapped from its TypeZ value, initializes the
 * window and puts it in the hidden registry. Opening moves a window from hidden to shown and may
 * destroy or hide other windows on that layer; hiding or closing moves it back. Missing windows
 * are requested through a "CreateUI" notification and then looked up in the hidden registry.
 * Destroying disposes a window's modules, removes it from both registries, then calls OnClose and
 * Dispose.
 */
using System;
using System.Linq;
using LGui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
/// <summary>
/// Instance methods handle LGui setup and window construction, while the registries and the open,
/// close and destroy operations are static, so every caller shares them.
/// </summary>
public class UIManager : Singleton<UIManager>
{
    /// <summary>
    /// UI window names; the same list as the global UIName.
    /// </summary>
    public class UIName : global::UIName { }

    /// <summary>
    /// Chosen for each open in ShowUI; DestorySameLayer destroys without force, so only notFix
    /// windows on that layer are removed.
    /// </summary>
    public enum UIOpenAction
    {
        DestorySameLayer,//摧毁同层级的，只留一个
        HideSameLayer,//隐藏同层级非全屏的
        StayOtherSameLayer,//全部不管
    }
    public enum UIEvent
    {
        OnOpen,     // 被打开
        OnOpened,   // 被打开了
        OnClose,    // 被关闭
        OnClosed,   // 被关闭了
        OnHide,     // 不显示
        OnShow,     // 显示
        OnInit,     // 被初始化
        OnDestroy,  // 对象被释放
        OnRefresh,  // 需要刷新
        OnStartEnterAnim, // 开始进入动画
        OnCompleteEnterAnim, // 完成进入动画
        OnStartExitAnim, // 开始退出动画
        OnCompleteExitAnim, // 完成退出动画
    }



    /// <summary>
    /// Fallback layer when a TypeZ value has no mapping, the layer every canvas is created on
    /// before LGuiCanvasInit applies the mapped one, and the default for SetFxOrder.
    /// </summary>
    private const string SortingLayerName = "Default";
    /// <summary>
    /// Maps a window's TypeZ value to a sorting layer name; it is filled by MappingSortingLayerName
    /// during InitLGui, so CreateUI called before that falls back to Default for every window.
    /// </summary>
    private static Dictionary<int, string> mZ_SortingLayerNameMap = new Dictionary<int, string>();

    //激活的UI列表ss
    private static Dictionary<string, List<BaseUI>> s_UIs = new Dictionary<string, List<BaseUI>>();
    /// <summary>
    /// Created windows that are not shown, keyed by sorting layer name; ShowUI and HideUI move
    /// windows between this registry and s_UIs.
    /// </summary>
    private static Dictionary<string, List<BaseUI>> s_hideUIs = new Dictionary<string, List<BaseUI>>();
    //UI上的子模块
    private static Dictionary<string, List<ModuleUI>> s_moduleDic = new Dictionary<string, List<ModuleUI>>();
    /// <summary>
    /// Name of the window last opened through ShowUI on each sorting layer; ShowUI passes the
    /// previous entry to OnOpen before overwriting it.
    /// </summary>
    public static Dictionary<string, string> sameLayerUINameDic = new Dictionary<string, string>();

    private static GameObject s_UIManagerGo;
    private static EventSystem s_EventSystem;

    //UI事件
    public delegate void UIAnimCallBack(BaseUI UIbase, UIManager.UICallBack callBack, params object[] objs);
    /// <summary>
    /// Invoked by CloseUIWindow with the closing window and the extra arguments.
    /// </summary>
    public delegate void UICallBack(BaseUI UI, params object[] objs);

    /// <summary>
    /// Must run before CreateUI, because it fills the z-to-layer map after setting up LGui, its
    /// cache and a UIPool object. MappingSortingLayerName uses Dictionary.Add, so a second call
    /// throws on keys that already exist.
    /// </summary>
    public void InitLGui()
    {
        LGuiGlobal.InitInterface(LGuiInit.Inst);

        LGuiGlobal.InitRoot(false);
        LGuiGlobal.Mgr.m_notClearNum = 0;
        LGuiGlobal.Mgr.UiCacheInit();

        var poolRoot = LGuiGlobal.Mgr.CreateEmpty(UIRoot.RootObject, "UIPool");
        poolRoot.Activity = false;
        MappingSortingLayerName();
    }
    /// <summary>
    /// Builds the window's canvases, initializes it and registers it in the hidden registry without
    /// showing it; Init receives an ID from GetUIID, computed while the window is not yet in s_UIs.
    /// </summary>
    public void CreateUI(BaseUI ui, LGuiEmpty canvasRoot, ShowUIArg createUIMsg = null, string uiName = null)
    {
        var canvasSize = LGuiGlobal.CanvasRectTransform;
        var canvasZ = ui.TypeZ();
        var sortingLayerName = SortingLayerName;
        // Example: a TypeZ of 9000 maps to "UI", while an unmapped value such as 1234 logs an
        // error and uses Default.
        if (!mZ_SortingLayerNameMap.TryGetValue(canvasZ, out sortingLayerName))
        {
            Debug.LogError($"z = {canvasZ}, not found layerName!!!");
            sortingLayerName = SortingLayerName;
        }
        ui.SortingLayerName = sortingLayerName;
        ui.CanvasRoot = canvasRoot;

        // Each root is 4 units smaller than the canvas in both axes, so a 1920x1080 canvas gives
        // 1916x1076.
        var uiSize = canvasSize.sizeDelta - Vector2.one * 4;

        // CanvasType is tested as bit flags, so one window can get several canvases. EventStop is
        // created on the first of the under, center and top canvases whose flag is set; the
        // dynamic canvas never creates one.
        LGuiEmpty eventStop = null;
        if ((ui.GetCanvasType() & BaseUI.CanvasType.under) != 0)
        {
            var uiCanvasUnder = LGuiGlobal.Mgr.CreateCanvas(canvasRoot, $"canvasRoot_Under", -9999, SortingLayerName);
            ui.CanvasUnder = uiCanvasUnder;
            // The under canvas uses sorting order 0, center uses 400, and top and dynamic use 800,
            // so within one sorting layer top content draws over center content and center draws
            // over under.
            LGuiCanvasInit(uiCanvasUnder, uiSize, 0, canvasZ, sortingLayerName);
            eventStop = LGuiGlobal.Mgr.CreateEmpty(uiCanvasUnder, $"EventStop");
            ui.EventStop = eventStop;
            eventStop.SizeDelta = uiCanvasUnder.SizeDelta;
            // BGRoot hangs under EventStop and exists only when the under flag is set.
            var bgRoot = LGuiGlobal.Mgr.CreateEmpty(eventStop, $"BGRoot");
            ui.BGRoot = bgRoot;
            
            var underRoot = LGuiGlobal.Mgr.CreateEmpty(uiCanvasUnder, "UnderRoot");
            ui.UnderRoot = underRoot;
            underRoot.SizeDelta = new Vector2(uiSize.x - 0, uiSize.y);
        }
        if ((ui.GetCanvasType() & BaseUI.CanvasType.center) != 0)
        {
            var uiCanvasCenter = LGuiGlobal.Mgr.CreateCanvas(canvasRoot, $"canvasRoot_Center", -9999, SortingLayerName);
            if (eventStop == null)
            {
                eventStop = LGuiGlobal.Mgr.CreateEmpty(uiCanvasCenter, $"EventStop");
                ui.EventStop = eventStop;
                eventStop.SizeDelta = uiCanvasCenter.SizeDelta;
            }
            ui.CanvasCenter = uiCanvasCenter;
            LGuiCanvasInit(uiCanvasCenter, uiSize, 400, canvasZ, sortingLayerName);
            var centerRoot = LGuiGlobal.Mgr.CreateEmpty(uiCanvasCenter, "CenterRoot");
            ui.CenterRoot = centerRoot;
            centerRoot.SizeDelta = new Vector2(uiSize.x - 0, uiSize.y);
        }
        if ((ui.GetCanvasType() & BaseUI.CanvasType.top) != 0)
        {
            var uiCanvasTop = LGuiGlobal.Mgr.CreateCanvas(canvasRoot, "canvasRoot_Top", -9999, SortingLayerName);
            ui.CanvasTop = uiCanvasTop;
            LGuiCanvasInit(uiCanvasTop, uiSize, 800, canvasZ, sortingLayerName);
            if (eventStop == null)
            {
                eventStop = LGuiGlobal.Mgr.CreateEmpty(uiCanvasTop, $"EventStop");
                ui.EventStop = eventStop;
                eventStop.SizeDelta = uiCanvasTop.SizeDelta; 
            }
            var root = LGuiGlobal.Mgr.CreateEmpty(uiCanvasTop, "Root");
            ui.Root = root;
            root.SizeDelta = new Vector2(uiSize.x - 0, uiSize.y);
        }
        if ((ui.GetCanvasType() & BaseUI.CanvasType.dynamic) != 0)
        {
            var uiCanvasDynamic = LGuiGlobal.Mgr.CreateCanvas(canvasRoot, $"canvasRoot_Dynamic", -9999, SortingLayerName);
            ui.CanvasDynamic = uiCanvasDynamic;
            LGuiCanvasInit(uiCanvasDynamic, uiSize, 800, canvasZ, sortingLayerName);
            var rootDynamic = LGuiGlobal.Mgr.CreateEmpty(uiCanvasDynamic, "Root");
            ui.RootDynamic = rootDynamic;
            rootDynamic.SizeDelta = new Vector2(uiSize.x - 0, uiSize.y);
        }
        // OnCreate runs outside the try, so an exception there propagates and the window is never
        // registered, while an exception from Init is only logged.
        ui.OnCreate(createUIMsg);
        try
        {
            object showArg = null;
            if (createUIMsg != null)
            {
                showArg = createUIMsg.showArg;
            }
            ui.Init(uiName, GetUIID(ui), showArg);
        }
        catch (Exception e)
        {
            Debug.LogError(ui.UIName + "OnInit Exception: " + e);
        }
        // Both branches leave the window in the hidden registry; with isHideOnCreate, HideUI also
        // calls Hide and OnHide.
        if (createUIMsg != null && createUIMsg.isHideOnCreate)
        {
            HideUI(ui);
        }
        else
        {
            AddHideUI(ui);
        }
    }
    /// <summary>
    /// Z is offset by the sorting order: for z 9000 the under canvas gets Z 9000, center gets 8600
    /// and top gets 8200.
    /// </summary>
    private static void LGuiCanvasInit(LGuiCanvas canvasCenter, Vector2 canvasSize, int sortingOrder, int z, string sortingLayerName)
    {
        canvasCenter.SizeDelta = canvasSize;
        canvasCenter.Z = z - sortingOrder;
        canvasCenter.worldCamera = UIRoot.RootCamera;
        canvasCenter.sortingLayerName = sortingLayerName;
        canvasCenter.sortingOrder = sortingOrder;
    }
    /// <summary>
    /// Applies one sorting layer and order to the Renderer and Canvas components found under the
    /// effect; the calls leave out includeInactive, so inactive children are skipped.
    /// </summary>
    public void SetFxOrder(GameObject fx, int sortingOrder, string sortingLayerName = null)
    {
        //快速配置我们的eff
        var renders = fx.GetComponentsInChildren<Renderer>();
        sortingLayerName = sortingLayerName == null ? SortingLayerName : sortingLayerName;
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sortingLayerName = sortingLayerName;
            renders[i].sortingOrder = sortingOrder;
        }
        var canvas = fx.GetComponentsInChildren<Canvas>();
        for (int i = 0; i < canvas.Length; i++)
        {
            canvas[i].sortingLayerName = sortingLayerName;
            canvas[i].sortingOrder = sortingOrder;
        }
    }
    /// <summary>
    /// Loads through Resources on every call, and Resources.Load returns null when nothing exists
    /// at that path.
    /// </summary>
    public Material GetUIBGMaterial()
    {
        return Resources.Load<Material>("LGui/UIDefault");
    }
    /// <summary>
    /// Keys must match the values windows return from TypeZ; any value missing here makes CreateUI
    /// fall back to Default.
    /// </summary>
    private static void MappingSortingLayerName()
    {
        mZ_SortingLayerNameMap.Add(5000, "Load");
        mZ_SortingLayerNameMap.Add(11000, "Main");
        mZ_SortingLayerNameMap.Add(3000, "PopUp");
        mZ_SortingLayerNameMap.Add(9000, "UI");
        mZ_SortingLayerNameMap.Add(7000, "ShopUI");
        mZ_SortingLayerNameMap.Add(8000, "End");
        mZ_SortingLayerNameMap.Add(10000, "GamePopUp");
        mZ_SortingLayerNameMap.Add(6000, "TeachGuide");
        mZ_SortingLayerNameMap.Add(1000, "Debug");
        mZ_SortingLayerNameMap.Add(4000, "StopEvent");
        mZ_SortingLayerNameMap.Add(2000, "Tips");
    }

    public override void Dispose()
    {
    }

    #region 对外接口
    /// <summary>
    /// 打开界面
    /// </summary>
    public static BaseUI OpenUIWindow(string UIName, ShowUIArg showArg, params object[] objs)
    {
        // showArg must be non-null. An already shown window is returned as it is, without ShowUI
        // or the open action, unless isReCreateOnOpen first destroys the window and creates a
        // fresh one.
        BaseUI ui = null;
        if (showArg.isReCreateOnOpen)
        {
            DestroyUI(UIName);
        }
        else
        {
            if (GetInAcitveUIList(UIName) != null)
            {
                return GetInAcitveUIList(UIName);
            }
            ui = GetHideUI(UIName);
        }
        if (ui == null)
        {
            // The window is found afterwards only if handling "CreateUI" registered it in the
            // hidden registry; otherwise ui stays null, ShowUI returns null and so does this
            // method.
            ApplicationFacade.Instance.SendNotification("CreateUI", showArg, UIName);
            ui = GetHideUI(UIName);
        }
        RemoveHideUI(ui);
        ShowUI(ui, showArg.openAction);
        LGuiGlobal.ImagePool.ClearImage(false);
        return ui;
    }
    /// <summary>
    /// Same lookup as OpenUIWindow but never shows the window; a missing window is created with
    /// isHideOnCreate, so it ends hidden with Hide and OnHide already called.
    /// </summary>
    public static BaseUI CreateUIWindow(string UIName)
    {
        if (GetInAcitveUIList(UIName) != null)
        {
            return GetInAcitveUIList(UIName);
        }

        BaseUI ui = GetHideUI(UIName);
        if (ui == null)
        {
            ApplicationFacade.Instance.SendNotification("CreateUI", new ShowUIArg() { isHideOnCreate = true }, UIName);
            ui = GetHideUI(UIName);
        }
        return ui;
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public static void CloseUIWindow(BaseUI UI, bool isPlayAnim = true, UICallBack callback = null, params object[] objs)
    {
        // RemoveUI throws when UI is null. With isPlayAnim, the caller's callback is combined with
        // CloseUIWindowCallBack and invoked at once, the caller's part first; without isPlayAnim,
        // the caller's callback is never invoked.
        RemoveUI(UI);
        if (isPlayAnim)
        {
            if (callback != null)
                callback += CloseUIWindowCallBack;
            else
                callback = CloseUIWindowCallBack;
            callback(UI, objs);
        }
        else                
            CloseUIWindowCallBack(UI, objs);
    }
    /// <summary>
    /// Runs OnClose and moves the window to the hidden registry; unlike HideUI, it does not call
    /// Hide or OnHide.
    /// </summary>
    static void CloseUIWindowCallBack(BaseUI UI, params object[] objs)
    {
        try
        {
            UI.OnClose();
        }
        catch (Exception e)
        {
            Debug.LogError(UI.UIName + " OnClose Exception: " + e);
        }
        AddHideUI(UI);
    }
    /// <summary>
    /// 根据名字关闭UI
    /// </summary>
    public static void CloseUIWindow(string UIname, bool isPlayAnim = true, UIManager.UICallBack callback = null, params object[] objs)
    {
        // Looks only at shown windows, so a hidden or unknown name logs an error and does nothing.
        if (GetInAcitveUIList(UIname) == null)
        {
            Debug.LogError("CloseUIWindow Error UI ->" + UIname + "<-  not Exist!");
            return;
        }
        CloseUIWindow(GetInAcitveUIList(UIname), isPlayAnim, callback, objs);
    }
    /// <summary>
    /// 根据类型关闭UI
    /// </summary>
    public static void CloseUIWindow<T>(bool isPlayAnim = true, UIManager.UICallBack callback = null, params object[] objs) where T : BaseUI
    {
        // Matches by the type's simple name, so it finds the window only when its UIName equals
        // that class name.
        string UIname = typeof(T).Name;
        CloseUIWindow(UIname, isPlayAnim, callback, objs);
    }
    /// <summary>
    /// 根据名字打开UI
    /// </summary>
    public static BaseUI ShowUI(string UIname)
    {
        // Looks only in the hidden registry and uses the DestorySameLayer default, so it also
        // destroys other notFix windows on the layer; an already shown or unknown name returns
        // null.
        return ShowUI(GetHideUI(UIname));
    }
    static BaseUI ShowUI(BaseUI ui, UIManager.UIOpenAction openAction = UIManager.UIOpenAction.DestorySameLayer)
    {
        if (ui == null)
            return null;
        RemoveHideUI(ui);
        AddUI(ui);
        // DestorySameLayer removes notFix windows on the layer, hidden or shown, HideSameLayer
        // hides only shown notFix windows, and StayOtherSameLayer leaves the layer alone; the
        // window itself is excluded by name.
        if (openAction == UIOpenAction.DestorySameLayer)
        {
            DestroyOtherUIInSortingLayer(ui.SortingLayerName, ui.UIName);
        }
        else if (openAction == UIOpenAction.HideSameLayer)
        {
            HideOtherUIInSameLayer(ui.SortingLayerName, ui.UIName);
        }

        try
        {
            ui.Show(); //不调用这个，SetActive(false)可能无效 先放在OnOpen和OnShow前面
            ui.OnShow();
        }
        catch (Exception e)
        {
            Debug.LogError(ui.UIName + " OnShow Exception: " + e);
        }
        try
        {
            // Example: if A was last opened on layer PopUp and B now opens there, B.OnOpen gets
            // "A" and the entry becomes "B"; the first window on a layer gets an empty string.
            // Closing does not clear the entry, so reopening A after closing B passes "B".
            string prev = "";
            if (sameLayerUINameDic.ContainsKey(ui.SortingLayerName))
                prev = sameLayerUINameDic[ui.SortingLayerName];
            sameLayerUINameDic[ui.SortingLayerName] = ui.UIName;
            ui.OnOpen(prev);

        }
        catch (Exception e)
        {
            Debug.LogError(ui.UIName + " OnOpen Exception: " + e);
        }
        return ui;
    }
    /// <summary>
    /// 根据名字隐藏UI
    /// </summary>
    public static BaseUI HideUI(string UIname)
    {
        // Looks only at shown windows, so a hidden or unknown name returns null.
        return HideUI(GetInAcitveUIList(UIname));
    }
    static BaseUI HideUI(BaseUI ui)
    {
        if (ui == null)
            return null;
        // The window is moved to the hidden registry before Hide and OnHide run, so it stays
        // registered there even if they throw.
        RemoveUI(ui);
        AddHideUI(ui);
        try
        {
            ui.Hide(); //不调用这个，SetActive(false)可能无效 先放在OnClose和OnHide前面
            ui.OnHide();
        }
        catch (Exception e)
        {
            Debug.LogError(ui.UIName + " OnHide Exception: " + e);
        }
        return ui;
    }
    /// <summary>
    /// 按层级次序隐藏UI，只针对非全屏消息框
    /// </summary>
    static void HideOtherUIInSameLayer(string sortLayer, string UIName)
    {
        // Walks backward because HideUI removes windows from this same list; only notFix windows
        // other than UIName are hidden.
        if (s_UIs.ContainsKey(sortLayer))
        {
            List<BaseUI> list = s_UIs[sortLayer];
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].UIName != UIName && list[i].GetUIControlType() == BaseUI.UIControlType.notFix)
                {
                    HideUI(list[i]);
                }
            }
        }
    }
    /// <summary>
    /// Hides every shown window on the layer regardless of control type, walking backward because
    /// HideUI shrinks the list.
    /// </summary>
    public static void HideUIInLayer(string sortLayer)
    {
        if (s_UIs.ContainsKey(sortLayer))
        {
            List<BaseUI> list = s_UIs[sortLayer];
            for (int i = list.Count - 1; i >= 0; i--)
            {
                HideUI(list[i]);
            }
        }
    }
    /// <summary>
    /// 隐藏其它页面
    /// </summary>
    public static void HideOtherUI(string UIName)
    {
        // Hides shown windows on every layer except those named UIName, fixed ones included; each
        // list is walked backward because HideUI removes from it.
        List<string> layerNames = new List<string>(s_UIs.Keys);
        for (int i = 0; i < layerNames.Count; i++)
        {
            var list = s_UIs[layerNames[i]];
            for (int j = list.Count - 1; j >= 0; j--)
            {
                if (list[j].UIName != UIName)
                {
                    HideUI(list[j]);
                }
            }
        }
    }
    /// <summary>
    /// 展示其它页面
    /// </summary>
    public static void ShowOtherUI(string UIName)
    {
        // Visits the hidden screens from a copy of each list. Each ShowUI call leaves the other
        // screens on that layer alone.
        List<string> layerNames = new List<string>(s_hideUIs.Keys);
        for (int i = 0; i < layerNames.Count; i++)
        {
            var list = new List<BaseUI>(s_hideUIs[layerNames[i]]);
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j].UIName != UIName)
                {
                    // Each shown window also gets OnOpen with the previous layer entry and becomes
                    // that layer's last opened name, so afterwards the entry holds the last window
                    // shown on each layer.
                    ShowUI(list[j], UIOpenAction.StayOtherSameLayer);
                }
            }
        }
    }
    /// <summary>
    /// 关闭所有UI
    /// </summary>
    public static void CloseAllUI(bool isPlayerAnim = false)
    {
        // Windows go through CloseUIWindow, so they get OnClose and move to the hidden registry
        // rather than being destroyed; the backward walk allows for RemoveUI shrinking each list.
        List<string> layerNames = new List<string>(s_UIs.Keys);
        for (int i = 0; i < layerNames.Count; i++)
        {
            var list = s_UIs[layerNames[i]];
            for (int j = list.Count - 1; j >= 0; j--)
            {
                CloseUIWindow(list[j], isPlayerAnim);
            }
        }
    }
    /// <summary>
    ///摧毁所有已经关闭的UI界面
    /// </summary>
    public static void DestroyAllHideUI()
    {
        // Modules are looked up by window name and the entry is removed once they are disposed.
        // Each window's exception is logged and the loop continues, and every hidden list is
        // cleared at the end, even for windows whose cleanup threw.
        foreach (var uilist in s_hideUIs.Values)
        {
            for (int i = 0; i < uilist.Count; i++)
            {
                try
                {
                    if (s_moduleDic.ContainsKey(uilist[i].UIName))
                    {
                        foreach (var module in s_moduleDic[uilist[i].UIName])
                        {
                            if (module != null)
                            {
                                module.Dispose();
                            }

                        }
                        s_moduleDic.Remove(uilist[i].UIName);
                    }
                    uilist[i].OnClose();
                    uilist[i].Dispose();
                }
                catch (Exception e)
                {
                    Debug.LogError("OnDestroy :" + e);
                }


            }
        }
        s_hideUIs.Clear();
    }
    
    #region inActiveUI
    public static T GetHideUI<T>() where T : BaseUI
    {
        return GetHideUI(typeof(T).Name) as T;
    }
    /// <summary>
    /// Linear scan over every hidden window on every layer; returns the first name match, or null.
    /// </summary>
    public static BaseUI GetHideUI(string UIname)
    {
        foreach (var uilList in s_hideUIs.Values)
        {
            foreach (var ui in uilList)
            {
                if (ui.UIName == UIname)
                {
                    return ui;
                }
            }
        }
        return null;
    }
    static bool GetIsExitsHide(BaseUI UI)
    {
        if (!s_hideUIs.ContainsKey(UI.SortingLayerName))
            return false;
        return s_hideUIs[UI.SortingLayerName].Contains(UI);
    }
    /// <summary>
    /// The key is the window's current SortingLayerName, which CreateUI sets first; the layer list
    /// is created on first use and duplicates are ignored.
    /// </summary>
    static void AddHideUI(BaseUI UI)
    {
        if (!s_hideUIs.ContainsKey(UI.SortingLayerName))
        {
            s_hideUIs.Add(UI.SortingLayerName, new List<BaseUI>());
        }
        if (!s_hideUIs[UI.SortingLayerName].Contains(UI))
        {
            s_hideUIs[UI.SortingLayerName].Add(UI);
        }
    }
    /// <summary>
    /// Tolerates null, unlike RemoveUI, which throws.
    /// </summary>
    static void RemoveHideUI(BaseUI UI)
    {
        if (UI == null)
            return;
        if (s_hideUIs.ContainsKey(UI.SortingLayerName) && (s_hideUIs[UI.SortingLayerName].Contains(UI)))
        {
            s_hideUIs[UI.SortingLayerName].Remove(UI);
        }
    }
    #endregion
    #region ActiveUI
    /// <summary>
    ///摧毁所有已经打开的UI界面
    /// </summary>
    public static void DestroyAllActiveUI()
    {
        // Shown windows are disposed without being hidden first, and then the whole shown registry
        // is cleared.
        foreach (var uilist in s_UIs.Values)
        {
            for (int i = 0; i < uilist.Count; i++)
            {
                try
                {
                    if (s_moduleDic.ContainsKey(uilist[i].UIName))
                    {
                        foreach (var module in s_moduleDic[uilist[i].UIName])
                        {
                            if (module != null)
                            {
                                module.Dispose();
                            }

                        }
                        s_moduleDic.Remove(uilist[i].UIName);
                    }
                    uilist[i].OnClose();
                    uilist[i].Dispose();
                }
                catch (Exception e)
                {
                    Debug.LogError("OnDestroy :" + e);
                }
            }
        }
        s_UIs.Clear();
    }
    /// <summary>
    /// 根据类型获取正在打开的UI
    /// </summary>
    public static T GetUI<T>() where T : BaseUI
    {
        return GetInAcitveUIList(typeof(T).Name) as T;
    }
    /// <summary>
    /// Linear scan of the shown registry; returns the first window whose UIName matches, or null.
    /// </summary>
    public static BaseUI GetInAcitveUIList(string UIname)
    {
        foreach (var uilList in s_UIs.Values)
        {
            foreach (var ui in uilList)
            {
                if (ui.UIName == UIname)
                {
                    return ui;
                }
            }
        }
        return null;
    }
    static bool GetIsExits(BaseUI UI)
    {
        if (!s_UIs.ContainsKey(UI.SortingLayerName))
            return false;
        return s_UIs[UI.SortingLayerName].Contains(UI);
    }
    /// <summary>
    /// Creates the layer list on first use and skips windows already in it, so repeated ShowUI
    /// calls add no duplicates.
    /// </summary>
    static void AddUI(BaseUI UI)
    {
        if (!s_UIs.ContainsKey(UI.SortingLayerName))
        {
            s_UIs.Add(UI.SortingLayerName, new List<BaseUI>());
        }
        if (!s_UIs[UI.SortingLayerName].Contains(UI))
        {
            s_UIs[UI.SortingLayerName].Add(UI);
        }
    }
    static void RemoveUI(BaseUI UI)
    {
        // A window whose layer has no list is simply skipped.
        if (UI == null)
            throw new System.Exception("UIManager: RemoveUI error UI is null: !");
        else
        {
            if (!s_UIs.ContainsKey(UI.SortingLayerName))
                return;
            if (s_UIs[UI.SortingLayerName].Contains(UI))
            {
                s_UIs[UI.SortingLayerName].Remove(UI);
            }
        }
    }

    /// <summary>
    /// Starts at the number of shown windows on the layer and increments until no shown window
    /// there has that ID, rescanning from the start after each increase. Example: shown IDs 2 and 0
    /// give a count of 2; 2 is taken, so 3 is returned. A layer with no shown windows gives 0.
    /// </summary>
    static int GetUIID(BaseUI baseUI)
    {
        if (!s_UIs.ContainsKey(baseUI.SortingLayerName))
            return 0;
        int id = s_UIs[baseUI.SortingLayerName].Count;
        for (int i = 0; i < s_UIs[baseUI.SortingLayerName].Count; i++)
        {
            if (s_UIs[baseUI.SortingLayerName][i].UIID == id)
            {
                id++;
                i = -1;
            }
        }
        return id;
    }
    #endregion

    #region
    /// <summary>
    /// 摧毁当前层级所有 UI界面
    /// </summary>
    public static void DestroyAllUIInSortingLayer(string sortLayer)
    {
        // Force-destroys every hidden window and then every shown window on the layer, iterating
        // copies because DestroyUI removes from the lists, then removes the layer key from both
        // registries.
        if (s_hideUIs.ContainsKey(sortLayer))
        {
            var list = s_hideUIs[sortLayer].ToArray();
            foreach (var item in list)
            {
                DestroyUI(item, true);
            }
            s_hideUIs[sortLayer].Clear();
            s_hideUIs.Remove(sortLayer);
        }
        if (s_UIs.ContainsKey(sortLayer))
        {
            var list = s_UIs[sortLayer].ToArray();
            foreach (var item in list)
            {
                DestroyUI(item, true);
            }
            s_UIs[sortLayer].Clear();
            s_UIs.Remove(sortLayer);

        }
    }
    /// <summary>
    /// 摧毁当前层级除某个外所有 UI界面
    /// </summary>
    public static void DestroyOtherUIInSortingLayer(string sortLayer, string UIName)
    {
        // Destroys without force, so only notFix windows other than UIName are removed and fixed
        // windows stay where they were; copies are iterated because DestroyUI edits the lists.
        if (s_hideUIs.ContainsKey(sortLayer))
        {
            var list1 = new List<BaseUI>(s_hideUIs[sortLayer]);
            foreach (var item in list1)
            {
                if (item.UIName != UIName)
                {
                    DestroyUI(item, false);
                }
            }
        }
        if (s_UIs.ContainsKey(sortLayer))
        {
            var list = new List<BaseUI>(s_UIs[sortLayer]);
            foreach (var item in list)
            {
                //保留模式默认不变
                if (item.UIName != UIName)
                {
                    DestroyUI(item, false);
                }
            }
        }
    }
    /// <summary>
    /// 销毁UI界面
    /// </summary>
    public static void DestroyUI(string uiName, bool isForceDestroy = true)
    {
        // Forced by default; checks the hidden registry first and destroys at most one window, the
        // first name match.
        var temp = GetHideUI(uiName);

        if (temp != null)
        {
            DestroyUI(temp, isForceDestroy);
            return;
        }
        temp = GetInAcitveUIList(uiName);
        if (temp != null)
        {
            DestroyUI(temp, isForceDestroy);
            return;
        }
    }
    /// <summary>
    /// 销毁UI界面
    /// </summary>
    static bool DestroyUI(BaseUI temp, bool isForceDestroy = false)
    {
        // Destroys when forced or when the window is notFix; returns false for null or for a fixed
        // window without force. Modules are disposed, the window leaves both registries, then
        // OnClose and Dispose run. If a step throws, the later steps are skipped and the error is
        // logged, yet true is still returned.
        if (temp != null)
        {
            if (isForceDestroy || temp.GetUIControlType() == BaseUI.UIControlType.notFix)
            {
                try
                {
                    if (s_moduleDic.ContainsKey(temp.UIName))
                    {
                        foreach (var module in s_moduleDic[temp.UIName])
                        {
                            if (module != null)
                            {
                                module.Dispose();
                            }
                        }
                        s_moduleDic.Remove(temp.UIName);
                    }
                    RemoveHideUI(temp);
                    RemoveUI(temp);
                    temp.OnClose();
                    temp.Dispose();

                }
                catch (Exception e)
                {
                    Debug.LogError("OnDestroy " + temp.UIName + ":" + e);
                }
                return true;
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// 重置子模块
    /// </summary>
    /// <param name="uiName"></param>
    public static void ResetModuleComponet(string uiName)
    {
        // Calls OnReset on each module registered under the name; an unknown name does nothing.
        if (s_moduleDic.ContainsKey(uiName))
        {
            var list = s_moduleDic[uiName];
            foreach (var dynamicImage in list)
            {
                dynamicImage.OnReset();
            }
        }
    }
    /// <summary>
    /// 添加子模块
    /// </summary>
    /// <param name="uiName"></param>
    /// <param name="moduleUI"></param>
    public static void AddModuleComponet(string uiName, ModuleUI moduleUI)
    {
        // Empty names are ignored, and a module already in the list is logged and not added again.
        // Registered modules are disposed when a window with this name is destroyed.
        if (string.IsNullOrEmpty(uiName))
            return;
        if (!s_moduleDic.ContainsKey(uiName))
            s_moduleDic[uiName] = new List<ModuleUI>();
        if (s_moduleDic[uiName].Contains(moduleUI))
        {
            Debug.LogError("have contain module:" + moduleUI.name);
            return;
        }
        s_moduleDic[uiName].Add(moduleUI);
    }
    #endregion
}

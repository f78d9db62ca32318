/*
 * Creates UI elements and whole UI modules from prefab templates, and keeps each template as an
 * instantiated copy under one hidden, inactive holder object. Element factories load a template
 * once through LGuiGlobal.Tool, store it in m_assets, and hand back a fresh copy parented under
 * the caller's object. Modules go through the nested UIModule state machine, which queues
 * callbacks until its prefab has loaded. Each LGuiRootMgr built from a module is recorded in that
 * module's use list, so ClearModule destroys only templates with no living instance and keeps the
 * m_notClearNum most recently used. The remaining methods convert vectors, colours and curves to
 * and from LitJson data, and build cached tweener lists and font-image maps from text files.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using MiniPool;
using System;
using MangaMng;
using DG.Tweening;

namespace LGui
{
    /// <summary>
    /// guiManager
    /// </summary>
    public class LGuiManager : MonoBehaviour
    {
        /// <summary>
        /// Prefix for element templates. A path is this prefix followed by one of the names below,
        /// and the same name is the key in m_assets.
        /// </summary>
        private const string PerfabSrc = "BaseUI/";
        private const string TextSrcName = "LGuiText";
        private const string ImageSrcName = "LGuiImage";
        private const string EmptySrcName = "LGuiEmpty";
        private const string InputSrcName = "LGuiInput";
        private const string ImageTextSrcName = "LGuiImageText";
        private const string ImageNumSrcName = "LGuiImageNum";
        private const string ScrollbarName = "LGuiScrollbar";
        private const string SliderName = "LGuiSlider";
        private const string CanvasName = "LGuiCanvas";
        /// <summary>
        /// Prefix for module prefabs. A module named n is loaded from this prefix followed by n.
        /// </summary>
        private const string ModulePerfabSrc = "UIModule/";

        /// <summary>
        /// Names of modules flagged noDel in the cache config. ClearModule skips any name present
        /// here, and only the key is ever checked.
        /// </summary>
        private Dictionary<string, bool> m_noDels = new Dictionary<string, bool>();
        private Dictionary<string, int> m_cacheCount = new Dictionary<string, int>();
        /// <summary>
        /// Tweener arrays cached per json name by GetTweener. Only files that loaded with content
        /// are stored, so a missing file is read again on every call.
        /// </summary>
        private Dictionary<string, LGuiTweenerBase[]> m_tweenerJson = new Dictionary<string, LGuiTweenerBase[]>();
        /// <summary>
        /// Per font style, a map from a value string to the image name that GetLguiImage returns
        /// for it.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> m_fontJson = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Element templates keyed by source name. Each value is an instantiated copy parented
        /// under _UIModuleObj, not the raw loaded asset, and Load clones it on every request.
        /// </summary>
        private Dictionary<string, GameObject> m_assets = new Dictionary<string, GameObject>();
        /// <summary>
        /// Module state keyed by module name. An entry whose asset has been destroyed is replaced
        /// by a fresh UIModule the next time that name is created.
        /// </summary>
        private Dictionary<string, UIModule> m_modules = new Dictionary<string, UIModule>();
        /// <summary>
        /// Scratch list that ClearModule refills on each call.
        /// </summary>
        private List<UIModule> m_canDestroyList = new List<UIModule>();

        /// <summary>
        /// How many destroyable modules ClearModule keeps alive, chosen by the most recent last-use
        /// time.
        /// </summary>
        public int m_notClearNum = 1;
        /// <summary>
        /// Holder for every cached template. It is created lazily, made inactive and parented under
        /// LGuiGlobal.RootObject, so templates stay out of the active scene while they wait to be
        /// cloned.
        /// </summary>
        public GameObject _UIModuleObj;
        /// <summary>
        /// Load state, template instance and live users of one module prefab. Callbacks that arrive
        /// before the prefab is ready are queued and replayed once the load finishes.
        /// </summary>
        private class UIModule
        {
            public const int NOTLOAD = 1;
            public const int LOADING = 2;
            public const int LOADED = 3;
            public const int LOAD_ERROR = 4;
            public int m_load;//1没加载，2正在加载，3加载完成，4加载失败
            /// <summary>
            /// Instances created from this module. Only the keys matter: they block destruction
            /// until every one of them has been destroyed.
            /// </summary>
            public Dictionary<LGuiRootMgr, bool> m_useList = new Dictionary<LGuiRootMgr, bool>();
            public string m_name;
            public GameObject m_asset;
            /// <summary>
            /// Callbacks queued while the load has not yet finished. onLoaded replays them and then
            /// empties the list.
            /// </summary>
            public List<Action<UIModule>> m_waiting = new List<Action<UIModule>>();
            /// <summary>
            /// Set from Time.time each time ModeInit builds an instance. ClearModule sorts by it.
            /// </summary>
            public float m_lastUseTime;
            public UIModule(string name)
            {
                m_load = 1;
                m_name = name;
            }
            /// <summary>
            /// Load completion handler. A null result marks LOAD_ERROR; otherwise the prefab is
            /// instantiated and the module becomes LOADED. The queued callbacks are replayed in
            /// both cases.
            /// </summary>
            private void onLoaded(string name,object obj)
            {
                if(obj == null)
                {
                    Debug.LogError("Load module error!!! name == " + m_name);
                    m_load = LOAD_ERROR;
                }
                else
                {
                    m_asset = GameObject.Instantiate(obj as GameObject);
                    m_load = LOADED;
                }
                for (int i = 0; i < m_waiting.Count; ++i)
                {
                    // Because the state is now LOADED or LOAD_ERROR, each replayed callback either
                    // runs at once or only logs an error. No new load is started here.
                    SetModule(m_waiting[i],false);
                }
                m_waiting.Clear();
            }

            /// <summary>
            /// True only when a template exists and no recorded user remains. A module with an
            /// empty use list therefore counts as destroyable as soon as its asset is present.
            /// </summary>
            public bool IsCanDestroy()
            {
                if (m_asset == null)
                    return false;
                foreach(var c in m_useList)//有一个未销毁便无法销毁
                {
                    // Keys are Unity objects, so a user that has been destroyed compares equal to
                    // null here and no longer blocks destruction.
                    if(c.Key!=null)
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// After this call m_asset compares equal to null, so IsCanDestroy returns false on
            /// later passes. CreateModule also treats the name as unloaded and builds a new
            /// UIModule for it.
            /// </summary>
            public void Destroy()
            {
                m_useList.Clear();
                GameObject.DestroyImmediate(m_asset);
            }
            /// <summary>
            /// Only the first call from NOTLOAD starts a load. When isSync is true the request goes
            /// through Tool.Load; otherwise it goes through Tool.LoadImmediate. Both paths finish
            /// in onLoaded.
            /// </summary>
            public void Load(bool isSync)
            {
                if(m_load != NOTLOAD)
                {
                    return;
                }
                m_load = LOADING;
                if (isSync)
                {
                    LGuiGlobal.Tool.Load(m_name, ModulePerfabSrc + m_name, onLoaded);
                }
                else
                {
                    LGuiGlobal.Tool.LoadImmediate(m_name, ModulePerfabSrc + m_name, onLoaded);
                }
            }

            /// <summary>
            /// Runs func at once if the module is loaded. Otherwise it queues func and starts the
            /// load (NOTLOAD), or only queues it (LOADING).
            /// </summary>
            public void SetModule(Action<UIModule> func,bool isSync)
            {
                if(m_load == LOADED)
                {
                    func.Invoke(this);
                    return;
                }
                if(m_load == NOTLOAD)
                {
                    m_waiting.Add(func);
                    Load(isSync);
                    return;
                }
                if(m_load == LOADING)
                {
                    m_waiting.Add(func);
                    return;
                }
                // Reached only in LOAD_ERROR. func is never invoked, and this UIModule does not
                // retry the load.
                Debug.LogError("Load Module error!!! name == " + m_name);
            }
        }

        /// <summary>
        /// Gathers modules that are not flagged noDel and that pass IsCanDestroy. If there are more
        /// than m_notClearNum of them, all but the most recently used m_notClearNum are destroyed.
        /// Their entries stay in m_modules.
        /// </summary>
        public void ClearModule()
        {
            m_canDestroyList.Clear();
            foreach(var c in m_modules)
            {
                string name = c.Key;

                if (m_noDels.ContainsKey(name))
                    continue;
                if (c.Value.IsCanDestroy())
                {
                    m_canDestroyList.Add(c.Value);
                }
            }

            int canDestroyNum = m_canDestroyList.Count;
            if (canDestroyNum > m_notClearNum)
            {
                // Sorts by descending last-use time. For example, times 10, 30, 20 and 5 with
                // m_notClearNum 1 sort to 30, 20, 10, 5; the loop keeps 30 and destroys the other
                // three.
                m_canDestroyList.Sort(delegate (UIModule a, UIModule b) {
                    return b.m_lastUseTime.CompareTo(a.m_lastUseTime);
                });
                for (int i = m_notClearNum; i < canDestroyNum;++i)
                {
                    m_canDestroyList[i].Destroy();
                }
            }
        }

        /// <summary>
        /// Completion handler for element templates. On a null result it only logs, which leaves
        /// m_assets without the entry and makes Load return null.
        /// </summary>
        private void OnLoaded(string name,object obj)
        {
            if (obj == null)
            {
                Debug.LogError("LGuiManager Load error!!! name == "+ name);
                return;
            }
            m_assets[name] = GameObject.Instantiate(obj as GameObject);
            if (_UIModuleObj == null)
            {
                _UIModuleObj = new GameObject("_UIModuleObj");
                _UIModuleObj.SetActive(false);
                _UIModuleObj.transform.SetParent(LGuiGlobal.RootObject.transform, true);
            }

            m_assets[name].transform.SetParent(_UIModuleObj.transform, true);
        }

        /// <summary>
        /// Returns a new clone of the cached template, which the caller then owns. A missing or
        /// destroyed template is loaded first.
        /// </summary>
        private GameObject Load(string name, string path)
        {
            GameObject value= null;
            if (!m_assets.TryGetValue(name,out value) || value==null)
            {
                LGuiGlobal.Tool.LoadImmediate(name, path, OnLoaded);
                // The dictionary is read again right after the load request, so the template is
                // found only if OnLoaded has stored it by this point.
                m_assets.TryGetValue(name, out value);
            }
           

            if (value == null)
            {
                Debug.LogError(path + " LGuiManager Load error!!!");
                return null;
            }

            return GameObject.Instantiate(value);
        }

        private Font m_font;
        /// <summary>
        /// Loaded lazily from Resources on the first get, and again whenever the cached font is
        /// unset or destroyed. The setter replaces it for every element created afterwards.
        /// </summary>
        public Font Font
        {
            get
            {
                if(m_font == null)
                {
                    m_font = Resources.Load<Font>("FZZYJT");
                }
                return m_font;
            }
            set { m_font = value; }
        }

        /// <summary>
        /// Reuses the UIModule for this name, or makes a new one, and gives it a fresh instance of
        /// the loaded prefab parented under the hidden holder.
        /// </summary>
        private void OnModuleLoaded(string name, object obj)
        {
            if (obj == null)
            {
                Debug.LogError("LGuiManager OnModuleLoaded error!!! name == "+ name);
                return;
            }
            UIModule mod = null;
            if (!m_modules.TryGetValue(name, out mod))
            {
                mod = new UIModule(name);
            }
            mod.m_asset = GameObject.Instantiate(obj as GameObject);
            m_modules[name] = mod;

            if (_UIModuleObj == null)
            {
                _UIModuleObj = new GameObject("_UIModuleObj");
                _UIModuleObj.SetActive(false);
                _UIModuleObj.transform.SetParent(LGuiGlobal.RootObject.transform, true);
            }

            mod.m_asset.transform.SetParent(_UIModuleObj.transform, true);
        }

        /// <summary>
        /// Replaces any existing entry for the name with a new UIModule. It then requests the load
        /// with isSync false, and the queued callback parents the template under the hidden holder
        /// once it loads.
        /// </summary>
        private void LoadModule(string name, string path)
        {
            UIModule mod = new UIModule(name);
            m_modules[name] = mod;

            mod.SetModule((UIModule loadedMod) => {
                if (_UIModuleObj == null)
                {
                    _UIModuleObj = new GameObject("_UIModuleObj");
                    _UIModuleObj.SetActive(false);
                    _UIModuleObj.transform.SetParent(LGuiGlobal.RootObject.transform, true);
                }
                loadedMod.m_asset.transform.SetParent(_UIModuleObj.transform, true);
            },false);
        }

        /// <summary>
        /// Reads Config/UiCache as a JSON object keyed by module name, where each entry has noDel
        /// and loadPre booleans. noDel entries are exempt from ClearModule; loadPre entries are
        /// loaded at once. m_noDels is cleared first, so calling this again rebuilds the set.
        /// </summary>
        public void UiCacheInit()
        {
            m_noDels.Clear();
            string content = LGuiGlobal.Tool.LoadText("Config/UiCache");
            if(string.IsNullOrEmpty(content))
            {
                return;
            }
            JsonData jd = JsonMapper.ToObject(content);
            foreach (var c in jd.Inst_Object)
            {
                var j = c.Value;
                string name = c.Key;
                bool noDel = j["noDel"].ToBool();
                bool loadPre = j["loadPre"].ToBool();
                if (noDel)
                {
                    m_noDels[name] = true;
                }
                if (loadPre)
                {
                    LoadModule(name, ModulePerfabSrc + name);
                }
            }
            // Returned to the pool only after every read of jd has finished.
            JsonDataPool.Instance.Push(jd);
        }

        public LGuiCanvas CreateCanvas(LGuiBase parent, string name, int canvasIndex = -9999, string sortingName = "Default")
        {
            return CreateCanvas(parent.gameObject, name, canvasIndex, sortingName);
        }

        /// <summary>
        /// canvasIndex -9999 is a sentinel that keeps the prefab's own sorting. Any other value
        /// overrides sorting, but only on a canvas that is not a root canvas.
        /// </summary>
        public LGuiCanvas CreateCanvas(GameObject parent, string name, int canvasIndex = -9999, string sortingName = "Default")
        {
            GameObject obj = Load(CanvasName, PerfabSrc+ CanvasName);
            if (obj == null)
                 return null;

            obj.name = name;
            // worldPositionStays false keeps the prefab's local layout relative to the new parent.
            // Every factory below does the same.
            obj.transform.SetParent(parent.transform, false);
            LGuiCanvas lCanvas = obj.GetComponent<LGuiCanvas>();
            if (!lCanvas.isRootCanvas && canvasIndex != -9999)
            {
                lCanvas.overrideSorting = true;
                lCanvas.sortingLayerName = sortingName;
                lCanvas.sortingOrder = canvasIndex;
            }
            return lCanvas;
        }
        /// <summary>
        /// Applies size, text and the shared Font to a fresh copy of the text template.
        /// </summary>
        public LGuiText CreateText(GameObject parent, string name, string text, int size = 18)
        {
            GameObject obj = Load(TextSrcName, PerfabSrc + TextSrcName);
            if (obj == null)
                return null;

            obj.name = name;
            obj.transform.SetParent(parent.transform, false);
            LGuiText lText = obj.GetComponent<LGuiText>();
            lText.FontSize = size;
            lText.Text = text;
            lText.Font = Font;
            return lText;
        }
        public LGuiText CreateText(LGuiBase parent, string name, string text, int size = 18)
        {
            return CreateText(parent.gameObject, name, text, size);
        }

        public LGuiImage CreateImage(GameObject parent, string name, Texture texure,bool isLoadFirst = false)
        {
            GameObject obj = Load(ImageSrcName, PerfabSrc + ImageSrcName);
            if (obj == null)
                return null;
            obj.name = name;
            obj.transform.SetParent(parent.transform, false);
            LGuiImage lImage = obj.GetComponent<LGuiImage>();
            lImage.Texture = texure;
            return lImage;
        }

        /// <summary>
        /// The load-first flag is set before the image name is assigned, so it is already in place
        /// when the name is applied.
        /// </summary>
        public LGuiImage CreateImage(GameObject parent, string name, string imageName, bool isLoadFirst =false)
        {
            GameObject obj = Load(ImageSrcName, PerfabSrc + ImageSrcName);
            if (obj == null)
                return null;
            obj.name = name;
            obj.transform.SetParent(parent.transform, false);
            LGuiImage lImage = obj.GetComponent<LGuiImage>();
            lImage.CachedImage.IsLoadFist = isLoadFirst;
            lImage.ImageNameAutoScale = imageName;
            return lImage;
        }
        public LGuiImage CreateImage(LGuiBase parent, string name, string imageName, bool isLoadFirst = false)
        {
            return CreateImage(parent.gameObject, name, imageName, isLoadFirst);
        }

        /// <summary>
        /// Style is assigned before Text, so the text is applied with the requested style already
        /// set.
        /// </summary>
        public LGuiImageNum CreateImageNum(GameObject parent, string name, string text, string style)
        {
            GameObject obj = Load(ImageNumSrcName, PerfabSrc + ImageNumSrcName);
            if (obj == null)
                return null;
            obj.name = name;
            obj.transform.SetParent(parent.transform, false);
            LGuiImageNum lImage = obj.GetComponent<LGuiImageNum>();
            lImage.Style = style;
            lImage.Text = text;
            return lImage;
        }
        public LGuiImageText CreateImageText(GameObject parent, string name, string text, int size = 18)
        {
            GameObject obj = Load(ImageTextSrcName, PerfabSrc + ImageTextSrcName);
            if (obj == null)
                return null;
            obj.name = name;
            obj.transform.SetParent(parent.transform, false);
            LGuiImageText lImageText = obj.GetComponent<LGuiImageText>();
            lImageText.Text = text;
            lImageText.FontSize = size;
            return lImageText;
        }
        public LGuiImageText CreateImageText(LGuiBase parent, string name, string text, int size = 18)
        {
            return CreateImageText(parent.gameObject, name, text, size);
        }
        public LGuiEmpty CreateEmpty(GameObject parent, string name)
        {
            GameObject obj = Load(EmptySrcName, PerfabSrc + EmptySrcName);
            if (obj == null)
                return null;
            obj.name = name;
            obj.transform.SetParent(parent.transform, false);
            return obj.GetComponent<LGuiEmpty>();
        }
        public LGuiEmpty CreateEmpty(LGuiBase parent, string name)
        {
            return CreateEmpty(parent.gameObject, name);
        }

        public LGuiInput CreateInput(GameObject parent, string name,string initStr = "")
        {
            GameObject obj = Load(InputSrcName, PerfabSrc + InputSrcName);
            if (obj == null)
                return null;
            obj.name = name;
            obj.transform.SetParent(parent.transform, false);
            LGuiInput lInput = obj.GetComponent<LGuiInput>();
            lInput.Font = Font;
            lInput.InitText = initStr;
            return lInput;
        }
        public LGuiInput CreateInput(LGuiBase parent, string name,string initStr = "")
        {
            return CreateInput(parent.gameObject, name,initStr);
        }

        public LGuiScrollbar CreateScrollbar(GameObject parent, string name)
        {
            GameObject obj = Load(ScrollbarName, PerfabSrc + ScrollbarName);
            if (obj == null)
                return null;
            obj.name = name;
            obj.transform.SetParent(parent.transform, false);
            return obj.GetComponent<LGuiScrollbar>();
        }
        public LGuiScrollbar CreateScrollbar(LGuiBase parent, string name)
        {
            return CreateScrollbar(parent.gameObject, name);
        }

        public LGuiSlider CreateSlider(GameObject parent, string name)
        {
            GameObject obj = Load(SliderName, PerfabSrc + SliderName);
            if (obj == null)
                return null;
            obj.name = name;
            obj.transform.SetParent(parent.transform, false);
            return obj.GetComponent<LGuiSlider>();
        }
        public LGuiSlider CreateSlider(LGuiBase parent, string name)
        {
            return CreateSlider(parent.gameObject,name);
        }

        public LGuiRootMgr CreateModule(LGuiBase parent, string name, int canvasIndex = 0, string sortingLayerName = "")
        {
            return CreateModule( parent.gameObject,  name,  canvasIndex, sortingLayerName);
        }

        /// <summary>
        /// Synchronous module creation. When no usable template is cached, the load is requested
        /// with isSync false. ModeInit then instantiates mod.m_asset directly, so this overload
        /// relies on the template being loaded by the time SetModule returns.
        /// </summary>
        public LGuiRootMgr CreateModule(GameObject parent, string name, int canvasIndex = 0, string sortingName = "")
        {
            UIModule mod = null;
            // A destroyed template (after ClearModule) compares equal to null, which sends the
            // name down the reload path.
            if (!m_modules.TryGetValue(name,out mod) || mod==null||mod.m_asset==null)
            {
                mod = new UIModule(name);
                m_modules[name] = mod;
                mod.SetModule((UIModule loadedMod) => {
                    if (_UIModuleObj == null)
                    {
                        _UIModuleObj = new GameObject("_UIModuleObj");
                        _UIModuleObj.SetActive(false);
                        _UIModuleObj.transform.SetParent(LGuiGlobal.RootObject.transform, true);
                    }
                    loadedMod.m_asset.transform.SetParent(_UIModuleObj.transform, true);
                },false);
            }
            return ModeInit(mod, parent, name, canvasIndex, sortingName);
        }

        /// <summary>
        /// Clones the module template, registers the clone's LGuiRootMgr as a user and applies the
        /// sorting values. It then calls ToModuleInit so each child can set itself up with this
        /// root.
        /// </summary>
        private LGuiRootMgr ModeInit(UIModule mod, GameObject parent, string name, int canvasIndex, string sortingName)
        {
            GameObject module = GameObject.Instantiate(mod.m_asset);
            LGuiRootMgr rootMgr = module.GetComponent<LGuiRootMgr>();
            if (rootMgr == null)
            {
                Debug.LogError(name + " LGuiManager OnModuleLoaded error!!! rootMgr == null");
                return null;
            }
            // Recording the instance keeps IsCanDestroy false for this module until the instance
            // is destroyed.
            mod.m_useList[rootMgr] = true;
            // Marks the module as recently used, so ClearModule keeps it ahead of older ones.
            mod.m_lastUseTime = Time.time;
            module.name = name;
            module.transform.SetParent(parent.transform, false);
            rootMgr.mSortingOrder = canvasIndex;
            rootMgr.mSortingLayerName = sortingName;
            rootMgr.ToModuleInit();
            return rootMgr;
        }

        /// <summary>
        /// Skips creation, and never calls func, when the parent compares equal to null, for
        /// example if it was destroyed while the module was still loading.
        /// </summary>
        private void ModCallBack(UIModule mod, GameObject parent, string name, int canvasIndex, string sortingName,Action<LGuiRootMgr> func)
        {
            if(parent!=null)
                func(ModeInit(mod,parent,name,canvasIndex,sortingName));
        }

        /// <summary>
        /// Callback version of module creation. The load is requested with isSync true, and func
        /// receives the instance once the template is available. If the template is already loaded,
        /// func runs before this method returns.
        /// </summary>
        public void CreateModule(GameObject parent, string name, int canvasIndex, string sortingName, Action<LGuiRootMgr> func)
        {
            UIModule mod = null;
            if (!m_modules.TryGetValue(name, out mod) || mod == null || mod.m_asset == null)
            {
                mod = new UIModule(name);
                m_modules[name] = mod;
                mod.SetModule((UIModule loadedMod) =>{
                    if (_UIModuleObj == null)
                    {
                        _UIModuleObj = new GameObject("_UIModuleObj");
                        _UIModuleObj.SetActive(false);
                        _UIModuleObj.transform.SetParent(LGuiGlobal.RootObject.transform, true);
                    }
                    loadedMod.m_asset.transform.SetParent(_UIModuleObj.transform, true);
                    ModCallBack(loadedMod, parent,  name,  canvasIndex,  sortingName,  func);
                },true);
                return;
            }
            // A cached template with an asset is normally LOADED, so SetModule invokes this
            // callback immediately.
            mod.SetModule((UIModule loadedMod) =>{
                ModCallBack(loadedMod, parent, name, canvasIndex, sortingName, func);
            },true);
        }

        public float ImageWidth(string name)
        {
            return LGuiGlobal.ImagePool.GetWidth(name);
        }

        public float ImageHeight(string name)
        {
            return LGuiGlobal.ImagePool.GetHeight(name);
        }



        /*** Object 转成 json***/
        public JsonData Vector2Json(Vector2 arg)
        {
            JsonData json = new JsonData();
            // Each component is rounded to two decimals and stored as a double. For example, 0.126
            // becomes 0.13, so a round trip through JsonToVector2 loses finer precision.
            json["x"] = Math.Round(arg.x, 2);
            json["y"] = Math.Round(arg.y, 2);
            return json;
        }
        public JsonData Vector3Json(Vector3 arg)
        {
            JsonData json = new JsonData();
            json["x"] = Math.Round(arg.x, 2);
            json["y"] = Math.Round(arg.y, 2);
            json["z"] = Math.Round(arg.z, 2);
            return json;
        }
        public JsonData Vector4Json(Vector4 arg)
        {
            JsonData json = new JsonData();
            json["x"] = Math.Round(arg.x, 2);
            json["y"] = Math.Round(arg.y, 2);
            json["z"] = Math.Round(arg.z, 2);
            json["w"] = Math.Round(arg.w, 2);
            return json;
        }
        public JsonData ColorJson(Color arg)
        {
            JsonData json = new JsonData();
            json["r"] = Math.Round(arg.r, 2);
            json["g"] = Math.Round(arg.g, 2);
            json["b"] = Math.Round(arg.b, 2);
            json["a"] = Math.Round(arg.a, 2);
            return json;
        }
        public JsonData AnimationCurveJson(AnimationCurve arg)
        {
            JsonData json = new JsonData();
            Keyframe[] keys = arg.keys;
            for (int i = 0, l = keys.Length; i < l; ++i)
            {
                Keyframe k = keys[i];
                JsonData sonJson = new JsonData();
                sonJson["T"] = Math.Round(k.time, 2);
                sonJson["V"] = Math.Round(k.value, 2);
                sonJson["I"] = Math.Round(k.inTangent, 2);
                sonJson["O"] = Math.Round(k.outTangent, 2);
                sonJson["M"] = k.tangentMode;
                json[i.ToString()] = sonJson;
            }
            return json;
        }
        /*** json 转成 Object ***/
        public Vector2 JsonToVector2(JsonData json)
        {
            return new Vector2(json["x"].ToFloat(), json["y"].ToFloat());
        }
        public Vector3 JsonToVector3(JsonData json)
        {
            return new Vector3(json["x"].ToFloat(), json["y"].ToFloat(), json["z"].ToFloat());
        }
        public Vector4 JsonToVector4(JsonData json)
        {
            return new Vector4(json["x"].ToFloat(), json["y"].ToFloat(), json["z"].ToFloat(), json["w"].ToFloat());
        }
        public Color JsonToColor(JsonData json)
        {
            return new Color(json["r"].ToFloat(), json["g"].ToFloat(), json["b"].ToFloat(), json["a"].ToFloat());
        }
        public AnimationCurve JsonAnimationCurve(JsonData json)
        {
            // json.Count sets the array size, and keys are looked up as "0" up to count minus one,
            // so the indices must be contiguous and start at zero.
            int num = json.Count;
            Keyframe[] keys = new Keyframe[num];
            for (int i = 0; i < num; ++i)
            {
                var v = json[i.ToString()];
                // An entry with an in-tangent is expected to carry O and M as well. Entries
                // without one keep only time and value.
                if(v.Contains("I"))
                {
                    keys[i] = new Keyframe(v["T"].ToFloat(), v["V"].ToFloat(), v["I"].ToFloat(), v["O"].ToFloat());
                    keys[i].tangentMode = v["M"].ToInt32();
                }
                else
                {
                    keys[i] = new Keyframe(v["T"].ToFloat(), v["V"].ToFloat());
                }
            }
            var animationCurve = new AnimationCurve(keys);
            return animationCurve;
        }

        /// <summary>
        /// Returns the cached array for jsonName, or loads Tweener/ plus jsonName on a miss. Every
        /// call with the same name gets the same shared array.
        /// </summary>
        public LGuiTweenerBase[] GetTweener(string jsonName)
        {
            LGuiTweenerBase[] tweeners = null;
            if(!m_tweenerJson.TryGetValue(jsonName,out tweeners))
            {
                string content = LGuiGlobal.Tool.LoadText("Tweener/" + jsonName);
                if (!string.IsNullOrEmpty(content))
                {
                    JsonData jd = JsonMapper.ToObject(content);
                    tweeners = new LGuiTweenerBase[jd.Count];
                    int index = 0;
                    foreach (var c in jd.Inst_Object)
                    {
                        // Each top-level key must be the name of an LGuiTweenerType member,
                        // because Enum.Parse throws on anything else.
                        LGuiTweenerType t = (LGuiTweenerType)System.Enum.Parse(typeof(LGuiTweenerType), c.Key);
                        tweeners[index] = LGuiTweenerBase.Get(t, c.Value);
                        index++;
                    }
                    JsonDataPool.Instance.Push(jd);
                    m_tweenerJson[jsonName] = tweeners;
                }
            }
            return tweeners;
        }

        /// <summary>
        /// Maps value to an image name for the given font style. It loads Font/ plus fontStyle on
        /// first use, and returns null when the file is empty or the value has no mapping.
        /// </summary>
        public string GetLguiImage(string fontStyle, string value)
        {
            Dictionary<string, string> style = null;
            if (!m_fontJson.ContainsKey(fontStyle))
            {
                if(LGuiGlobal.Tool == null)
                {
                    // Makes sure the loader is initialised, because this method can run before
                    // anything else has set LGuiGlobal.Tool.
                    LGuiGlobal.InitInterface(LGuiInit.Inst);
                }
                string str = LGuiGlobal.Tool.LoadText("Font/" + fontStyle);
                if (!string.IsNullOrEmpty(str))
                {
                    style = new Dictionary<string, string>();
                    
                    JsonData jd = JsonMapper.ToObject(new LitJson.JsonReader(str));
                    for (int j = 0; j < jd["mapList"].Count; j++)
                    {
                        foreach (var ChildKeys in jd["mapList"][j].Inst_Object.Keys)
                        {
                            // Every key in every mapList entry except path becomes a mapping.
                            // Dictionary.Add throws if the same key appears in two entries.
                            if (ChildKeys == "path") continue;
                            style.Add(ChildKeys, jd["mapList"][j][ChildKeys].ToString());
                        }
                    }
                    m_fontJson.Add(fontStyle, style);
                    JsonDataPool.Instance.Push(jd);
                }
                else
                {
                    // An empty file is not cached, so the next call for this style reads the file
                    // again.
                    Debug.LogError("str is null");
                    return null;
                }
            }

            if(m_fontJson.TryGetValue(fontStyle, out style))
            {
                if (style != null)
                {
                    string value2;
                    if (style.TryGetValue(value, out value2))
                    {
                        return value2;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            return null;
        }


        public List<DG.Tweening.Tweener> DoTweener(LGuiBase lbase, string jsonName)
        {
            return DoTweener(lbase.CachedRectTransform, jsonName, null);
        }

        public List<DG.Tweening.Tweener> DoTweener(Transform target, string jsonName)
        {
            return DoTweener(target, jsonName, null);
        }
        /// <summary>
        /// Starts every tweener from the named file on target and returns the tweens that were
        /// created. onDone is attached to the tween whose time plus delay is largest.
        /// </summary>
        public List<DG.Tweening.Tweener> DoTweener(Transform target, string jsonName, DG.Tweening.TweenCallback onDone)
        {
            List<DG.Tweening.Tweener> list = new List<DG.Tweening.Tweener>();
            LGuiTweenerBase[] tweeners = GetTweener(jsonName);
            if (tweeners == null)
            {
                Debug.LogError("tweener name error!!! "+ jsonName);
                return list;
            }
            float maxTime = 0f;
            DG.Tweening.Tweener maxTweener = null;
            foreach (var tweener in tweeners)
            {
                if(tweener!=null)
                {
                    var t = tweener.DO(target);
                    if (t != null)
                    {
                        list.Add(t);
                        // For example, tweener A with time 0.3 and delay 0.2 totals 0.5, and B
                        // with time 0.4 and delay 0 totals 0.4, so A is chosen. On a tie the first
                        // tween is kept, because the comparison is strict.
                        var curTime = tweener.mTime + tweener.mDelay;
                        if(curTime>maxTime)
                        {
                            maxTime = curTime;
                            maxTweener = t;
                        }
                    }
                }
            }
            // If every total is zero or less, no tween is chosen and onDone is never attached.
            if(maxTweener!=null &&onDone!=null)
            {
                maxTweener.OnComplete(onDone);
            }
            return list;
        }
    }
}

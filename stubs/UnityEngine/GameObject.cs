// Stand-in for Unity's GameObject, Component and Behaviour: an in-memory scene graph with components found by type and the activation lifecycle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool keep, prefab;
        bool active = true;
        /// <summary>
        /// Any int is accepted as the layer here, while Unity only allows layers 0 to 31 and
        /// reports an error otherwise.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string can be set as the tag in this stub; Unity throws for a tag that is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false) { foreach (var t in components) AddComponent(t); }
        // A prefab stands outside the scene: its objects are not active in the hierarchy and get no lifecycle calls.
        internal GameObject(string name, bool prefab, bool rect = false)
        {
            this.name = name; this.prefab = prefab;
            transform = rect ? new RectTransform() : new Transform();
            transform.go = this; comps.Add(transform);
            if (!prefab) Host.AddRoot(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// An undefined tag simply compares false here and in Component.CompareTag, whereas Unity
        /// reports an error for it.
        /// </summary>
        public bool CompareTag(string t) => tag == t;
        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            active = value;
            Activate();
        }

        // Calls Awake / OnEnable / OnDisable on this subtree as its active state now requires.
        internal void Activate()
        {
            bool on = activeInHierarchy;
            foreach (var c in comps.ToArray())
                if (c is Behaviour b && !b.destroyed) b.Refresh(on);
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.Activate();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (!(transform is RectTransform) && type == typeof(RectTransform)) transform = transform.BecomeRect();
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this; comps.Add(c);
            if (c is Behaviour b) b.Refresh(activeInHierarchy);
            return c;
        }
        internal void ReplaceTransform(Transform old, Transform now) => comps[comps.IndexOf(old)] = now;
        internal void RemoveComponent(Component c) => comps.Remove(c);

        public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => comps.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        public T[] GetComponents<T>() => Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);

        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (var t in transform.Walk())
                if (includeInactive || t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        /// <summary>
        /// This stub returns a match on an inactive object too, unlike Unity, which by default
        /// skips components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>() { for (Transform t = transform; t != null; t = t.parent) if (t.gameObject.GetComponent(typeof(T)) is Component c) return (T)(object)c; return default; }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            foreach (var t in transform.Walk())
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents(type));
            return list.ToArray();
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) found |= mb.CallByName(methodName, value, true);
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        // Finds an active object of the scene by name or hierarchy path.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/', 2);
            foreach (var root in Host.Roots())
                foreach (var t in root.transform.Walk())
                {
                    if (rooted && t != root.transform) break;
                    if (t.name != parts[0]) continue;
                    var hit = parts.Length == 1 ? t : t.Find(parts[1]);
                    if (hit != null && hit.gameObject.activeInHierarchy) return hit.gameObject;
                }
            return null;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            for (int i = transform.childCount - 1; i >= 0; i--) transform.GetChild(i).gameObject.DestroyNow();
            foreach (var c in comps.ToArray()) if (!(c is Transform)) c.DestroyNow();
            destroyed = true;
            transform.destroyed = true;
            transform.Detach();
            Host.RemoveRoot(this);
        }

        // Copies this object, its components and its children; map takes each original to its copy.
        internal static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, true, src.transform is RectTransform) { layer = src.layer, tag = src.tag, active = src.active };
            map[src] = g; map[src.transform] = g.transform;
            g.transform.CopyFrom(src.transform);
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = c.CloneFor(g);
                g.comps.Add(n); map[c] = n;
            }
            for (int i = 0; i < src.transform.childCount; i++)
                CopyTree(src.transform.GetChild(i).gameObject, map).transform.SetParent(g.transform, false);
            g.prefab = false;
            Host.AddRoot(g);
            return g;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        internal override string GetName() => go?.name;
        internal override void SetName(string n) => go.name = n;
        public bool CompareTag(string t) => go.tag == t;

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component[] GetComponents(Type type) => go.GetComponents(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go.GetComponentsInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);

        internal virtual Component CloneFor(GameObject g) { var c = (Component)MemberwiseClone(); c.go = g; return c; }
        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform) { go.DestroyNow(); return; }
            if (this is Behaviour b) b.Refresh(false);
            destroyed = true;
            go.RemoveComponent(this);
            if (this is MonoBehaviour mb) mb.Destroyed();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, live;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; if (go != null) Refresh(go.activeInHierarchy); }
        }
        public bool isActiveAndEnabled => live;

        // Brings the lifecycle calls up to date: Awake once when first active, then OnEnable / OnDisable.
        internal void Refresh(bool goActive)
        {
            if (goActive && !awoken) { awoken = true; if (this is MonoBehaviour m) m.Call("Awake"); }
            if (destroyed) return;
            bool want = goActive && on;
            if (want == live) return;
            live = want;
            if (this is MonoBehaviour mb) { if (want) Host.Track(mb); mb.Call(want ? "OnEnable" : "OnDisable"); if (!goActive) mb.StopAllCoroutines(); }
        }
        internal override Component CloneFor(GameObject g) { var c = (Behaviour)base.CloneFor(g); c.awoken = c.live = false; return c; }
    }
}

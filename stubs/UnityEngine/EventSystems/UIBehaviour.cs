// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: the base of the UI components, with overridable lifecycle messages.
using System;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        // Called by name through the lifecycle (the most derived override runs once).
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        public virtual bool IsActive() => isActiveAndEnabled;

        // A copy gets fresh events: listeners added at run time are not copied, as in Unity.
        internal override Component CloneFor(GameObject g)
        {
            var c = base.CloneFor(g);
            for (var t = GetType(); t != typeof(UIBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is UnityEventBase e) f.SetValue(c, Activator.CreateInstance(e.GetType()));
            return c;
        }
    }
}

// Stand-in for Unity's MonoBehaviour: lifecycle messages called by name, coroutines and their yield instructions, Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started, tracked;
        internal List<Coroutine> routines = new List<Coroutine>();

        public static void print(object message) => Debug.Log(message);

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        // Methods of that name on this class and its bases up to MonoBehaviour, private ones too, most derived first.
        internal MethodInfo[] Find(string name)
        {
            var key = (GetType(), name);
            if (methods.TryGetValue(key, out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
            return methods[key] = list.ToArray();
        }
        internal bool Has(string name) => Find(name).Length > 0;
        // Calls a lifecycle message; an exception is logged, as Unity does, and the frame goes on.
        internal object Call(string name)
        {
            foreach (var m in Find(name))
                if (m.GetParameters().Length == 0) return Run(m, null);
            return null;
        }
        internal bool CallByName(string name, object value, bool oneArgOk)
        {
            foreach (var m in Find(name))
            {
                int n = m.GetParameters().Length;
                if (n == 0) { Run(m, null); return true; }
                if (n == 1 && oneArgOk) { Run(m, new[] { value }); return true; }
            }
            return false;
        }
        object Run(MethodInfo m, object[] args)
        {
            try { return m.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }
        internal void RunStart() { if (Call("Start") is IEnumerator e) StartCoroutine(e); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, root = routine };
            c.stack.Push(routine);
            routines.Add(c);
            Host.routines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            foreach (var m in Find(methodName))
            {
                int n = m.GetParameters().Length;
                if (n <= 1 && m.Invoke(this, n == 0 ? null : new[] { value }) is IEnumerator e)
                {
                    var c = StartCoroutine(e);
                    if (c != null) c.method = methodName;
                    return c;
                }
            }
            Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
            return null;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in routines.ToArray()) if (c.root == routine) c.Stop(); }
        public void StopCoroutine(string methodName) { foreach (var c in routines.ToArray()) if (c.method == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in routines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time, rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => Host.invokes.RemoveAll(t => t.owner == this);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(t => t.owner == this && t.method == methodName);
        public bool IsInvoking() => Host.invokes.Exists(t => t.owner == this);
        public bool IsInvoking(string methodName) => Host.invokes.Exists(t => t.owner == this && t.method == methodName);

        internal void Destroyed()
        {
            StopAllCoroutines();
            CancelInvoke();
            if (awoken) Call("OnDestroy");
        }
        internal override Component CloneFor(GameObject g)
        {
            var c = (MonoBehaviour)base.CloneFor(g);
            c.started = c.tracked = false; c.routines = new List<Coroutine>();
            return c;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// An operation starts done and its progress is only ever 0 or 1. In Unity an operation is
        /// not done while it loads, and its progress passes through fractions.
        /// </summary>
        public bool isDone { get; internal set; } = true;
        public float progress => isDone ? 1 : 0;
        internal void Complete() => isDone = true;
    }

    // A running coroutine: a stack of enumerators (nested ones on top) and what the top one waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;

        internal void Stop() { done = true; owner.routines.Remove(this); }
        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if ((wait is WaitForEndOfFrame) != endOfFrame) return false;
            if (endOfFrame) return true;
            if (Time.frameCount <= frame) return false;
            return wait switch
            {
                WaitForSeconds _ => Time.time >= until,
                Coroutine c => c.done,
                AsyncOperation a => a.isDone,
                IEnumerator e => !e.MoveNext(),
                _ => true
            };
        }
        internal void Step()
        {
            while (!done && stack.Count > 0)
            {
                var e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); break; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                wait = e.Current; frame = Time.frameCount;
                switch (wait)
                {
                    case CustomYieldInstruction cy: if (!cy.keepWaiting) continue; return;
                    case IEnumerator inner: stack.Push(inner); continue;
                    case Coroutine c: if (c.done) continue; return;
                    case WaitForSeconds w: until = Time.time + w.seconds; return;
                    default: return;
                }
            }
            Stop();
        }
    }
}

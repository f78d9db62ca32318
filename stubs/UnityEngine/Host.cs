// Stubs-only frame loop that the Player drives (Unity's player loop), with Unity's Time.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        internal sealed class Timer { public MonoBehaviour owner; public string method; public float due, rate; }

        // Raised once a frame after the behaviours' updates (tweens and the like advance on it).
        public static event Action OnFrame;
        // Set by Application.Quit.
        public static bool QuitRequested;
        // The folder that holds everything a run writes (persistentDataPath and the rest).
        public static string RunDir = Environment.GetEnvironmentVariable("GAME_RUN_DIR") is string d && d.Length > 0 ? d : Path.Combine(Directory.GetCurrentDirectory(), "run");

        // Queues an action to run on the main thread at the end of the next frame (safe from any thread).
        public static void Post(Action action) => posted.Enqueue(action);
        // The live root objects of the scene, in creation order.
        public static GameObject[] Roots() => roots.ToArray();
        // Destroys every root not marked DontDestroyOnLoad (a scene load).
        public static void DestroyAllNotKept() { foreach (var r in Roots()) if (!r.keep) r.DestroyNow(); }

        internal static void AddRoot(GameObject g)
        {
            if (g.prefab || g.destroyed || roots.Contains(g)) return;
            int i = roots.Count;
            while (i > 0 && roots[i - 1].GetInstanceID() > g.GetInstanceID()) i--;
            roots.Insert(i, g);
        }
        internal static void RemoveRoot(GameObject g) => roots.Remove(g);
        internal static void Track(MonoBehaviour mb) { if (!mb.tracked) { mb.tracked = true; behaviours.Add(mb); } }
        internal static void DestroyLater(Object o, float t) => destroys.Add((o, Time.time + t));

        // Runs one frame: time, Start, FixedUpdate (one fixed step a frame), Update, Invoke timers, coroutines, LateUpdate, OnFrame, Canvas.willRenderCanvases, end-of-frame coroutines, destroys, posted actions.
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            var live = behaviours.ToArray();
            foreach (var mb in live) if (mb.live && !mb.started) { mb.started = true; mb.RunStart(); }
            foreach (var mb in live) if (mb.live && mb.started && mb.Has("FixedUpdate")) mb.Call("FixedUpdate");
            foreach (var mb in live) if (mb.live && mb.started && mb.Has("Update")) mb.Call("Update");
            foreach (var t in invokes.ToArray())
            {
                if (t.due > Time.time || !invokes.Contains(t)) continue;
                if (t.rate > 0) t.due += t.rate; else invokes.Remove(t);
                if (t.owner.destroyed) { invokes.Remove(t); continue; }
                if (!t.owner.CallByName(t.method, null, false)) Debug.LogError($"Trying to Invoke method: {t.owner.GetType().Name}.{t.method} couldn't be called.");
            }
            Resume(false);
            foreach (var mb in live) if (mb.live && mb.started && mb.Has("LateUpdate")) mb.Call("LateUpdate");
            try { OnFrame?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
            try { Canvas.Render(); } catch (Exception e) { Debug.LogException(e); }
            Resume(true);
            foreach (var d in destroys.ToArray())
                if (d.due <= Time.time) { destroys.Remove(d); if (d.obj) d.obj.DestroyNow(); }
            while (posted.TryDequeue(out var a))
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            behaviours.RemoveAll(mb => mb.destroyed);
            routines.RemoveAll(c => c.done);
        }
        static void Resume(bool endOfFrame) { foreach (var c in routines.ToArray()) if (c.Ready(endOfFrame)) c.Step(); }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1;
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt; realtimeSinceStartup += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
    }
}

using System;
using System.Collections.Generic;
using Net;
using UnityEngine;

/// <summary>
/// The handle of a registered timer: what a holder needs to stop, pause or resume it.
/// </summary>
public class TimerHandle
{
    protected bool isCancelled, isCompleted;
    protected Action onComplete;
    protected bool isDone => isCancelled || isCompleted;

    /// <summary>
    /// Stops the timer; with complete true its completion callback runs once first.
    /// </summary>
    public void Cancel(bool complete = false)
    {
        if (isDone) return;
        isCancelled = true;
        if (complete) onComplete?.Invoke();
    }
}

/// <summary>
/// Delayed and repeating callbacks driven by the frame loop: TimerManager calls Update each frame,
/// and a timer fires once its duration of game time (or real time) has passed.
/// </summary>
public class Timer : TimerHandle
{
    static readonly List<Timer> timers = new List<Timer>();
    static readonly List<Timer> added = new List<Timer>();

    float duration, startTime, pausedAt, pausedTotal;
    bool isLooped, useRealTime, persistent, hasOwner, isPaused;
    Action<float> onUpdate;
    MonoBehaviour owner;

    /// <summary>
    /// Runs onComplete after duration seconds (and every duration seconds when looped), and
    /// onUpdate each frame before that with the seconds elapsed. A timer with an owner stops when
    /// the owner is destroyed; a persistent one survives CancelAllRegisteredTimers.
    /// </summary>
    public static Timer Register(float duration, Action onComplete, Action<float> onUpdate = null, bool isLooped = false,
        bool useRealTime = false, MonoBehaviour autoDestroyOwner = null, bool persistent = false)
    {
        TimerManager.Ensure();
        var timer = new Timer
        {
            duration = duration, onComplete = onComplete, onUpdate = onUpdate, isLooped = isLooped, useRealTime = useRealTime,
            owner = autoDestroyOwner, hasOwner = autoDestroyOwner != null, persistent = persistent
        };
        timer.startTime = timer.Now;
        added.Add(timer);
        return timer;
    }

    public static void Cancel(Timer timer) { timer?.Cancel(); }
    public static void Pause(Timer timer) { timer?.PauseAt(); }
    public static void Resume(Timer timer) { timer?.ResumeAt(); }

    /// <summary>
    /// Cancels every timer except the persistent ones (used when a table is left).
    /// </summary>
    public static void CancelAllRegisteredTimers()
    {
        foreach (var t in timers) if (!t.persistent) t.Cancel();
        foreach (var t in added) if (!t.persistent) t.Cancel();
    }

    float Now => useRealTime ? Time.realtimeSinceStartup : Time.time;
    float Elapsed => (isPaused ? pausedAt : Now) - startTime - pausedTotal;

    void PauseAt() { if (!isPaused && !isDone) { pausedAt = Now; isPaused = true; } }
    void ResumeAt() { if (isPaused) { pausedTotal += Now - pausedAt; isPaused = false; } }

    /// <summary>
    /// Advances every timer by one frame; timers registered during the frame start on the next.
    /// </summary>
    internal static void UpdateAll()
    {
        timers.AddRange(added);
        added.Clear();
        foreach (var t in timers) t.Tick();
        timers.RemoveAll(t => t.isDone);
    }

    void Tick()
    {
        if (isDone || isPaused) return;
        if (hasOwner && owner == null) { Cancel(); return; }
        onUpdate?.Invoke(Elapsed);
        if (isDone || Elapsed < duration) return;
        if (isLooped) { startTime = Now; pausedTotal = 0; }
        else isCompleted = true;
        onComplete?.Invoke();
    }
}

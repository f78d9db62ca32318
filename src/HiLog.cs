using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityLogHelper;

/// <summary>
/// In-game log capture for the debug console: while on, every Unity log line is kept in
/// _logScreen._logInfos (its index is its place in that list) and announced with "AddLogScreen".
/// </summary>
public static class HiLog
{
    public static LogScreen _logScreen;

    public class LogScreen
    {
        public List<LogScreenInfo> _logInfos = new List<LogScreenInfo>();
        /// <summary>Game speed chosen on the log screen; the starter copies it to Time.timeScale in debug.</summary>
        public float horizontalValue = 1f;

        /// <summary>Removes the highlight tags that DebugUI's filter wrote into the stored lines.</summary>
        public void ClearLogColorTag()
        {
            foreach (var info in _logInfos)
                info.Condition = Regex.Replace(info.Condition, "<color=#14a83b><size=28>(.*?)</size></color>", "$1");
        }
    }

    public static void SetOn(bool on)
    {
        Application.logMessageReceived -= OnLog;
        if (!on) return;
        if (_logScreen == null) _logScreen = new LogScreen();
        Application.logMessageReceived += OnLog;
    }

    public static void ClearLog()
    {
        _logScreen?._logInfos.Clear();
    }

    static void OnLog(string condition, string stackTrace, LogType type)
    {
        var info = new LogScreenInfo(condition, stackTrace, type, _logScreen._logInfos.Count);
        _logScreen._logInfos.Add(info);
        ApplicationFacade.Instance.SendNotification("AddLogScreen", info);
    }
}

// Stand-in for the Bugly crash-reporting agent: each call is logged, nothing is reported.
using UnityEngine;

public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable) => Debug.Log("BuglyAgent.ConfigDebugMode " + enable);
    public static void ConfigDefault(string channel, string version, string user, long delay) =>
        Debug.Log($"BuglyAgent.ConfigDefault channel={channel} version={version} user={user} delay={delay}");
    public static void EnableExceptionHandler() => Debug.Log("BuglyAgent.EnableExceptionHandler");
    public static void SetUserId(string userId) => Debug.Log("BuglyAgent.SetUserId " + userId);
}

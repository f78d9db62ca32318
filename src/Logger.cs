/// <summary>
/// Formats a message and writes it to the Unity log.
/// </summary>
public static class Logger
{
    public static void LogError(string format, params object[] args)
    {
        UnityEngine.Debug.LogError(args == null || args.Length == 0 ? format : string.Format(format, args));
    }
}

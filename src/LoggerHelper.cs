namespace Net
{
    /// <summary>
    /// The logging service object; the starter creates it through MonoSingleton.Instance.Startup.
    /// </summary>
    public class LoggerHelper : MonoSingleton<LoggerHelper>
    {
    }
}

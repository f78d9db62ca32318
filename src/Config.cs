namespace Talnotia
{
    /// <summary>
    /// Names used by the come-back panel; Config.UIPanelName is the UIPanelName list.
    /// </summary>
    public static class Config
    {
        public class UIPanelName : Talnotia.UIPanelName { }
    }
}

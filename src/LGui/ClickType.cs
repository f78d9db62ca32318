namespace LGui
{
    /// <summary>
    /// Click sound kind for LGuiBase.AddOnClick: Open and Close play the given sound, None plays none.
    /// </summary>
    public enum ClickType
    {
        None,
        Open,
        Close,
    }
}

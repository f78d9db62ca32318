namespace LGui
{
    /// <summary>
    /// How a widget moves to its screen's dynamic root (BaseUI): not at all, at once, or after the
    /// show animation. Serialized on LGuiBase, so None stays 0.
    /// </summary>
    public enum DynamicType
    {
        None = 0,
        ShowImmedia,
        ShowAfterAnim,
    }
}

/// <summary>
/// Sorting orders for effects placed on a screen.
/// </summary>
public static class UIFxManager
{
    /// <summary>One above the top canvas (800), as the other pop-up effects use.</summary>
    public const int ORDER_OFFSET_FORDELAY = 801;
}

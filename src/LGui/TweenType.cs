namespace LGui
{
    /// <summary>
    /// Built-in show/loop animation chosen by LGuiBase.SetTweenType; None removes it.
    /// </summary>
    public enum TweenType
    {
        None,
        PopUp,
        BombIn,
        ScaleLoop,
        Tremor_Loop,
        Scale2Loop,
        AlphaLoop,
    }
}

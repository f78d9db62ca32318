/// <summary>
/// Sorting layer of the top pop-ups (z 3000 in UIManager).
/// </summary>
public static class LGuiLayer
{
    public const string PopUp = "PopUp";
}

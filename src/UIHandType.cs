/// <summary>
/// Sorting layer of in-game pop-ups (z 10000 in UIManager), for the guide hand.
/// </summary>
public static class UIHandType
{
    public const string GamePopUp = "GamePopUp";
}

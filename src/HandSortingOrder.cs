/// <summary>
/// Sorting layer of the tutorial screen (z 6000 in UIManager), for the guide hand.
/// </summary>
public static class HandSortingOrder
{
    public const string TeachGuide = "TeachGuide";
}

/// <summary>
/// Screen depth of the tips layer ("Tips" in UIManager's z map).
/// </summary>
public static class ZType
{
    public const int type2000 = 2000;
}

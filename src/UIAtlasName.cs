/// <summary>
/// Names of sprites in the UI atlases.
/// </summary>
public static class UIAtlasName
{
    public const string T_Commond_UI1_113 = "Commond_UI1_113";
}

/// <summary>
/// Names of the LGui modules of the gift and free-gift panels.
/// </summary>
public static class LGuiResPath
{
    public const string Dongshanlibao = "Dongshanlibao";
    public const string Fanbenlibao = "Fanbenlibao";
    public const string Haoyunlibao = "Haoyunlibao";
    public const string M_Tips_Charity = "M_Tips_Charity";
}

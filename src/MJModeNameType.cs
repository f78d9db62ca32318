/// <summary>
/// Game mode names as in GameTypeData.modeName.
/// </summary>
public static class MJModeNameType
{
    public const string xueliuhongzhong = "xueliuhongzhong";
    public const string xueliuhongzhong6 = "xueliuhongzhong6";
}

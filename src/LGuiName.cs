/// <summary>
/// Names of child objects looked up in LGui modules.
/// </summary>
public static class LGuiName
{
    public const string btn = "btn";
    public const string btn2 = "btn2";
    public const string btn_Close = "btn_Close";
    public const string btn_get = "btn_get";
    public const string Tex = "Tex";
}

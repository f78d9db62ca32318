/// <summary>
/// Names of UI windows and modules (screen names as CreateUICommand spells them).
/// </summary>
public class UIName
{
    public const string Jubaopen_jiachengtisheng = "Jubaopen_jiachengtisheng";
    public const string M_btn_jubaopen = "M_btn_jubaopen";
    public const string UI2v2ActivityPanel = "UI2v2ActivityPanel";
    public const string UIJubaopenPanel = "UIJubaopenPanel";
    public const string UINewYearActivityPanel = "UINewYearActivityPanel";
    public const string UITipsPlayingPanel = "UITipsPlayingPanel";
    public const string UITipsSystemPanel = "UITipsSystemPanel";
}

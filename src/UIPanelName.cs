namespace Talnotia
{
    /// <summary>
    /// Names of UI windows, as CreateUICommand spells them.
    /// </summary>
    public class UIPanelName
    {
        public const string UIActivityPanel = "UIActivityPanel";
        public const string UIComeBack = "UIComeBack";
        public const string UITipsLoadingPanel = "UITipsLoadingPanel";
        public const string UITipsPrizePanel = "UITipsPrizePanel";
    }
}

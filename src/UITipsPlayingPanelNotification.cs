/// <summary>
/// Names of the notifications UITipsPlayingPanelMediator sends when its panel shows or hides.
/// </summary>
public class UITipsPlayingPanelNotification
{
	public const string OnUITipsPlayingPanelShow = "OnUITipsPlayingPanelShow";

	public const string OnUITipsPlayingPanelHide = "OnUITipsPlayingPanelHide";
}

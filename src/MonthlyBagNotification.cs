/// <summary>
/// Notification names that UIMonthlyBagMediator handles to show or destroy the monthly bag panel.
/// </summary>
public class MonthlyBagNotification
{
    public const string ShowMonthlyBag = "ShowMonthlyBag";

    public const string HideMonthlyBag = "HideMonthlyBag";
}

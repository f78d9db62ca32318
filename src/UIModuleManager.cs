/// <summary>
/// Screen names grouped by the module they belong to, for lookups such as UIManager.GetInAcitveUIList.
/// </summary>
public static class UIModuleManager
{
    public static class DetailedInformation
    {
        public const string UIPersonInfoPanel = global::UIPersonInfoPanel.Name;
    }
}

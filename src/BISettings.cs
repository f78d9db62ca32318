namespace Talnotia.GFrame
{
    /// <summary>
    /// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
    /// </summary>
    public static class BISettings
    {
        public enum EntryId
        {
            ClickTaskWindow_Close = 20052,
            ClickTaskWindow_Double_Show = 23006,
            ClickTaskDouble_Show = 23007,
            ClickTaskWindow_Double = 23008,
        }
    }
}

namespace TableTanisInterface
{
    /// <summary>
    /// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
    /// </summary>
    public enum EventID
    {
        _20023 = 20023,
        _20024 = 20024,
        _20025 = 20025,
        _20068 = 20068,
        _20069 = 20069,
    }
}

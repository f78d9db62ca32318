/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public static class BIReportType
{
    public const int Mascot_EriShakePanel_Exposure = 20063;
    public const int Mascot_EriShakePanel_Confirm = 20064;
    public const int Mascot_EriShake_Number1Practice = 20065;
    public const int Mascot_SignSuccess_GetReward = 20066;
    public const int Mascot_EriSunDay_Finish = 20067;
    public const int Mascot_NewMascotPrize_Request = 20201;
}

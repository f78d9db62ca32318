/// <summary>
/// The player's VIP level and experience from game_data (gdata.vipInfo).
/// </summary>
public class VIPInfoData
{
    public int level;
    public string vipName;
    public int exp;
    public int expCurrent;
    public int expNext;
}

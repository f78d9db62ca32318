/// <summary>
/// One settlement pattern row: a fan name, its score and the isMultip flag.
/// </summary>
public class SettlementPatterns
{
    public string fanName;
    public int score;
    public bool isMultip;
}

/// <summary>
/// Values start at 1, so the default 0 matches no member.
/// </summary>
public enum GyChickenType
{
    JI_CHONGFENGJI = 1,
    JI_ZERENJI = 2,
    JI_SHAOJI = 3,
}

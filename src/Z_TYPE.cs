/// <summary>
/// Screen depths; BG_SCREEN is the ordinary "UI" layer, the one the survey screen uses.
/// </summary>
public enum Z_TYPE
{
    BG_SCREEN = 9000,
}

/// <summary>
/// 吉祥物动画状态
/// </summary>
public enum JxwAnimState
{
    /// <summary>
    /// -1 keeps the no-animation state apart from Idle, which takes 0.
    /// </summary>
    NULL = -1,
    Idle = 0,
    Touch_Mouth = 1,
    Touch_Left = 2,
    Touch_Fa = 3,
    Touch_Right = 4,
    Touch_Up = 5,
    Show01 = 6,
    Show02 = 7,
    Show03 = 8,
    Show04 = 9,
    Show05 = 10,
    Show06 = 11,
    Show07 = 12,
    Loading = 13,
    Gift = 14,
    Upgrade = 15,
    In = 16,
}

public enum JxwAnimType
{
    /// <summary>
    /// Here the default 0 is NULL, while in JxwAnimState 0 means Idle.
    /// </summary>
    NULL = 0,
    start2MainAnim = 1,
    main2MascotAnim = 2,
}

public enum JxwBTType
{
    Main = 0,
    Mascot = 1,
    Loading = 2,
}

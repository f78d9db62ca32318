/// <summary>
/// State of a sign-in gift day, as the task status the server sends: 0 not yet, 1 claimable,
/// 2 claimed; 3 a missed day.
/// </summary>
public enum GiftState
{
    HAD_GOT = 0,
    HAD_GOT_BUT_CAN_GET = 1,
    HAS_RECIVED = 2,
    MISSED = 3,
}

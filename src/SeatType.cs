/// <summary>
/// Seats are numbered 1 to 4, so the default 0 names no seat.
/// </summary>
public enum SeatType
{
    benjia = 1,    
    xiajia = 2,
    duijia = 3,
    shangjia = 4,
}

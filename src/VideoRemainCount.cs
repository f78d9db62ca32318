/// <summary>
/// Rewarded-video uses left today and whether the player paid today (hall_activity reply).
/// </summary>
public class VideoRemainCount
{
    public int doubleRemain;
    public int mianpeiRemain;
    public bool payToday;
}

/// <summary>
/// Steps of the xueliuhongzhong room tutorial; step 0 is the intro page, as in Room2v2Step.
/// </summary>
public enum XueliuhongzhongStep
{
    ClickLaizi = 1,
    QuickStart = 2,
}

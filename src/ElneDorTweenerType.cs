/// <summary>
/// Kind of an ElneDor tween effect; same numbers as LGuiTweenerType.
/// </summary>
public enum ElneDorTweenerType
{
    Pos = 0,
    PosX = 1,
    PosY = 2,
    PosZ = 3,
    Rot = 4,
    Scale = 5,
    ScaleX = 6,
    ScaleY = 7,
    ScaleZ = 8,
    Path = 9,
    Width = 10,
    Height = 11,
    Alpha = 12,
    Color = 13,
    FontSize = 14,
    FillAmount = 15,
    FillAmountChange = 16,
    SpaceY = 17,
}

//用于激活和隐藏摄像机
public enum Layer
{
    Default = 0,
    Hand = 8,
    OwnMJ = 9,
    /// <summary>
    /// 0 and 5 match Unity's built-in Default and UI layers.
    /// </summary>
    UI = 5,
    FXPanel = 11
}

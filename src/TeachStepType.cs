/// <summary>
/// Which page of the hall tutorial is shown; HallTeachGuideModule places the tip by it.
/// </summary>
public enum TeachStepType
{
    mainStart,
    mainChoose,
    mainMore,
    mainQuickStart,
    mainEnd,
}

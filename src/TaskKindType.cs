/// <summary>
/// Task list kinds watched by RedPointTaskSystem.
/// </summary>
public enum TaskKindType
{
    Daily,
    Week,
    Life,
}

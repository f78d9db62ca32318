/// <summary>
/// Task groups; the names are the group keys of the task config (TaskProxy parses them by name).
/// </summary>
public enum TaskModuleType
{
    NULL,
    NormalTask,
    GameLittleTask,
    AdTask,
    SurveyTask,
    DaHuShareTask,
    TwoVtwoTask,
    TicketTask,
    ComeBackTask,
    Encourage,
    Redress,
    Target,
    ShuiPian,
}

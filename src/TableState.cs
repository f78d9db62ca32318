/// <summary>
/// Stage of the current table (GameTableData.tableState).
/// </summary>
public enum TableState
{
    NotStart,
    SitDown,
    Playing,
    RoundResultInterface,
    GameOver,
    End,
    WaitForRestart,
}

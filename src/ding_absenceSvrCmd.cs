/// <summary>
/// Accepts the message and does nothing, since ExecuteStep is empty.
/// </summary>
public class ding_absenceSvrCmd : BaseGameSvrCmd
{
    protected override void ExecuteStep()
    {

    }
}

/// <summary>
/// Tile-send handling that checks can_not_play. When it is set, the countdown is stopped after the
/// base table-state update, and the operation actions and ting arrows are skipped entirely.
/// </summary>
public class guangdong_send_tileSvrCmd : send_tileSvrCmd
{

    protected override void ExecuteStep()
    {
        base.ExecuteStep();


    }

    protected override void SetTableState()
    {

        base.SetTableState();

        if (can_not_play)
        {
            AddTransNotify("StopCountTimeDown");
        }
    }

    protected override void DoOperateAction()
    {
        if (this.can_not_play)
        {
            return;
        }

        base.DoOperateAction();
    }

    protected override void ShowTingArrows()
    {
        if (this.can_not_play)
        {
            return;
        }


        base.ShowTingArrows();
    }
}

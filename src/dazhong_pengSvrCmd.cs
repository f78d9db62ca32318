/*
 * Peng handling for this mode. After the base table state it also hides the chi and gang choice
 * panels, and it shows the ting option panel when SvrFieldUtility returns ting options.
 */
using PureMVC.Interfaces;

public class dazhong_pengSvrCmd : pengSvrCmd
{
    protected override void SetTableState()
    {
        base.SetTableState();

        AddImmediateNotify("HideChiChoose");
        AddImmediateNotify("HideGangChoose");
    }

    protected override void DoTingOperate()
    {
        var optData = SvrFieldUtility.HandleTingPaiOperate(mResult);
        if (optData != null)
        {
            AddTransNotify("ShowOption", optData);
        }
    }
}

/*
 * After a chi, builds a ting option from the server result and queues ShowOption only when one is
 * returned.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class erren_chiSvrCmd : chiSvrCmd
{
    protected override void DoTingOperate()
    {
        OptionData optionData = SvrFieldUtility.HandleTingPaiOperate(mResult);
        if (optionData != null)
        {
            AddTransNotify("ShowOption", optionData);
        }
    }
}

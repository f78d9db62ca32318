/*
 * Builds a ting option from the server result with the shared helper, and queues ShowOption only
 * when the option is non-null.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class erren_pengSrvCmd : pengSvrCmd
{
    /// <summary>
    /// 碰完听牌操作
    /// </summary>
    protected override void DoTingOperate()
    {
        OptionData optionData = SvrFieldUtility.HandleTingPaiOperate(mResult);
        if (optionData != null)
        {
            AddTransNotify("ShowOption", optionData);
        }
    }
}

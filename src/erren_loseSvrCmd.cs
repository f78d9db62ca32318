/*
 * After the base lose step, a drawn game seen by the local player replaces the table's WinData
 * with one holding only the win mode and winNum 0. It then queues the display of all unganged
 * tiles and the draw animation.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;


public class erren_loseSvrCmd : loseSvrCmd
{
    protected override void ExecuteStep()
    {
        base.ExecuteStep();
        ShowLiuJuAnim();
    }

    protected void ShowLiuJuAnim()
    {
        if (isSelf && isLiuJu)
        {
            WinData data = new WinData();
            data.winMode = mResult["winMode"].ToInt32();
            data.winNum = 0;
            mGameTableProxy.GetGameTableData.tableWinData = data;
            AddTransNotify("AllShowUnGangMJ" );
            AddTransNotify("ShowLiuJuAnim");
        }
    }
}

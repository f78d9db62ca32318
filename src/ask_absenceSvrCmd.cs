/*
 * Handles the server's request for the local player's absent-suit (dingque) choice: it locks tile
 * clicks, marks the ask state once, stores the action id and shows the choice with the color index
 * from the result.
 */
using PureMVC.Interfaces;
using LitJson;

public class ask_absenceSvrCmd : BaseGameSvrCmd
{
    //换3张代理器
    HuanSanZhangProxy huanSanZhangProxy;
    protected override void ExecuteStep()
    {
        SetData();
        SetTableState();
        ShowDingQue();
    }

    protected virtual void SetData()
    {
        //换3张代理器
        huanSanZhangProxy = Facade.RetrieveProxy(HuanSanZhangProxy.NAME) as HuanSanZhangProxy;
    }

    protected virtual void SetTableState()
    {
        AddImmediateNotify("SetCanClickMJ", false);
        if (huanSanZhangProxy != null)
        { 
            // If the ask state is already set, this returns before the action id is stored, though
            // ShowDingQue still runs afterwards.
            if (huanSanZhangProxy.GetData.IsAskAbsence) return;
            AddImmediateNotify("SetIsAskAbsenceState", true);
        }

        if (mResult["action_id"] != null)
        {
            mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
        }
        //倒计时
        if (mResult["timeOut"] != null)
        {
            CountDownData countTime = new CountDownData();
            countTime.time = mResult["timeOut"].ToInt32();
        }
    }


    protected virtual void ShowDingQue()
    {
        // A BI report is sent when the local seat shows zero games played; the choice is shown
        // either way.
        if (mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIKey.BIKey_TSTBUG_ErrorID19991.ToString(), null);
        }

		int colorIndex = mResult["color"].ToInt32();
        AddTransNotify("ShowDingQue", colorIndex);
    }

}

/*
 * Shows a guo hu update for one seat. SetData reads the seat and its counts into GuoHuData.
 * SetTableState stores that data on the table for the local player through an immediate callback
 * and hides the hu info button. The data then goes out in a refresh notification and two
 * animations. ReconnectExe only logs and does not stop the sequence.
 */
using LitJson;

public class guo_huSvrCmd : BaseGameSvrCmd
{
    protected bool mIsSelf;
    protected GuoHuData mGuohuData;
    protected int mLocalSeat;
    protected override void ClearData()
    {
        base.ClearData();
        mIsSelf = false;
        mGuohuData = null;
        // -1 marks no seat until SetData reads one.
        mLocalSeat = -1;
    }

    protected override void ExecuteStep()
    {
        ReconnectExe();
        SetData();
        SetTableState();
        RefreshPlayerGuoHuInfo();
        ShowGuoHuAnim();
    }
    protected virtual void SetData()
    {
        // The seat comes from guo_hu_seatId, not seatId as in the other commands.
        mLocalSeat = mGameTableProxy.GetViewPos(mResult["guo_hu_seatId"].ToInt32());
        mIsSelf = (mLocalSeat == mGameTableProxy.SelfViewPos);
        mGuohuData = new GuoHuData();
        mGuohuData.localSeatId = mLocalSeat;
        mGuohuData.passTime = mResult["guo_hu_count"].ToInt32();
        mGuohuData.maxPassTime = mResult["max_guo_hu_count"].ToInt32();
        mGuohuData.rateCfg = mResult["rate_cfg"].ToInt32();
    }

    protected virtual void ReconnectExe()
	{
        if (mResult["reconnect"] != null && mResult["reconnect"].ToBool())
        {
            UnityEngine.Debug.LogError("重连 guo_huSvrCmd~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
        }
	}

    protected virtual void SetTableState()
    {
        if (mIsSelf)
        {
            // The lambda reads mGuohuData when it is invoked, not when it is queued.
            AddImmediateNotify(() =>
            {
                mGameTableProxy.GetGameTableData.selfGuoHuData = mGuohuData;
            });
        }
        // The hu info button notification is sent for every seat, not just the local one.
        AddImmediateNotify("HideHuInfoBtn", false);
    }

    protected virtual void RefreshPlayerGuoHuInfo()
    {
        if (mGuohuData != null)
        {
            AddTransNotify("RefreshUserGuohuInfo", mGuohuData);
        }
    }

    protected virtual void ShowGuoHuAnim()
    {
        OptionAnimateData data = new OptionAnimateData();
        data.optionType = "guohu";
        data.localSeatId = mLocalSeat;
        AddTransNotify("OptionComplete", data);
        // A second object with the same content is built for the star animation, so the two
        // notifications do not share an instance.
        OptionAnimateData data2 = new OptionAnimateData();
        data2.optionType = "guohu";
        data2.localSeatId = mLocalSeat;
        AddTransNotify("ShowGuoHuStarAnim", data2);
    }
}

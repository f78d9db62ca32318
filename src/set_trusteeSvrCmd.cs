/// <summary>
/// When seatId equals selfSeatId, sets isTrustee (which send_tileSvrCmd checks before its draw
/// gesture), shows the trustee panel and hides options. Messages for other seats change nothing.
/// </summary>
public class set_trusteeSvrCmd : BaseGameSvrCmd
{
	//<!--设置玩家托管 {"api":"set_trustee","actionnid":3,"userid":633,"seatId":633,"timestamp":"2016-03-16 14:54:45"}-->
	
	protected override void ExecuteStep()
    {
		SetUserTrustee();
    }

	protected virtual void SetUserTrustee()
	{
		if(mResult["seatId"].ToInt32() == mGameTableProxy.GetGameTableData.selfSeatId)
		{
			mGameTableProxy.GetGameTableData.isTrustee = true;
			SendNotification("ShowTuoGuan");
            AddTransNotify("HideOption");
		}
	}
}

/*
 * Handles a cancel-trustee reply. When the seat is the local player's, it clears the table's
 * isTrustee flag and sends CannelTuoGuan; for other seats it only logs.
 */
using UnityEngine;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

/// <summary>
/// 取消托管返回处理
/// </summary>
public class remove_trusteeSvrCmd :BaseGameSvrCmd {

	protected override void ExecuteStep ()
	{
        CancelUserTrustee();
	}

	/// <summary>
	/// 取消玩家托管
	/// </summary>
	protected virtual void CancelUserTrustee()
	{
		if(mResult["seatId"].ToInt32()==mGameTableProxy.GetGameTableData.selfSeatId){
			mGameTableProxy.GetGameTableData.isTrustee = false;
			SendNotification(EventDefine.CannelTuoGuan);
		}
		else
		{
			Debug.Log("other player remove_trustee!!!!!!!!!!");
		}
	}
}

/*
 * Extends the tile-dealt command. SetData records whether can_bao_ting equals 1, and DoTingAction
 * offers the ting option only in that case. Tile clicks are first disabled, then re-enabled only
 * for the local player whose ting is not confirmed.
 */
using UnityEngine;
using LitJson;
using PureMVC.Patterns;

public class Gyzj_SendTileSvrCmd : send_tileSvrCmd
{
	//保听
	private bool canBaoTing = false;


	public override void SetData()
	{
		base.SetData ();

		if ( mResult[ "can_bao_ting" ] != null )
		{
			// If the key is absent, canBaoTing keeps its current value.
			canBaoTing = mResult[ "can_bao_ting" ].ToInt32() == 1;
		}
	}


	protected override void SetTableState()
	{
		base.SetTableState ();
		AddImmediateNotify ("SetCanClickMJ",false);
	}

	protected override void DoTingAction()
	{
		//保听
		if ( !canBaoTing )
		{
			return;
		}

		// 3 是叫牌
		OptionData data = SvrFieldUtility.HandleTingPaiOperate( mResult );
		if ( data != null )
		{
			AddTransNotify( "ShowOption", data );
		}
	}

	protected override void SetSelfClickStatus()
	{
		if ( isSelf && !mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing )
		{
			AddTransNotify ("SetCanClickMJ",true);
		} else {
			AddTransNotify ("SetCanClickMJ",false);
		}
	}
}

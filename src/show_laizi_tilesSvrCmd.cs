/*
 * Reveals the table's laizi tiles. SetData copies table_laizi_factors and table_laizi_tiles into
 * lists and keeps banker_seat. ExecuteStep then sends camera, wall, hand, animation and
 * hand-refresh notifications in a fixed order. Only the first factor is used: it is flipped on the
 * wall and shown as an open discard from the banker_seat position. ClearData empties both lists so
 * that SetData does not append to earlier values.
 */
using System.Collections.Generic;
using DG.Tweening;

public class show_laizi_tilesSvrCmd : BaseGameSvrCmd
{
	protected List<int> showTile = new List<int>();
	protected List<int> showFactors = new List<int>();
	/// <summary>
	/// Holds banker_seat. Converted to a view position for the hand gesture and the open discard.
	/// </summary>
	protected int ago = 0;
    protected override void ClearData()
    {
        base.ClearData();
		showTile.Clear();
		showFactors.Clear();
		ago = 0;
    }
	
    protected override void ExecuteStep()
    {
        SetData();
		// Switches to the near camera before the wall flip and reverts right after it.
		ChangeToNearCamera();
		WallFanMaPai();
		RevertOwnCamera();
		PlayLaiziHand();
		ShowLaiziQueDingAnim();
		RefreshLaiziHandMJ();
    }
    protected virtual void SetData()
    {
		if(mResult["table_laizi_factors"] != null && mResult["table_laizi_factors"].Count > 0)
		{
			for(int i = 0;i < mResult["table_laizi_factors"].Count;i++)
			{
				showFactors.Add(mResult["table_laizi_factors"][i].ToInt32());
			}
		}
		if(mResult["table_laizi_tiles"] != null && mResult["table_laizi_tiles"].Count > 0)
		{
			for(int i = 0;i < mResult["table_laizi_tiles"].Count;i++)
			{
				showTile.Add(mResult["table_laizi_tiles"][i].ToInt32());
			}
			// The table data holds a reference to showTile itself, so clearing showTile in
			// ClearData also empties Laizi.
			mGameTableProxy.GetGameTableData.Laizi = showTile;
		}
		
		ago = mResult["banker_seat"].ToInt32();
    }

	protected virtual void ChangeToNearCamera()
	{
		AddTransNotify("NotifyChangeToNearCamera");
	}
	
	protected virtual void WallFanMaPai()
	{
		// With no factors, the wall flip, hand gesture and open discard are all skipped, but the
		// camera switch and laizi notifications still go out.
		if (showFactors.Count > 0)
		{
			AddTransNotify("WallFanMaPai",showFactors[0]);
		}
	}
	
	protected virtual void RevertOwnCamera()
	{
		AddTransNotify("ResetOwnCamera");
	}

    protected virtual void PlayLaiziHand()
    {
		if (showFactors.Count > 0)
		{
			HandGesData handData = new HandGesData();
			// The same factor tile drives the discard gesture and the open-discard display, both
			// at the banker_seat view position.
			handData.localSeat = mGameTableProxy.GetViewPos(ago);
			handData.MjData = showFactors[0];
			handData.ActionType = HandActionType.ChuPai;
			handData.CompleteNotify = "PlayHandChupai";
			AddTransNotify("PlayHandChupai",handData);

            DisCardsOpenly openData = new DisCardsOpenly();
            openData.localSeatId = mGameTableProxy.GetViewPos(ago);
            openData.mjList = new List<int>();
            openData.mjList.Add(showFactors[0]);
            AddTransNotify("DisCardsOpenly", openData);
        }
    }

    protected virtual void ShowLaiziQueDingAnim()
    {
        // Sent even when showTile is empty.
        AddTransNotify("ShowLaiziQueDingAnim", showTile);// show laizi in anim
    }

    protected virtual void ShowLaiziInfo()
    {
        if (showTile != null && showTile.Count > 0)
        {
            AddTransNotify("ShowLaiziInfo", showTile[0]);
        }
    }

    protected virtual void RefreshLaiziHandMJ()
    {
		LaiziSeatData laiziSeatData = new LaiziSeatData();
		// Always targets local seat id 1, not a position taken from the message.
		laiziSeatData.localSeatId = 1;
		laiziSeatData.laiziValues = showTile;
		AddTransNotify("RefreshLaiziHandMJ", laiziSeatData);
    }
}

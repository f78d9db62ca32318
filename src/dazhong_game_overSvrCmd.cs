/*
 * Adds the bird phase to game over. After the base steps, if the win data holds a bird result
 * whose start seat is not -1, it sends four steps in order: the bird text animation, the bird
 * tiles laid down from the start seat, the fly effect and the multiplier display. Each of the last
 * three is skipped when its own list in the bird result is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class dazhong_game_overSvrCmd : game_overSvrCmd
{
    protected override void ExecuteStep()
    {
        base.ExecuteStep();

        var birdResult = mGameTableProxy.GetGameTableData.tableWinData.birdResultData;
		if (birdResult != null && birdResult.birdStartSeatId != -1)
		{
			BirdTextAni();
			PutdownBirdTiles(birdResult);
			PlayBirdFly(birdResult);
			ShowBirdCount(birdResult);
		}
    }

    protected void BirdTextAni()
    {
        AddTransNotify("BirdTextAnimate");
    }

    protected void PutdownBirdTiles(BirdResultData birdResult)
    {
        if (birdResult.birdTiles.Count == 0)
        {
            return;
        }

        // The hand gesture and the open-discard update both use the start seat's view position and
        // the same bird tiles, so the tiles are also added to that seat's open discards.
        HandGesData handGesData = new HandGesData();
        handGesData.localSeat = mGameTableProxy.GetViewPos(birdResult.birdStartSeatId);
        for (int i = 0; i < birdResult.birdTiles.Count; i++)
        {
            handGesData.birdTiles.Add(birdResult.birdTiles[i]);
        }
        handGesData.ActionType = HandActionType.PlayBirdTile;
        handGesData.CompleteNotify = "PlayHandChupai";
        AddTransNotify("PlayHandChupai", handGesData);

        DisCardsOpenly disCardsOpenly = new DisCardsOpenly();
        disCardsOpenly.localSeatId = mGameTableProxy.GetViewPos(birdResult.birdStartSeatId);
        disCardsOpenly.mjList = new List<int>();
        for (int i = 0; i < birdResult.birdTiles.Count; i++)
        {
            disCardsOpenly.mjList.Add(birdResult.birdTiles[i]);
        }
        AddTransNotify("DisCardsOpenly", disCardsOpenly);
    }

	protected void PlayBirdFly(BirdResultData birdResult)
	{
		if (birdResult.birdEndSeatIds.Count == 0)
		{
			return;
		}
		AddTransNotify("BirdFlyFxAnimate");
	}

	protected void ShowBirdCount(BirdResultData birdResult)
	{
		if (birdResult.birdResult.Count == 0)
		{
			return;
		}
        AddTransNotify("ShowBirdBeiShu");
	}
}

/*
 * Starts the maima stage. SetData reads banker_seat, maCount and maimaConfig, and copies the last
 * two into the table's horseConfig, creating it first if it is null. When maCount is positive,
 * ExecuteStep builds one MaiMaData per entry in playerSeatDic, each holding maCount values of 2.
 * It then plays the hand gesture, makes the tiles, and takes maCount tiles per player off the
 * wall.
 */
using System.Collections.Generic;

public class show_start_horseSvrCmd : BaseGameSvrCmd
{
	protected int maimaConfig = 0;
	protected int maCount = 0;
	protected int banker_seat = 0;
    protected override void ClearData()
    {
        base.ClearData();
		maimaConfig = 0;
		maCount = 0;
		banker_seat = 0;
    }

    protected override void ExecuteStep()
    {
        SetData();
		// If maCount is zero or negative, no notifications are sent, though SetData has still
		// written horseConfig.
		if(maCount > 0)
		{
			List<MaiMaData> list = new List<MaiMaData>();
			foreach(KeyValuePair<int, PlayerData> kp in mGameTableProxy.playerSeatDic)
			{
				MaiMaData data = new MaiMaData();
				data.laiziValues = new List<int>();
				// The view position comes from each player's own seatId, not from the dictionary
				// key.
				data.localSeatId = mGameTableProxy.GetViewPos(kp.Value.seatId);
				for(int i = 0; i < maCount ; i++)
				{
					data.laiziValues.Add(2);
				}
				list.Add(data);
			}
			PlayMaiMaHand(list);
			MakeMaiMaMJ(list);
			// For example, 4 players with maCount 2 send DeleteWallMJ 8 times, one notification
			// per tile.
			DeleteWallMJ(list.Count*maCount);
		}
    }
    protected virtual void SetData()
    {
		banker_seat = mResult["banker_seat"].ToInt32();
		maCount = mResult["maCount"].ToInt32();
		maimaConfig = mResult["maimaConfig"].ToInt32();
		// Creates horseConfig only when it is missing, so an existing config object is updated in
		// place.
		if (mGameTableProxy.GetGameTableData.horseConfig == null) {
			mGameTableProxy.GetGameTableData.horseConfig = new HorseConfigData();
		}
		mGameTableProxy.GetGameTableData.horseConfig.maCount = maCount;
		mGameTableProxy.GetGameTableData.horseConfig.maimaConfig = maimaConfig;
    }

    protected virtual void PlayMaiMaHand(List<MaiMaData> data)
    {
        List<HandGesData> list = new List<HandGesData>();
        for (int i = 0; i < data.Count; i++)
        {
            HandGesData handData = new HandGesData();
            handData.localSeat = data[i].localSeatId;
            handData.MjData = 2;
            handData.ActionType = HandActionType.MaiMa;
            list.Add(handData);
        }
        AddTransNotify("PlayMaiMaHand", list);
    }

    protected virtual void MakeMaiMaMJ(List<MaiMaData> data)
    {
        AddTransNotify("MakeMaiMaMJs", data);
    }

	protected virtual void DeleteWallMJ(int deleCount)
	{
        if (deleCount > 0)
        {
            for (int i = 0; i < deleCount; i++)
            {
                AddTransNotify("DeleteWallMJ");
            }
        }
	}
}

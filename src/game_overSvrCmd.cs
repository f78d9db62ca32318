/*
 * Ends a round on the client. It hides the playing tips, sends GameOver, sets the table state to
 * GameOver and switches the camera. It then lays down the hands, showing the standing tiles of
 * every seat except the local one, and starts the end animation. ExecuteStep runs these virtual
 * steps in that order.
 */
using System.Collections.Generic;
public class game_overSvrCmd : BaseGameSvrCmd
{
    protected override void ExecuteStep()
    {
        RefreshInfo();
        ChangeOwnCameraView();
        PutDownMJ();
        PlayGameOverAnim();
    }

    protected virtual void RefreshInfo()
    {
        AddImmediateNotify("HideTipsPlaying");
        AddImmediateNotify("GameOver");
        mGameTableProxy.GetGameTableData.tableState = TableState.GameOver;
    }

    protected virtual void ChangeOwnCameraView()
    {
        AddTransNotify("HuOwnCamera");
    }

    protected virtual void PutDownMJ()
    {
        AddTransNotify("PutDownCard");
        for (int i = 0; i < mResult["info_list"].Count; i++)
        {
            var tempInfo = mResult["info_list"][i];
            List<int> otherTiles = new List<int>();
            for (int j = 0; j < tempInfo["standup_tiles"].Count; j++)
            {
                otherTiles.Add(tempInfo["standup_tiles"][j].ToInt32());
            }
            // The local seat is skipped, so only other seats get their standing tiles through
            // RoundResultChangeOtherTiles, keyed by view position.
            if (tempInfo["seat_id"].ToInt32() != mGameTableProxy.GetGameTableData.selfSeatId)
            {
                AddTransNotify("RoundResultChangeOtherTiles", new MJInHandData()
                {
                    mjData = otherTiles,
                    localSeat = mGameTableProxy.GetViewPos(tempInfo["seat_id"].ToInt32())
                });
            }
        }
        // PushCard with false is sent once, after every entry in info_list has been handled.
        AddTransNotify("PushCard", false);
    }

    protected virtual void PlayGameOverAnim()
    {
        AddTransNotify("EndGameAnimate");
    }
}

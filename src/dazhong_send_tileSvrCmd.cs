/*
 * Tile dealing for this mode skips the whole base step for a live (non-reconnect) message in which
 * any flower_action entry has isBuFlowerAddTile equal to 1; reconnect messages always run the base
 * step. After the base table state it hides the chi and gang choices. It also offers ting options
 * and decides whether the local player may click tiles.
 */
using UnityEngine;

using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

public class dazhong_send_tileSvrCmd : send_tileSvrCmd
{
    protected override void ExecuteStep()
    {
        bool isReconnect = mResult["reconnect"] != null && mResult["reconnect"].ToBool();
        bool isFlower = false;
        if (mResult["flower_action"] != null)
        {
            var flower_action = mResult["flower_action"];
            for (int i = 0; i < flower_action.Count; i++)
            {
                // One matching entry is enough; the loop stops at the first flower entry that adds
                // a tile.
                if (flower_action[i]["isBuFlowerAddTile"] != null && flower_action[i]["isBuFlowerAddTile"].ToInt32() == 1)
                {
					isFlower = true;
					break;
                }
            }
        }
        if(isFlower && !isReconnect)
        {
            return;
        }
        base.ExecuteStep();
    }

    protected override void SetTableState()
    {
        base.SetTableState();

        AddImmediateNotify("HideChiChoose");
        AddImmediateNotify("HideGangChoose");
    }

    protected override void DoTingAction()
    {
        var optData = SvrFieldUtility.HandleTingPaiOperate(mResult);
        if (optData != null)
        {
            AddTransNotify("ShowOption", optData);
        }
    }

    protected override void SetSelfClickStatus()
    {
		// Clicking is enabled only when all of these hold: the message is for the local player,
		// ting is not confirmed, can_not_play is false and the tile value is below 40. Every other
		// case disables clicking.
		if (isSelf && !mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing && !can_not_play && mResult["tile"].ToInt32() < 40)
		{
            AddTransNotify("SetCanClickMJ", true);
		}
		else
		{
			AddTransNotify("SetCanClickMJ", false);
		}
    }
}

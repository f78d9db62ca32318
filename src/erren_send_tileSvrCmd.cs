/*
 * Handles a dealt tile in the two-player variant. It skips the whole base step when any flower
 * action reports isBuFlowerAddTile 1 outside a reconnect. Otherwise it runs the base step, which
 * offers the ting and hu options overridden here and sets the local player's click status.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class erren_send_tileSvrCmd : send_tileSvrCmd
{
    /// <summary>
    /// 濮阳补花上限制(补花主动发的这个命令)
    /// </summary>
    protected override void ExecuteStep()
    {
        bool bReconnect = mResult["reconnect"] != null && mResult["reconnect"].ToBool();
        bool isBuFlowerAddTile = false;
        if (mResult["flower_action"] != null)
        {

            var flower_action = mResult["flower_action"];
            // The scan stops at the first flower action flagged with 1; entries without the flag
            // are ignored.
            for (int i = 0; i < flower_action.Count; i++)
            {
                if (flower_action[i]["isBuFlowerAddTile"] != null && flower_action[i]["isBuFlowerAddTile"].ToInt32() == 1)
                {
                    isBuFlowerAddTile = true;
                    break;
                }
            }
        }

        // During a reconnect, the base step still runs even for a flower replacement draw.
        if (isBuFlowerAddTile && !bReconnect)
        {
            return;
        }
        base.ExecuteStep();
    }

    protected override void DoTingAction()
    {
        OptionData optionData = SvrFieldUtility.HandleTingPaiOperate(mResult);
        if (optionData != null)
        {
            AddTransNotify("ShowOption", optionData);
        }

    }

    protected override void DoHuAction()
    {
        //检测是否胡
        OptionData optionData = SvrFieldUtility.GetHuActionData(mResult, "win_tile");
        if (optionData != null)
        {
            // The hu option turns into guohu when guo_hu_rate exceeds 1 and ting is confirmed.
            if (mGameTableProxy.GetGameTableData.guo_hu_rate > 1 && mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing)
                optionData.optionType = "guohu";
            AddTransNotify("ShowOption", optionData);
        }
    }

    protected override void SetSelfClickStatus()
    {
        // Clicks are enabled only for the local player with no confirmed ting, no can_not_play
        // flag, and a tile value below 40.
        if (isSelf && !mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing && !can_not_play && mResult["tile"].ToInt32() < 40)
        {
            AddTransNotify("SetCanClickMJ", true);
        }
    }

}

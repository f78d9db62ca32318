/*
 * Extends table_call parsing with three actions read from result["action"]. piao_score_cfg opens
 * the piao choice with its countdown and allowed scores. piao_user_scores shows each player's
 * chosen score and closes the choice UI. hand_tiles replaces the player's hand with standup_tiles.
 * Every branch queues trans notifications, and only piao_user_scores also queues the immediate
 * DaPiaoDone.
 */
using System.Collections.Generic;

public class Tuidaohu_TableCallSvrCmd : table_callSvrCmd
{

    protected override void ParseJsonAction()
    {
        base.ParseJsonAction();
        if (result["action"].ToString() == "piao_score_cfg")
        {
            ShowPiaoScoreChoose();
        }

       
        if (result["action"].ToString() == "piao_user_scores")
        {
            List<int> piaoScore = new List<int>();
            // When scores is absent, nothing is queued, DaPiaoDone included.
            if (result["scores"] != null)
            {
                for (int i = 0; i < result["scores"].Count; i++)
                {
                    piaoScore.Add(result["scores"][i].ToInt32());
                }

                AddTransNotify("ShowUserDaPiaoScoreIcon", piaoScore);
                AddTransNotify("HidePiaoChoosePanel", null);
                AddTransNotify("HideUserDaPiaoZhong", piaoScore);
                AddImmediateNotify("DaPiaoDone");
            }
        }

        if (result["action"].ToString() == "hand_tiles")
        {
            MJInHandData handMJData = new MJInHandData();
            List<int> mjDataList = new List<int>();
            handMJData.mjData = mjDataList;
            if (result["standup_tiles"] != null)
            {
                for (int i = 0; i < result["standup_tiles"].Count; i++)
                {
                    handMJData.mjData.Add(result["standup_tiles"][i].ToInt32());
                }
            }
            AddTransNotify("ChangeSelfTiles", handMJData);
            AddTransNotify("StandUpTiles");
        }
    }

    void ShowPiaoScoreChoose()
    {
        CountDownData countDownData = new CountDownData();
        // The countdown length comes straight from timeOut. The panel is then configured with the
        // scores list, which stays empty when scores is absent.
        countDownData.time = result["timeOut"].ToInt32();
        AddTransNotify("CountTimeDown", countDownData);

        List<int> piaoScore = new List<int>();
        if (result["scores"] != null)
        {
            for (int i = 0; i < result["scores"].Count; i++)
            {
                piaoScore.Add(result["scores"][i].ToInt32());
            }
        }

        AddTransNotify("ShowPiaoChoosePanel");
        AddTransNotify("SetPiaoScoreConfig", piaoScore);
        AddTransNotify("ShowUserDaPiaoZhong");
    }
}
